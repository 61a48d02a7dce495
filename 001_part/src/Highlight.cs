/*
 * In every LateUpdate, shows or hides a floating label and a renderer tint for this object. The
 * choice depends on how close the object appears to the screen centre and how far the camera is
 * into overview. The resulting intensity drives visibility, the material's blend from white toward
 * highlightColor, and the label alpha. UpdateLabel then centres the label above the object in UI
 * coordinates.
 */
using UnityEngine;

/// <summary>
/// updates shows or hides the highlight uitext and materialcolor(last?) of given nodes according to given distance and height
/// </summary>
public class Highlight : MonoBehaviour {
	/// <summary>
	/// The viewport centre; distances below are measured from it in viewport units.
	/// </summary>
	private static Vector3 center = new Vector3(.5f, .5f, 0);

	public Color highlightColor = new Color(0.5f, 1f, 0f);
	public float height = 1f;
	public UITextField uitext;
	/// <summary>
	/// distance range of center from where to start fading in
	/// </summary>
	public float distanceRange = .1f;
	public bool use2DDistanceOnly = true;
	private UIElement uiElement;
	private CameraControl camControl;
	private float intensity;
	public bool invertOverviewCameraAlphaMultiplier;

	protected void Start() {
		if (uitext != null) {
			uiElement = uitext.GetComponent<UIElement>();
		}
		camControl = CameraControl.GetInstance();
	}

	public void LateUpdate() {
		if (uitext == null || uitext.text.Length == 0) {
			SetVisible(false);
			return;
		}
		if (uiElement == null) {
			uiElement = uitext.GetComponent<UIElement>();
			if (uiElement == null) {
				Debug.LogError("Highlight: uiElement == null - " + gameObject.name);
			}
		}

		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		if (use2DDistanceOnly) {
			pos.z = 0;
		}
		float d = Vector3.Distance(pos, center);
		float of = camControl.GetOverviewFactor();
		// For example, with distanceRange 0.1 and overview factor 1, d = 0.1 gives 1 - 0.2 = 0.8
		// and alpha 0.64, so the label shows. With d = 0.2 the result is 0.5 - 0.2 = 0.3 and alpha
		// 0.09, below the threshold, so it is hidden. Showing needs intensity above about 0.366.
		intensity = (distanceRange / d) * of;

		if (invertOverviewCameraAlphaMultiplier) {
			// In inverted mode, distance only acts as a cutoff. Intensity is 1 minus the overview
			// factor, and it is zero beyond distanceRange.
			intensity = 1 - of;
			if (d > distanceRange) {
				intensity = 0f;
			}
		} else {
			intensity -= 0.2f;
		}
		
		intensity = Mathf.Clamp01(intensity);
		float alpha = intensity*intensity;
		// set visible, also for alpha < 0, skip single frame in which alpha still 0
		if (alpha > 0.1337f) {
			SetVisible(true);
		} else {
			SetVisible(false);
		}
	}

	private void SetVisible(bool _visible) {
		if (_visible) {
			uiElement.enabled = true;
			uitext.enabled = true;
			if (GetComponent<Renderer>() != null) {
				GetComponent<Renderer>().enabled = true;
				GetComponent<Renderer>().material.color = Color.Lerp(Color.white, highlightColor, intensity);
			}
			UpdateLabel(intensity);
		} else {
			if (uiElement != null) {
				uiElement.enabled = false;
			}
			if (uitext != null) {
				uitext.enabled = false;
			}
			if (GetComponent<Renderer>() != null) {
				GetComponent<Renderer>().enabled = false;
			}
		}
	}

	private void UpdateLabel(float _intensity) {
		Color color = highlightColor;
		// The label alpha is intensity squared, the same value the visibility threshold tests.
		color.a = _intensity*_intensity;
		uitext.fontColor = color;
		// determine label screen position
		Vector3 pos = transform.position;
		pos.y += height;
		Vector3 lPos = Camera.main.WorldToScreenPoint(pos);
		Rect rLabel = new Rect(lPos.x, lPos.y, 0, 0);
		// The screen point is converted back into unscaled UI coordinates. It is then shifted by
		// half the text dimension, so the label is centred on the point that sits height units
		// above the object.
		rLabel = UIScaleManager.ReverseApplyScaleInfo(rLabel);
		lPos.x = rLabel.x;
		lPos.y = rLabel.y;
		lPos.x -= uitext.dimension.x / 2;
		lPos.y -= uitext.dimension.y / 2;
		uiElement.position = new Vector2(lPos.x, lPos.y);
	}
}
