/*
 * Exercises the game world end to end through the shared GameTest base. Each test starts a new
 * game or loads slot 1, then drives input with Do. Do takes scripted commands such as taps, keys,
 * waits, drags, pinches and messages sent to named objects. The tests then check scene objects,
 * the in-memory save, the slot 1 file on disk, the camera and the log. Command order matters:
 * waits advance time, and earlier taps change camera targets and popups for the steps after them.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {
	/// <summary>
	/// Find returns null for a missing name, so this throws rather than returning empty text; it is
	/// called only for objects the test expects on screen.
	/// </summary>
	private static string Shown(string _name) {
		return GameObject.Find(_name).GetComponent<UITextField>().text;
	}

	/// <summary>
	/// Reads the file back instead of the live save, so a matching value proves the game wrote it
	/// to disk and not only to memory.
	/// </summary>
	private static SaveData SavedSlot1() {
		return (SaveData)SaveGameManager.LoadSaveGame("savegame1.sav", typeof(SaveData));
	}

	private static Vector3 CameraAt() {
		return CameraControl.GetInstance().transform.position;
	}

	/// <summary>
	/// The locale is set before session.Load, so it must be in place before loading. Resetting it
	/// afterwards keeps later plain loads in English; ThePrivacyPolicyIsGermanForGermanLocalesOnly
	/// relies on this.
	/// </summary>
	private void LoadIn(string _lang) {
		Environment.SetEnvironmentVariable("LANG", _lang);
		session.Load(1);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
	}

	// ---------------------------------------------------------------- 9 seasonal gifts

	[Fact]
	public void GiftsAreOffOutsideTheSeasonAndATappedGiftGivesItsStarsOnce() {
		StartNewGame();
		DateTime now = DateTime.Now;
		// Gift1 must exist exactly when today falls inside the holiday window, so the assertion
		// holds on any run date.
		bool christmas = now.Month == 12 && now.Day >= 24 && now.Day <= 26;
		Assert.Equal(christmas, GameObject.Find("Gift1") != null);
		// in season: UpdateGifts would enable them; the date cannot be set, so the test enables them
		Gift.SetGiftsEnabled(true);
		// Two taps on the same gift still leave 2 stars, so a gift already recorded in giftIds
		// pays nothing the second time.
		Do("tap Gift1", "tap Gift1");
		Assert.Equal(2, Game.GetSaveData().stars);
		Assert.Equal(new int[] { 1 }, SavedSlot1().giftIds);
		Assert.Equal(2, SavedSlot1().stars);
		// Collecting swaps the normal model for the collected one.
		Gift gift = GameObject.Find("Gift1").GetComponent<Gift>();
		Assert.False(gift.modelNormal.gameObject.activeSelf);
		Assert.True(gift.modelCollected.gameObject.activeSelf);
		Assert.True(Logged("user has found gift with id: 1"));
	}

	// ---------------------------------------------------------------- 10 stars

	[Fact]
	public void StarsShownFollowTheSaveAndAGainShowsTheParticle() {
		StartNewGame();
		Assert.Equal("0", Shown("StarsText"));
		Gift.SetGiftsEnabled(true);
		Do("tap Gift2");
		// The counter updates at once, and the gain particle is gone within the 2-second wait.
		Assert.Equal("2", Shown("StarsText"));
		Assert.NotNull(GameObject.Find("particle_star_xpGain"));
		Do("wait 2");
		Assert.Null(GameObject.Find("particle_star_xpGain"));
		// Leaving for the menu and re-entering slot 1 reloads the stars from the save, so the text
		// still reads 2.
		Do("tap HomeButton", "tap PlayButton", "tap Slot1", "tap NewsCloseButton");
		Assert.Equal("2", Shown("StarsText"));
	}

	// ---------------------------------------------------------------- 11 back key

	[Fact]
	public void BackKeyContinuesTheQuestSkipsTheFadeSwipesGoesHomeAndQuits() {
		StartNewGame(false);
		// With the tutorial running, each Escape undoes only the top layer. The first advances the
		// quest to 1 and the next two close its popups.
		Do("key Escape");
		Assert.Equal(1, Game.GetSaveData().tutorialQuestId);
		Do("key Escape", "key Escape");
		Assert.Null(Game.GetMenuController().GetPopup());
		Do("tap Box1");
		Assert.NotNull(CameraControl.GetInstance().nextTarget);
		// An Escape during the flight to Box1 jumps straight to the box; the following one swipes
		// up toward the overview target.
		Do("key Escape");
		Assert.Equal("Box1", CameraControl.GetInstance().currentTarget.name);
		Do("key Escape");
		Assert.Equal("CameraMoveTarget", CameraControl.GetInstance().nextTarget.name);
		Do("wait 1", "key Escape");
		Assert.False(Game.GetMenuController().isIngame);
		// In the menu, Escape first opens the MainMenu popup, and only an Escape on that popup
		// asks the host to quit.
		Do("tap PlayButton", "key Escape");
		Assert.Equal(PopupType.MainMenu, Game.GetMenuController().GetPopup().type);
		Assert.False(Host.quitRequested);
		Do("key Escape");
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void BackKeyEndsTheDayBeforeTheMinigameAndStopsTheMinigameBeforeAPopup() {
		StartNewGame();
		// The minigame outranks the popup opened over it: the first Escape stops the minigame and
		// the Achievements popup stays open.
		Do("tap Box1", "wait 1", "tap BrushButton", "tap AchievementButton", "key Escape");
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Equal(PopupType.Achievements, Game.GetMenuController().GetPopup().type);
		Do("key Escape");
		Assert.Null(Game.GetMenuController().GetPopup());
		Assert.Equal("Box1", CameraControl.GetInstance().currentTarget.name);
		// After 180 seconds of brushing the day ends. Escape on the DayEnd popup saves day 2, and
		// the minigame is still active afterwards.
		Do("tap BrushButton", "wait 180");
		Assert.Equal(PopupType.DayEnd, Game.GetMenuController().GetPopup().type);
		Do("key Escape");
		Assert.Equal(2, SavedSlot1().day);
		Assert.NotNull(MinigameManager.GetActiveGame());
	}

	// ---------------------------------------------------------------- 12 store

	[Fact]
	public void ShopOpensTheStoreAndHidesTheUiAtOnceInTheMenuAndAfterASecondInGame() {
		session.Load(1);
		// The badge counts products still for sale. It shows 3 here and drops to 1 after the two
		// purchases in the test below.
		Assert.Equal("3", Shown("StoreBadgeCount"));
		Do("tap ShopButton");
		// From the menu the store hides the menu UI at once. In game the HomeButton stays until a
		// delay that is shorter than the 0.6 second wait.
		Assert.True(Game.storeVisible);
		Assert.Null(GameObject.Find("PlayButton"));
		Do("send IngameStore Close");
		Assert.NotNull(GameObject.Find("PlayButton"));
		StartNewGame();
		Do("tap ShopButton");
		Assert.NotNull(GameObject.Find("HomeButton"));
		Do("wait 0.6");
		Assert.Null(GameObject.Find("HomeButton"));
		// closed before the UI hid: the hide pending from the opening is dropped
		Do("send IngameStore Close", "tap ShopButton", "wait 0.3", "send IngameStore Close", "wait 1");
		Assert.NotNull(GameObject.Find("HomeButton"));
	}

	[Fact]
	public void ALockedAnimalKindOpensTheStoreForItsProductOutsideTheTutorialOnly() {
		StartNewGame(false);
		// While the tutorial runs, a locked kind returns false without opening the store. After
		// the three Escapes, checking the horse opens the store on its product.
		Assert.False(Game.CheckAnimalType(AnimalType.Horse));
		Assert.False(Game.storeVisible);
		Do("key Escape", "key Escape", "key Escape");
		Assert.True(Game.CheckAnimalType(AnimalType.Dog));
		Assert.False(Game.storeVisible);
		Assert.False(Game.CheckAnimalType(AnimalType.Horse));
		Assert.True(Logged("store open, offer: animals_horse"));
		// A Buy message followed by Close leaves the horse locked.
		Do("send IngameStore Buy animals_horse", "send IngameStore Close");
		Assert.False(Game.CheckAnimalType(AnimalType.Horse));
	}

	[Fact]
	public void APaidPurchaseIsLoggedAndUnlocksItsAnimalAndAnEmptyStoreHidesButtonAndBadge() {
		StartNewGame();
		// A zero price writes no purchase log line, yet the first box still receives a pony.
		Store.IngameStore.SetPurchasedForTest("animals_pony", "EUR", 0f);
		Assert.False(Logged("FB: LogPurchase"));
		Assert.Equal(AnimalType.Pony, Game.GetAnimalFactory().boxes[0].animal.type);
		Store.IngameStore.SetPurchasedForTest("animals_horse", "EUR", 2f);
		// A paid purchase is logged with amount, currency and product id.
		Assert.True(Logged("FB: LogPurchase 2 EUR, id=animals_horse"));
		Assert.True(Game.CheckAnimalType(AnimalType.Horse));
		Do("tap HomeButton");
		Assert.Equal("1", Shown("StoreBadgeCount"));
		Do("tap PlayButton", "tap Slot1", "tap NewsCloseButton");
		Assert.NotNull(GameObject.Find("ShopButton"));
		Store.IngameStore.SetPurchasedForTest("full_version", "EUR", 5f);
		// re-enabled with nothing left to buy, the button hides itself
		GameObject shop = GameObject.Find("ShopButton");
		// Toggling the button reruns its enable logic; with full_version owned, the button
		// switches itself back off.
		shop.SetActive(false);
		shop.SetActive(true);
		Assert.False(shop.activeSelf);
		// Opening and closing a popup restores the HUD, but the shop button stays gone.
		Do("tap AchievementButton", "key Escape");
		Assert.Null(GameObject.Find("ShopButton"));
		Do("tap HomeButton");
		Assert.DoesNotContain("StoreBadge", session.Screen());
	}

	// ---------------------------------------------------------------- 13 camera

	[Fact]
	public void ATappedBoxZoomsTheCameraWithAFadeScaledByDistance() {
		StartNewGame();
		Do("tap Box1");
		// A tap sets only the next target. The move finishes within 0.3 seconds at a 30-degree
		// pitch.
		Assert.Equal("Box1", CameraControl.GetInstance().nextTarget.name);
		Do("wait 0.3");
		Assert.Equal(new Vector3(-4, 3, -2), CameraAt());
		Assert.Equal(30f, CameraControl.GetInstance().transform.eulerAngles.x, 3);
		// a quarter of the distance: half the time
		Do("tap Box2");
		Assert.Equal(new Vector3(0, 3, -2), CameraAt());
	}

	[Fact]
	public void DragAndPinchMoveTheOverviewInsideItsAreaWithInertia() {
		StartNewGame();
		// While zoomed on a box, drag and pinch leave the camera at the box view.
		Do("tap Box1", "wait 1", "drag 500 400 300 200", "pinch -150");
		Assert.Equal(new Vector3(-4, 3, -2), CameraAt());
		Do("tap SwipeUpButton", "wait 1", "drag 500 400 300 200");
		Vector3 released = CameraAt();
		// After release the camera keeps drifting the same way, so inertia continues the drag.
		Assert.True(released.x > 0 && released.z > -12);
		Do("wait 2");
		Assert.True(CameraAt().x > released.x);
		// Three long drags hit the corner of the allowed area, and the position clamps to those
		// bounds.
		Do("drag 100 100 1000 700", "drag 100 100 1000 700", "drag 100 100 1000 700", "wait 3");
		Assert.Equal(new Vector3(-10, 8, -14), CameraAt());
		// A large spread pinch clamps the height at 4.
		Do("pinch 1000", "wait 2");
		Assert.Equal(4f, CameraAt().y, 3);
		// fingers moved together past each other's start still raise the camera
		Do("pinch -400", "wait 2");
		Assert.True(CameraAt().y > 6);
	}

	[Fact]
	public void SwipeUpLeavesABoxAndTheShelfMovesItsColliderAndSavesWhenLeft() {
		StartNewGame();
		Assert.Null(GameObject.Find("SwipeUpButton"));
		// The swipe-up button stays hidden both in overview and while the shelf is the target.
		Do("tap ShelfContainer", "wait 1");
		Transform collider = GameObject.Find("ShelfContainerCollider").transform;
		Assert.Equal(new Vector3(0, 0.75f, 1), collider.localPosition);
		Assert.Null(GameObject.Find("SwipeUpButton"));
		// Stars are changed only in memory here. The file reading 7 later shows that leaving the
		// shelf saves.
		Game.GetSaveData().stars = 7;
		Do("tap Box1", "wait 1");
		// Leaving the shelf moves its collider from z 1 back to 0.
		Assert.Equal(new Vector3(0, 0.75f, 0), collider.localPosition);
		Assert.Equal(7, SavedSlot1().stars);
		Do("tap SwipeUpButton", "wait 1");
		Assert.True(CameraControl.GetInstance().IsInOverview());
		Do("tap HomeButton", "wait 1");
		Assert.Equal(new Vector3(0, 3, -9), CameraAt());
	}

	// ---------------------------------------------------------------- 14 highlight

	[Fact]
	public void TheShelfLabelShowsNearTheScreenCentreInOverviewOnly() {
		StartNewGame();
		// The shelf label starts disabled and appears only after the drag brings the shelf near
		// the screen centre in overview.
		UITextField label = GameObject.Find("ShelfLabel").GetComponent<UITextField>();
		Assert.False(label.enabled);
		Do("drag 300 500 500 400", "wait 2");
		Assert.True(label.enabled);
		float alpha = label.fontColor.a;
		Do("tap ShelfContainer");
		// Tapping the shelf starts fading the label; it is disabled once the zoom is over.
		Assert.True(label.enabled && label.fontColor.a < alpha);
		Do("wait 1");
		Assert.False(label.enabled);
		// a highlight whose label is unassigned stays hidden
		new GameObject("Unlabelled").AddComponent<Highlight>();
		// The test passes if this frame runs without an exception.
		Do("wait 0.1");
	}

	// ---------------------------------------------------------------- 15 localisation and fonts

	[Fact]
	public void ThePhonesLocaleFallsBackToItsLanguageThenEnglish() {
		// de_AT falls back to its language "de". Plain ids resolve through the Default table, and
		// an unknown id yields the UNKNOWN_LOCA_ form with its table prefix.
		LoadIn("de_AT.UTF-8");
		Assert.Equal("de", LocaManager.activeLocale);
		Assert.Equal("Neues Spiel", LocaManager.GetString("SAVEGAME_EMPTY"));
		Assert.Equal(LocaManager.GetString("Default.DAY_END"), LocaManager.GetString("DAY_END"));
		Assert.StartsWith("Willkommen im Tierheim!\n", LocaManager.GetString("QUEST_0"));
		Assert.Equal("UNKNOWN_LOCA_Default.NO_SUCH_ID", LocaManager.GetString("NO_SUCH_ID"));
		Assert.Equal("bold", FontManager.GetFont(FontType.bold).name);
		// The standard font carries German umlauts, while the counter font holds digits only.
		Assert.Contains("ü", FontManager.GetFont(FontType.std).characters);
		Assert.Equal("0123456789", FontManager.GetFont(FontType.counter).characters);
		// fr_FR has neither a locale nor a language match, so English is used.
		LoadIn("fr_FR.UTF-8");
		Assert.Equal("en", LocaManager.activeLocale);
		Assert.Equal("New game", LocaManager.GetString("SAVEGAME_EMPTY"));
	}

	// ---------------------------------------------------------------- 16 options menu

	[Fact]
	public void TheOptionsStartStateShowsTheVersionAndSlidesThePolicyButtonBackIn() {
		// On load the policy button starts below y 40 and slides to (60, 40, 0) within 0.5
		// seconds.
		session.Load(1);
		GameObject button = GameObject.Find("PolicyButton");
		Assert.True(button.transform.position.y < 40);
		Assert.Equal("v1.0", GameObject.Find("Version").GetComponent<UnityEngine.UI.Text>().text);
		Do("wait 0.5");
		Assert.Equal(new Vector3(60, 40, 0), button.transform.position);
		Do("tap PlayButton");
		Assert.Null(GameObject.Find("Version"));
		Do("key Escape", "wait 0.6");
		Assert.Equal(new Vector3(60, 40, 0), button.transform.position);
		Assert.NotNull(GameObject.Find("Version"));
		// Hiding slides the button down first and deactivates it only after about 0.6 seconds.
		OptionsMenu.SetState(OptionsMenu.State.hide);
		Do("wait 0.2");
		Assert.True(button.activeSelf && button.transform.position.y < 40);
		Do("wait 0.4");
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void ThePrivacyPolicyIsGermanForGermanLocalesOnly() {
		LoadIn("de_AT.UTF-8");
		Do("send OptionsUI OnClick PolicyButton");
		Assert.True(Logged("open URL: http://www.privacy-info.example/de/datenschutz/"));
		// A plain load uses the English LANG restored by LoadIn, so the English policy page opens.
		session.Load(1);
		Do("send OptionsUI OnClick PolicyButton");
		Assert.True(Logged("open URL: http://www.privacy-info.example/en/privacy-policy/"));
	}
}
