/// <summary>
/// Smooth and AnimateNatural fade like Fade.
/// </summary>
public enum FixedCameraTransition {
	Fade,
	NoFade,
	Smooth,
	AnimateNatural
}
