/*
 * Clickable 3D sound toggle. A focused click switches off every other MuteButton3D in the scene
 * and then flips this one. Flipping plays or stops its AudioSource and swaps the on and off
 * graphics. Enabling or disabling the component resets it to off.
 */
using UnityEngine;

public class MuteButton3D : MonoBehaviour, IFocusHandler
{
	public GameObject	gfxSoundOn;
	public GameObject	gfxSoundOff;
	public AudioSource	sound;

	bool				soundOn;

	public void OnEnable()
	{
		SetEnabled(false);
	}

	public void OnDisable()
	{
		SetEnabled(false);
		if (gfxSoundOff != null) {
			// SetEnabled(false) has just shown the off graphic; this hides it again, so a disabled
			// button shows neither graphic.
			TeldeTia.SetActiveRecursively(gfxSoundOff.gameObject, false);
		}
	}

	public void OnUserClick()
	{
		FocusManager.RequestFocus(this, FocusPriority.MEDIUM);
	}
	
	public void OnGetFocus()
	{
		FocusManager.ReleaseFocus(this);

		DisableAllOthers ();

		// DisableAllOthers skips this object, so soundOn still holds this button's own state here.
		SetEnabled(!soundOn);

		SoundPlayer.Instance.Play(ESound.clicked1);
	}

	public void SetEnabled(bool _enabled)
	{
		soundOn = _enabled;
		
		if (_enabled && sound != null)
			sound.Play();
		else if (sound != null)
			sound.Stop();
		
		if (gfxSoundOn != null) {
			TeldeTia.SetActiveRecursively(gfxSoundOn.gameObject, _enabled);
		}
		if (gfxSoundOff != null) {
			TeldeTia.SetActiveRecursively(gfxSoundOff.gameObject, !_enabled);
		}
	}

	void DisableAllOthers ()
	{
		MuteButton3D[] others = (MuteButton3D[]) FindObjectsOfType(typeof(MuteButton3D));
		
		foreach (MuteButton3D o in others) {
			// skip if this is our object
			if (o == this)
				continue;
			
			// disable others
			o.SetEnabled(false);
		}	
	}
}
