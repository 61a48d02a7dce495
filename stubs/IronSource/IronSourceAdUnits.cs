// Stand-in for the IronSource ad network SDK's ad unit names (IronSourceAdUnits).
public static class IronSourceAdUnits {
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string OFFERWALL = "offerwall";
}
