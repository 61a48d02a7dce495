/*
 * Shows the store button only when no tutorial is active and the store has items, rechecked on
 * Start and OnEnable.
 */
using UnityEngine;

public class IngameStoreButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
		Test(Game.GetTutorial().IsActive());
					
	}

	public void Test(bool _tutorialActive) {
		gameObject.SetActive(!_tutorialActive && Store.IngameStore.numItemsAvailable>0);
	}

	public void OnEnable() {
		Test(Game.GetTutorial().IsActive());
	}
}
