using UnityEngine;

/// <summary>
/// The ingame background sound on this object's AudioSource; it plays only while in game.
/// </summary>
public class AtmoSoundPlayer : MonoBehaviour {
	private static AtmoSoundPlayer instance;

	public AtmoSoundPlayer() {
		instance = this;
	}

	public static void SetEnabled(bool _enabled) {
		AudioSource source = instance.GetComponent<AudioSource>();
		if (_enabled) {
			source.Play();
		} else {
			source.Stop();
		}
	}
}
