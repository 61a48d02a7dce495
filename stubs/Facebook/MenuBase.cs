// Stand-in for the Facebook SDK example menu base (Facebook.Unity.Example.MenuBase), drawn with GUILayout.
using UnityEngine;

namespace Facebook.Unity.Example {
	public abstract class MenuBase : MonoBehaviour {
		protected string status;

		protected abstract void GetGui();

		protected void OnGUI() {
			GetGui();
			if (status != null)
				GUILayout.Label(status);
		}

		protected void LabelAndTextField(string _label, ref string _text) {
			GUILayout.Label(_label);
			_text = GUILayout.TextField(_text);
		}

		protected bool Button(string _label) {
			return GUILayout.Button(_label);
		}

		protected void HandleResult(IResult _result) {
			status = "Error: " + _result.Error + ", Cancelled: " + _result.Cancelled + ", Raw: " + _result.RawResult;
			Debug.Log("MenuBase: " + status);
		}
	}
}
