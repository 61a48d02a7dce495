using UnityEngine;

/// <summary>
/// Plays the interface sounds; clips holds one clip per ESound, in the enum's order.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	public AudioSource source;
	public AudioClip[] clips;

	public static SoundPlayer Instance { get; private set; }

	/// <summary>
	/// Set in the constructor, so Instance works before Awake.
	/// </summary>
	public SoundPlayer() {
		Instance = this;
	}

	public void Play(ESound _sound) {
		Debug.Log("sound: " + _sound);
		source.PlayOneShot(clips[(int)_sound]);
	}
}
