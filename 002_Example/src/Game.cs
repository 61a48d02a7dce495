/*
 * Central hub of the scene, reached through a static instance set in Awake, so every static member
 * needs Awake to have run first. Awake finds the menu controller, animal factory, day cycle and
 * tutorial, deactivates the last two for the menu, and wires store, cross-promo and rewarded-video
 * callbacks. StartPlaying and StopPlaying switch the scene between play and main menu around the
 * loaded save. Store visibility changes hide or restore the UI after an optional delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Callback type handed to newsPopup.Show; ShowNews passes UnhideUI so that the hiding it performs
/// can be undone.
/// </summary>
public delegate void OnNewsPopupHideDelegate();

public class Game : MonoBehaviour {

	public CrossPromoWrapper crossPromoWrapper;
	public IngameStoreButton ingameStoreButton;
	public Highlight highlightShelfContainer;
	public Professor professor;
	public NewsPopup newsPopup;
	public ImportPopup importPopup;

	public Store.IngameStore ingameStore;
	public GameObject storeUI;

	public GameObject optionsObj;

	public AudioClip cleanupSound;

	private MenuController menuController;
	private AnimalFactory animalFactory;
	private DayCycle dayCycle;
	private PetworldTutorial tutorial;

	// save games
	public SaveGameList saveGameListPrefab;

	/// <summary>
	/// Mirrors the last value reported to OnStoreVisible; DelayedUnhideUI compares against it to
	/// drop outdated hide or unhide requests.
	/// </summary>
	public static bool storeVisible { get; protected set; }

	public static bool adsDeactivated { get; protected set; }

	public const int requiredStarsForGroom = 2;

	/// <summary>
	/// Set in Awake; the static methods dereference it without checks, so calling them before Awake
	/// runs throws a NullReferenceException.
	/// </summary>
	private static Game instance;

	void Awake()
	{
		instance = this;

		// enable ingame store
		ingameStore.gameObject.SetActive(true);

		// enable options
		optionsObj.SetActive(true);

		// The lookups must come before the day cycle and tutorial are deactivated, because
		// FindObjectOfType does not return inactive objects; StartPlaying reactivates both.
		menuController = FindObjectOfType(typeof(MenuController)) as MenuController;
		animalFactory = FindObjectOfType(typeof(AnimalFactory)) as AnimalFactory;
		dayCycle = FindObjectOfType(typeof(DayCycle)) as DayCycle;
		tutorial = FindObjectOfType(typeof(PetworldTutorial)) as PetworldTutorial;

		// disable game for menu
		dayCycle.gameObject.SetActive(false);
		tutorial.gameObject.SetActive(false);

		// options menu
		OptionsMenu.Init(new OptionsMenu.StandardDelegate(this.PlayClickSound));
		OptionsMenu.SetState(OptionsMenu.State.start);

		// The purchase and unlock hooks are added with +=, while the visibility and localisation
		// hooks are assigned, replacing any handler set earlier.
		Store.IngameStore.PurchaseCallback += this.OnProductPurchased;
		Store.IngameStore.UnlockContentCallback += this.OnContentUnlocked;
		Store.IngameStore.StoreVisibilityCallback = this.OnStoreVisible;
		Store.IngameStore.LocaCallback = LocaManager.GetString;

		// cross promo
		crossPromoWrapper.onButtonClickCallback = this.PlayClickSound;
		crossPromoWrapper.Init();

		// reward video callbacks
		RewardedVideos.onVideoShown += CleanAllBoxes;
	}

	// Use this for initialization
	void Start () {
		// deactivate fps counter
		HUDFPS fpsCounter = FindObjectOfType(typeof(HUDFPS)) as HUDFPS;
		fpsCounter.enabled = false;
		Application.targetFrameRate = 60;
		Handheld.StopActivityIndicator();
	}
	
	// Update is called once per frame
	public void Update () {
		if (instance == null)
		{
			return;
		}

		FranksUtils.UpdateFingerPos();
	}

	public static SaveData GetSaveData() {
		return SaveGameHelper.GetSaveData();
	}

	public static void Save()
	{
		SaveGameHelper.Save();
	}

	/// <summary>
	/// The save must be loaded before StartPlaying, which applies GetSaveData() to the scene, and
	/// the news popup comes last so it hides a fully built in-game UI.
	/// </summary>
	public static void LoadSaveGame(string _fileName)
	{
		SaveGameHelper.LoadSaveGame(_fileName);
		StartPlaying();

		instance.ShowNews();
	}

	/// <summary>
	/// Shared by StartPlaying and StopPlaying to leave a neutral scene: no minigame, camera target
	/// reset, empty boxes, hidden decorations and no gifts.
	/// </summary>
	private static void ResetScene()
	{
		MinigameManager.StopGame();
		CameraControl.GetInstance().ResetMoveTarget();
		instance.animalFactory.ClearBoxes();
		DecorationManager.HideAll();
		// Disable all gifts. GetSaveData() will make sure they get enabled when they shoud be present
		Gift.SetGiftsEnabled(false);
	}

	/// <summary>
	/// The in-game UI is set up before the save is applied, and the tutorial quest and inventory
	/// slots come afterwards because both read the loaded save.
	/// </summary>
	public static void StartPlaying() {

		instance.menuController.ShowPopup(PopupType.LoadAndSave);
		OptionsMenu.SetState(OptionsMenu.State.hide);
		Store.IngameStoreUI.ShowStartButton(false);
		ResetScene();
		instance.menuController.ShowInGameUi();
		DecorationManager.OnGameStarted();

		GetSaveData().ApplySaveData();

		GetDayCycle().gameObject.SetActive(true); // activate for ingame
		GetDayCycle().StartCounting();
		FranksUtils.SetActiveRecursively(GetDayCycle().endDayTrigger.gameObject, true);
		AtmoSoundPlayer.SetEnabled(true);

		instance.tutorial.gameObject.SetActive(true); // activate tutorial for ingame
		instance.tutorial.enabled = true;
		instance.tutorial.SetQuestActive(GetSaveData().tutorialQuestId, GetSaveData().tutorialQuestState);

		UpdateInventoryItems();

		instance.ingameStoreButton.Test(GetTutorial().IsActive());

		Gift.UpdateGifts();

		Store.IngameStore.NotifyIAPs(false);
	}

	public static void UpdateInventoryItems() {
		Debug.LogWarning("updating items!");
		Inventory.GetInstance().EnableItems();
		Inventory.GetInstance().EnableItems(GetTutorial().GetItemPrefab());

		Inventory.SetItemSlots(GetSaveData().itemSlots);
	}

	/// <summary>
	/// Unloads the save before anything else, so progress is lost unless the caller saved first, as
	/// GoHome does; then it restores the menu and shuts down the day cycle, tutorial and NPC.
	/// </summary>
	public static void StopPlaying()
	{
		AtmoSoundPlayer.SetEnabled(false);
		SaveGameHelper.UnloadSaveGame();
		instance.menuController.ShowMainMenu();
		ResetScene();
		instance.tutorial.gameObject.SetActive(false); // deactivate tutorial for menu
		DayCycle dayCycle = GetDayCycle();
		dayCycle.gameObject.SetActive(false); // deactivate daycycle for mainmenu!
		FranksUtils.SetActiveRecursively(dayCycle.endDayTrigger.gameObject, false);
		dayCycle.RemoveNpc();

		Inventory.GetInstance().EnableItems();

		Store.IngameStoreUI.ShowStartButton(true);

		OptionsMenu.SetState(OptionsMenu.State.start);
	}

	public static void SetShelfsEnabled(bool _enabled) {
		GameObject cont = GameObject.Find("ShelfContainer");
		if (cont != null) {
			Collider[] cols = cont.GetComponentsInChildren<BoxCollider>();
			for (int i=0; i<cols.Length; i++) {
				cols[i].enabled = _enabled;
			}
		}
	}

	public static AnimalFactory GetAnimalFactory() {
		return instance.animalFactory;
	}

	public static DayCycle GetDayCycle() {
		return instance.dayCycle;
	}

	public static MenuController GetMenuController() {
		return instance.menuController;
	}

	public static PetworldTutorial GetTutorial() {
		return instance.tutorial;
	}

	/// <summary>
	/// Returns the highest star total across the save list's slots, counting spent stars; a slot
	/// that loads as null counts 0, so no slots give 0. The stopwatch only feeds the log line.
	/// </summary>
	private static int GetGameProgress()
	{
		// measure calculation time
		System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
		watch.Start();
		DecorationManager.InitBitmasks();

		// collect highscore from all saveslots
		SaveGameSlot[] slots = instance.saveGameListPrefab.slots;
		int highscore = 0;
		for (int i=0; i<slots.Length; i++) {
			SaveData sd = (SaveData)SaveGameManager.LoadSaveGame(slots[i].fileName, typeof(SaveData));
			int count = GetTotalStarsIncludingSpent(sd);
			Debug.Log("stars for save slot "+i+": "+count);
			if (count > highscore) {
				highscore = count;
			}
		}
		Debug.Log("time for calculating game progress: "+watch.ElapsedMilliseconds+"ms");
		watch.Stop();
		return highscore;
	}

	/// <summary>
	/// Unspent stars plus the price of each decoration whose bitFlag is set in decoBitmask.
	/// Example: 5 stars with decorations priced 3 and 4 purchased gives 12.
	/// </summary>
	private static int GetTotalStarsIncludingSpent(SaveData _sd)
	{
		if (_sd == null) {
			return 0;
		}

		int count = _sd.stars;

		// add spent stars for highscore
		int dcount = DecorationManager.GetItemCount();
		for (int dno = 0; dno < dcount; dno++) {
			PurchasableItem deco = DecorationManager.GetItem(dno);
			bool purchased = ((_sd.decoBitmask&deco.bitFlag)!=0);
			if (purchased) {
				count += deco.price;
			}
		}

		return count;
	}

	public void OnProductRestored(string _productId) {
		Debug.Log("inapp was restored: "+_productId+" (no tracking is done for this)");
	}

	public void OnProductPurchased(string _sku, string _currency, float _price) {
		if (_price > 0) {
			FacebookWrapper.LogPurchase(_sku, _currency, _price);
		}
	}

	public void OnContentUnlocked(string _productId) {

		instance.animalFactory.CreateRandomAnimalByType(_productId, true);
	}

	/// <summary>
	/// Hides focus, menus, animal names, professor name and shelf name only when Show returns true;
	/// UnhideUI, given as the hide callback, reverses those same five steps.
	/// </summary>
	private void ShowNews() {
		if (newsPopup.Show(new OnNewsPopupHideDelegate(UnhideUI))) {
			FocusManager.SetLocked(true);
			instance.menuController.Hide(true);
			instance.animalFactory.HideAnimalNames(true);
			instance.professor.HideName(true);
			instance.HideShelfContainerName(true);
		}
	}

	public void UnhideUI() {
		FocusManager.SetLocked(false);
		instance.menuController.Hide(false);
		instance.animalFactory.HideAnimalNames(false);
		instance.professor.HideName(false);
		instance.HideShelfContainerName(false);

	}

	/// <summary>
	/// Cross promo is shown only with the store closed and the player in the menu. Opening hides
	/// the UI after 1 s in game and with zero delay in the menu; closing unhides it with zero delay
	/// and, in the menu, restores the start button and options.
	/// </summary>
	private void OnStoreVisible(bool _visible) {
		storeVisible = _visible;

		// hide cross promotion when shop is shown
		CrossPromoWrapper.Show(!_visible && !GetMenuController().isIngame);

		// disable FocusManager (so animal names do not appear when store opens)
		FocusManager.SetLocked(_visible);

		// hide ui elements when shop is open (but unhide them again when ingame)
		if (_visible) {
			float delay = (GetMenuController().isIngame ? 1.0f : 0.0f);
			StartCoroutine(DelayedUnhideUI(delay, _visible));
		} else {
			StartCoroutine(DelayedUnhideUI(0.0f, _visible));
			if (GetMenuController().isIngame == false) {
				Store.IngameStoreUI.ShowStartButton(true);
				OptionsMenu.SetState(OptionsMenu.State.start);
			}
		}
	}

	/// <summary>
	/// Despite the name, hides when _visible is true and unhides when false; does nothing when the
	/// store's visibility changed during the delay.
	/// </summary>
	private IEnumerator DelayedUnhideUI(float _delay, bool _visible) {
		yield return new WaitForSeconds(_delay);
		// Opening the store in game and closing it within the 1 s delay lets the unhide run first;
		// the later hide then finds storeVisible false and stops.
		if (_visible != storeVisible) {
			yield break;
		}
		instance.menuController.Hide(_visible);
		instance.animalFactory.HideAnimalNames(_visible);
		instance.professor.HideName(_visible);
		instance.HideShelfContainerName(_visible);
	}

	// return false if animaltype is locked
	public static bool CheckAnimalType(AnimalType _type)
	{
		// Allowed types pass immediately. Otherwise the type's product id decides: a missing id
		// logs and returns false, and an unpurchased product opens its store page unless the
		// tutorial is active, still returning false.
		if (instance.animalFactory.IsTypeAllowed(_type)) {
			return true;
		}

		string productId = instance.animalFactory.GetAnimalIAP(_type);
		if (string.IsNullOrEmpty(productId)) {
			Debug.LogError("animal iap id not found: "+_type);
			return false;
		}

		bool purchased = Store.IngameStore.IsPurchased(productId);

		if ((purchased==false) && !GetTutorial().IsActive()) {
			Store.IngameStoreUI.Show(productId);
		}

		return purchased;
	}

	/// <summary>
	/// Reads the tutorial state itself; MenuController calls this after every Hide and ClosePopup
	/// so the store button follows the current state.
	/// </summary>
	public static void SetIngameStoreButton() {
		SetIngameStoreButton(GetTutorial().IsActive());
	}

	public static void SetIngameStoreButton(bool _tutorialActive) {
		instance.ingameStoreButton.Test(_tutorialActive);
	}

	public void PlayClickSound() {
		SoundPlayer.Instance.Play(ESound.UiClick);
	}

	/// <summary>
	/// Does nothing when the highlight or its text is unassigned.
	/// </summary>
	public void HideShelfContainerName(bool _hide) {
		if ((highlightShelfContainer != null) && (highlightShelfContainer.uitext != null)) {

			highlightShelfContainer.uitext.gameObject.SetActive(!_hide);
		}
	}

	/// <summary>
	/// Subscribed to RewardedVideos.onVideoShown in Awake: every box in the factory cleans itself,
	/// then the cleanup sound plays once through this object's AudioSource.
	/// </summary>
	public void CleanAllBoxes() {
		AnimalBox[] boxes = GetAnimalFactory().boxes;
		for (int i=0; i<boxes.Length; i++) {
			boxes[i].AutoClean();
		}
		GetComponent<AudioSource>().PlayOneShot(cleanupSound);
	}
}
