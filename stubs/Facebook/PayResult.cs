// Stand-in for the Facebook SDK's result types (Facebook.Unity.IResult, IPayResult): a payment answer, never paid.
namespace Facebook.Unity {
	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface IPayResult : IResult {
	}

	/// <summary>
	/// The only answer of Canvas.Pay: cancelled, no payment service.
	/// </summary>
	class PayResult : IPayResult {
		public string Error { get { return "no payment service"; } }
		public bool Cancelled { get { return true; } }
		public string RawResult { get { return "{\"cancelled\":true}"; } }
	}
}
