using UnityEngine;

/// <summary>
/// The menu music on this object's AudioSource. Its volume moves to the faded value over fadeTime
/// seconds; a faded out theme stops.
/// </summary>
public class MusicTheme : MonoBehaviour {
	public float fadeTime = 1f;

	private float targetVolume = 1f;

	public void FadeIn() {
		targetVolume = 1f;
		AudioSource source = GetComponent<AudioSource>();
		if (!source.isPlaying) {
			source.Play();
		}
	}

	public void FadeOut() {
		targetVolume = 0f;
	}

	void Update() {
		AudioSource source = GetComponent<AudioSource>();
		if (!source.isPlaying) {
			return;
		}
		float step = Time.deltaTime / fadeTime;
		if (source.volume < targetVolume) {
			source.volume = Mathf.Min(targetVolume, source.volume + step);
		} else {
			source.volume = Mathf.Max(targetVolume, source.volume - step);
		}
		if (source.volume <= 0f) {
			source.Stop();
		}
	}
}
