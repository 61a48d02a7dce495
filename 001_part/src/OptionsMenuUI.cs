/*
 * Animates and toggles the start button and the version label of the options overlay. Init stores
 * the button's resting position and hides the button. SetState then switches states. Update slides
 * the button up into place over half a second in the start state. In other states it slides the
 * button down by up to 200 units and then disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenuUI : MonoBehaviour
{
	public GameObject			objStartButton;
	public GameObject			objVersion;

	//--------------------------------------------------------------------------- PRIVATE

	private OptionsMenu.State		state;

	private float 			counterStartButton;
	private const float 	timeFadeStartButton = 0.5f;
	private Vector3			posStartButton;

	private float lockCounter = 0;
	private float lockDuration = 0.7f;

	//--------------------------------------------------------------------------- UPDATE

	void Update()
	{
		if ( state == OptionsMenu.State.full && lockCounter > 0)
		{
			lockCounter -= Time.deltaTime;
		}

		// Once the button is disabled this branch stops running, so the counter stays at 0 until
		// the start state begins counting up again.
		if ( state != OptionsMenu.State.start && objStartButton.activeSelf)
		{
			counterStartButton -= Time.deltaTime;
			if ( counterStartButton <= 0)
			{
				counterStartButton = 0;
				objStartButton.SetActive(false);
			}
			else
			{
				// The offset grows from 0 to 200 as the counter falls from 0.5 to 0. At a counter
				// of 0.25 the button sits 100 units below its resting position.
				objStartButton.transform.position = new Vector3( posStartButton.x, posStartButton.y-( (1-counterStartButton/timeFadeStartButton))*200 , posStartButton.z);
			}
		}
		else if ( state == OptionsMenu.State.start && counterStartButton < timeFadeStartButton)
		{
			// Counts back up in the start state and clamps at 0.5, so the same formula brings the
			// button back to its resting position.
			counterStartButton += Time.deltaTime;
			if ( counterStartButton >= timeFadeStartButton)
			{
				counterStartButton = timeFadeStartButton;
			}
			objStartButton.transform.position = new Vector3( posStartButton.x, posStartButton.y-( (1-counterStartButton/timeFadeStartButton))*200 , posStartButton.z);
		}
	}

	// --------------------------------------------------------------------------- INIT - start

	public void Init()
	{
		objStartButton.SetActive(false);
		// The resting position is captured once, before any animation moves the button.
		posStartButton = objStartButton.transform.position;

		objVersion.GetComponent<Text>().text = "v"+Application.version;
	}

	// --------------------------------------------------------------------------- CALLBACKS - started from unity

	public void OnClick( GameObject _obj)
	{
		// Only the start button is handled; clicking it opens the privacy policy.
		if ( _obj == objStartButton)
		{
			OptionsMenu.ShowPolicy();
		}
	}

	public void SetState( OptionsMenu.State _state)
	{
		state = _state;

		// The version label is only visible in the start state; the button is switched on for it, and
		// in full and hide the Update slide-out runs and switches it off at its end.
		if (state == OptionsMenu.State.start)
			objStartButton.SetActive(true);
		objVersion.SetActive(state == OptionsMenu.State.start);
	}
}
