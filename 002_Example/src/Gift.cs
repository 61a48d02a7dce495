/*
 * Holiday gifts. Each Gift adds itself to a static list on Start and hides. UpdateGifts shows
 * every gift only inside the listed Easter windows or the December range, and marks the gifts
 * whose id is in the save's giftIds as collected. A click requests focus. Gaining focus adds the
 * gift's stars, appends its id, saves, and swaps to the collected model. Update scales particle
 * emission by screen position and camera zoom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Gift : MonoBehaviour, IFocusHandler
{
	static bool			DEBUG_EASTER_NOW = false;
	static bool			DEBUG_XMAS_NOW = false;
	
	static CameraMove	camMove;
	static List<Gift>	gifts = new List<Gift>();
	/// <summary>
	/// x and y are the first and last December days of the range, both inclusive.
	/// </summary>
	static Vector2		christmasRange = new Vector2(24, 26); // from this date to the right
	
	const int			numEasterDays = 3;
	
	public int			id;
	public int			stars = 1;
	
	public Transform	modelNormal;
	public Transform	modelCollected;
	
	ParticleSystem		particles;
	Collider			coll;

	void Start()
	{
		if (camMove == null) {
			camMove = (CameraMove) FindObjectOfType(typeof(CameraMove));
		}
		
		Gift.gifts.Add(this);
		
		particles = GetComponentInChildren<ParticleSystem>();
		coll = GetComponentInChildren<Collider>();
		
		gameObject.SetActive(false);
	}

	void Update()
	{
		// the more we zoomin the less particles we want
		

		Vector3 s = Camera.main.WorldToViewportPoint(transform.position);
		s.x -= 0.5f;
		s.y -= 0.5f;
		// 1 at screen centre falling to 0 where the sizes of the x and y offsets add up to 1.
		float xy = 1f - Mathf.Clamp01( Mathf.Abs( s.x ) + Mathf.Abs( s.y ) );

		// A zoom percent of 0 gives 1, and a zoom percent of 1 gives 0.5.
		float zoomP = 1f - camMove.GetZoomPercent() * 0.5f;

		// Example: at screen centre with zoom percent 0 the rate is 1 * 1 * 1 * 20 = 20; with xy
		// at 0.5 it drops to 0.0625 * 20 = 1.25.
		particles.emissionRate = Mathf.Pow(xy, 4) * zoomP * zoomP * 20f;
	}


	public void OnUserClick()
	{
		FocusManager.RequestFocus(this, FocusPriority.MEDIUM);
	}

	public void OnGetFocus()
	{
		FocusManager.ReleaseFocus(this);

		// got it
		Debug.Log("user has found gift with id: " + id);
		
		SaveData save = Game.GetSaveData();
		save.stars += stars;
		
		// save
		List<int> ids = new List<int>(save.giftIds);
		ids.Add(id);
		save.giftIds = ids.ToArray();
		
		Game.Save();
		
		SetGiftCollected(this, true);

		// show feedback
		SoundPlayer.Instance.Play(ESound.itemBought);
		Stars.ShowParticle();
	}
	
	public static void UpdateGifts()
	{
		if (!IsEaster() && !IsChristmas()) {
			SetGiftsEnabled(false);
			return;
		}

		SetGiftsEnabled(true);
		
		int[] ids = Game.GetSaveData().giftIds;
		for (int i = 0; i < Gift.gifts.Count; i++) {
			
			// Reset first, so a gift whose id is not in giftIds shows as uncollected.
			SetGiftCollected(Gift.gifts[i], false);
			
			// find a matchin id
			for (int j = 0; j < ids.Length; j++) {
				if (Gift.gifts[i].id == ids[j]) {
					SetGiftCollected(Gift.gifts[i], true);
				}
			}
		}
	}
	
	static void SetGiftCollected(Gift _gift, bool _collected)
	{
		_gift.modelNormal.gameObject.SetActive(!_collected);
		_gift.modelCollected.gameObject.SetActive(_collected);
		_gift.coll.gameObject.SetActive(!_collected);
	}

	public static void SetGiftsEnabled(bool _enabled)
	{
		for (int i = 0; i < Gift.gifts.Count; i++) {
			Gift.gifts[i].gameObject.SetActive(_enabled);
		}
	}

	static bool IsEaster()
	{
		// The debug flag pins the date inside the 2017 window.
		DateTime d = DEBUG_EASTER_NOW ? new DateTime(2017, 4, 15) : DateTime.Now;
		
		if (	EasterRange(15, 4, 2017, d)
		    ||  EasterRange(31, 3, 2018, d)
		    ||  EasterRange(20, 4, 2019, d)
		    ||  EasterRange(11, 4, 2020, d)
		   ) {
			return true;
		}
		
		return false;
	}
	static bool EasterRange(int _startDay, int _month, int _year, DateTime _d)
	{
		// A window spans numEasterDays days from the start day within one month and year, so 15
		// April 2017 covers 15 to 17 April.
		return	_d.Day >= _startDay &&
			_d.Day <= _startDay + numEasterDays - 1 &&
			_d.Month == _month &&
			_d.Year == _year
		;
	}

	static bool IsChristmas()
	{
		// The debug flag pins the date to the first day of the range.
		DateTime d = DEBUG_XMAS_NOW ? new DateTime(2014, 12, (int)christmasRange.x) : DateTime.Now;

		if (d.Month == 12 && d.Day >= christmasRange.x && d.Day <= christmasRange.y) {
			return true;
		}
		return false;
	}
}
