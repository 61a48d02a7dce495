/*
 * Drives the game through the session's text commands (taps on named objects or screen points,
 * waits, keys) and checks live objects, the open popup and the slot-one save file. Static helpers
 * read the state these checks share: the menu controller, the shown popup, whether an object
 * exists and a text field's text. Most tests begin in the game scene through StartNewGame, while
 * the launch tests load scene 0 after setting device values or stored preferences. Where no input
 * reaches a state, tests set save fields or call game methods directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Launch, menus, save games, popups, achievements, decorations and the daily rewarded video.
/// </summary>
public class MenuTests : GameTest {
	static MenuController Menu => Game.GetMenuController();
	/// <summary>
	/// Null when no popup is open, which is how the tests assert that popups have closed.
	/// </summary>
	static PopupType? Shown => Menu.GetPopup() == null ? null : Menu.GetPopup().type;
	static bool On(string _name) => GameObject.Find(_name) != null;
	static string Text(string _name) => GameObject.Find(_name).GetComponent<UITextField>().text;
	/// <summary>
	/// Reads slot one's file from the data folder; the tests expect null while no save has been
	/// written.
	/// </summary>
	static SaveData Saved() => (SaveData)SaveGameManager.LoadSaveGame("savegame1.sav", typeof(SaveData));
	static IngameStoreButton StoreButton => ((Game)Object.FindObjectOfType(typeof(Game))).ingameStoreButton;

	/// <summary>
	/// Sets the device values before loading scene 0, because the level read back is the one chosen
	/// during that launch.
	/// </summary>
	int Quality(int _memory, int _width, int _height) {
		SystemInfo.systemMemorySize = _memory;
		Screen.width = _width;
		Screen.height = _height;
		session.Load(0);
		return QualitySettings.GetQualityLevel();
	}

	[Fact]
	public void QualityFollowsMemoryAndTheLongerScreenSide() {
		// These cases pin the rule: level 0 below 400 MB or with a longer side under 800, level 1
		// below 800 MB or under 1200, else level 2. For example, 4096 MB on 720 by 1280 gives 2,
		// because the longer side, 1280, counts rather than the width.
		Assert.Equal(0, Quality(399, 1920, 1080));
		Assert.Equal(0, Quality(4096, 799, 480));
		Assert.Equal(1, Quality(400, 800, 480));
		Assert.Equal(1, Quality(799, 1920, 1080));
		Assert.Equal(1, Quality(4096, 1199, 720));
		Assert.Equal(2, Quality(800, 1200, 720));
		Assert.Equal(2, Quality(4096, 720, 1280));
	}

	[Fact]
	public void LaterLaunchSkipsTheRequest() {
		session.Load(0);
		Do("tap AllowButton", "send NoodlePermissionGranter permissionRequestCallbackInternal true", "wait 1.5");
		// A second Session over the same data folder acts as a later start and finds the grant
		// stored by the first.
		new Session(data).Load(0);
		Assert.False(On("PermissionRequest"));
		Do("wait 1.5");
		Assert.Equal(1, Host.sceneIndex);
		// a player of an older version has only the old key
		File.WriteAllText(Path.Combine(data, "playerprefs.txt"), QualitySetter.keyOld + "\t1\n");
		new Session(data).Load(0);
		Assert.False(On("PermissionRequest"));
	}

	[Fact]
	public void MainMenuShowsItsPopupCameraOptionsAndCrossPromo() {
		session.Load(1);
		Do("wait 1");
		Assert.Equal(PopupType.MainMenu, Shown);
		Assert.True(On("PlayButton") && !On("HomeButton"));
		Assert.Equal("MenuCamera", CameraControl.GetInstance().currentTarget.name);
		Assert.True(On("PolicyButton"));
		Assert.Equal("v" + Application.version, GameObject.Find("Version").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(CrossPromo.State.start, CrossPromo.CrossPromo.state);
		Assert.True(Store.IngameStoreUI.startButtonShown);
	}

	[Fact]
	public void LoadPopupHidesTheMenuExtrasAndClosingBringsThemBack() {
		session.Load(1);
		Do("tap PlayButton");
		Assert.Equal(PopupType.LoadAndSave, Shown);
		Assert.Equal("New game", Text("SlotName"));
		Assert.Equal(CrossPromo.State.hide, CrossPromo.CrossPromo.state);
		Assert.False(On("Version"));
		Assert.True(Store.IngameStoreUI.startButtonLocked);
		Do("tap CloseButton");
		Assert.Equal(PopupType.MainMenu, Shown);
		Assert.Equal(CrossPromo.State.start, CrossPromo.CrossPromo.state);
		Assert.True(On("Version"));
		Assert.False(Store.IngameStoreUI.startButtonLocked);
	}

	[Fact]
	public void NewGameStartsInGameWithTheTutorial() {
		session.Load(1);
		// Box2 lies behind the slot: the tap that closes the popup does not reach it
		Do("tap PlayButton", "tap Slot2", "wait 2");
		Assert.True(Menu.isIngame);
		Assert.Equal(PopupType.QuestDialog, Shown);
		Assert.Equal("CameraMoveTarget", CameraControl.GetInstance().currentTarget.name);
		Assert.Equal("Game 2", Game.GetSaveData().name);
		Assert.False(On("PlayButton") || On("Fountain"));
		Assert.False(StoreButton.gameObject.activeSelf);
		// Starting a new game writes no save file yet.
		Assert.Null(Saved());
	}

	[Fact]
	public void HomeSavesAndReturnsToTheMainMenu() {
		StartNewGame();
		Game.GetSaveData().stars = 5;
		Do("tap HomeButton");
		// The home button saves before returning, so the file already holds the changed stars.
		Assert.Equal(5, Saved().stars);
		Assert.Equal(PopupType.MainMenu, Shown);
		Assert.False(Menu.isIngame || On("HomeButton"));
		Do("wait 1");
		Assert.Equal("MenuCamera", CameraControl.GetInstance().currentTarget.name);
		// outside the game nothing is written
		File.Delete(Path.Combine(data, "savegame1.sav"));
		// The file was deleted first, so null shows that this call wrote nothing rather than that
		// an older file was read.
		SaveGameHelper.Save();
		Assert.Null(Saved());
	}

	[Fact]
	public void LoadedGameAppliesItsSaveAndShowsNews() {
		StartNewGame();
		Game.GetSaveData().stars = 7;
		// Bit 0 is the fountain, as the purchase test's bitmask of 1 shows, so loading must bring
		// the fountain back.
		Game.GetSaveData().decoBitmask = 1;
		Do("tap HomeButton");
		Assert.False(On("Fountain"));
		Do("tap PlayButton");
		Assert.Equal("Game 1", Text("SlotName"));
		Do("tap Slot1");
		// A loaded game opens with the news, and the home button returns only once the news is
		// closed.
		Assert.True(On("Fountain") && On("NewsText"));
		Assert.False(On("HomeButton"));
		Do("tap NewsCloseButton");
		Assert.False(On("NewsText"));
		Assert.True(On("HomeButton") && StoreButton.gameObject.activeSelf);
		Assert.Equal("7", Text("StarsText"));
	}

	// no input reaches SetSaveGameName: called directly
	[Fact]
	public void RenamedSaveGameIsSavedAndListed() {
		StartNewGame();
		SaveGameHelper.SetSaveGameName("Bella's shelter");
		Assert.Equal("Bella's shelter", Saved().name);
		Do("tap HomeButton", "tap PlayButton");
		Assert.Equal("Bella's shelter", Text("SlotName"));
	}

	[Fact]
	public void PopupHidesTheGameAndClosesAfterItsAnimation() {
		StartNewGame();
		Do("tap AchievementButton");
		UITextField shelf = GameObject.Find("ShelfLabel").GetComponent<UITextField>();
		Assert.False(shelf.render || On("HomeButton"));
		// A 2-second closing animation keeps the popup open right after the close tap, so the test
		// can see that closing waits for the animation.
		Menu.GetPopup().GetComponent<UIAnimation>().moveTimeSeconds = 2;
		Do("tap CloseButton");
		Assert.Equal(PopupType.Achievements, Shown);
		Do("wait 2");
		Assert.Null(Shown);
		Assert.True(shelf.render && On("HomeButton"));
	}

	[Fact]
	public void PopupPausesTheDay() {
		StartNewGame();
		// With a 1-second day, 2 seconds under the popup do not end the day, but 1.5 seconds after
		// closing do. So the day clock stops while a popup is open.
		Game.GetDayCycle().dayLength = 1;
		Do("tap AchievementButton", "wait 2");
		Assert.Equal(PopupType.Achievements, Shown);
		Do("tap CloseButton", "wait 1.5");
		Assert.Equal(PopupType.DayEnd, Shown);
	}

	// nothing in the game calls Notify or the reopen and close behaviours: called directly
	[Fact]
	public void ShowPopupBehavioursAndNotify() {
		StartNewGame();
		Menu.Notify("one");
		Popup first = Menu.GetPopup();
		Menu.Notify("two");
		// A second Notify while one is open reuses that popup and replaces its text.
		Assert.Same(first, Menu.GetPopup());
		Assert.Equal("two", first.GetComponentInChildren<UITextField>().text);
		Assert.True(On("HomeButton"));
		Menu.ShowPopup(PopupType.Notify, PopupBehavior.ReopenIfAlreadyPresent);
		Assert.NotSame(first, Menu.GetPopup());
		Assert.Equal(PopupType.Notify, Shown);
		// CloseIfAlreadyPresent toggles: it closes the open Notify popup, and the next call, with
		// none open, opens one.
		Menu.ShowPopup(PopupType.Notify, PopupBehavior.CloseIfAlreadyPresent);
		Assert.Null(Shown);
		Menu.ShowPopup(PopupType.Notify, PopupBehavior.CloseIfAlreadyPresent);
		Assert.Equal(PopupType.Notify, Shown);
	}

	[Fact]
	public void ClaimingAFulfilledAchievementAddsItsStars() {
		StartNewGame();
		// Ending day one makes day 2, which fulfils Regular (Play 2 days), hence a badge of 1.
		Do("tap EndDayTrigger", "tap EndDayButton");
		Assert.Equal("1", Text("AchievementBadgeCount"));
		Do("tap AchievementButton");
		AchievementElement[] rows = Object.FindObjectsOfType(typeof(AchievementElement)).Cast<AchievementElement>().ToArray();
		Assert.Equal(13, rows.Length);
		AchievementElement played = rows.Single(r => r.nameText.text == "Regular");
		Assert.Equal(new[] { "Play 2 days.", "2" }, new[] { played.descriptionText.text, played.starsText.text });
		Assert.Equal(new[] { played }, rows.Where(r => r.bgFulfilled.gameObject.activeSelf));
		Do("tap BgFulfilled");
		Assert.True(played.bgCompleted.gameObject.activeSelf);
		Assert.False(played.bgFulfilled.gameObject.activeSelf || played.starsText.gameObject.activeSelf);
		// Claiming saves at once: the file holds Regular's 2 stars and its id, 8.
		Assert.Equal(2, Saved().stars);
		Assert.Equal(new[] { 8 }, Saved().achievementData.completedAchievements);
		Do("tap CloseButton");
		Assert.False(On("AchievementBadgeCount"));
	}

	/// <summary>
	/// Opens the achievements popup, collects the names of rows showing the fulfilled background,
	/// then closes it again so the next step starts from the game.
	/// </summary>
	string[] Fulfilled() {
		Do("tap AchievementButton");
		string[] names = Object.FindObjectsOfType(typeof(AchievementElement)).Cast<AchievementElement>()
			.Where(r => r.bgFulfilled.gameObject.activeSelf).Select(r => r.nameText.text).ToArray();
		Do("tap CloseButton");
		return names;
	}

	void SetCounters(int _n) {
		SaveData s = Game.GetSaveData();
		AchievementData d = s.achievementData;
		// The test below expects none fulfilled at 0 and all 13 at 1, so each target lies between
		// the two values set. For example, days played go 1 then 2, stroke distance 9.9 then 10.0,
		// and fetched water 4 then 5.
		s.decoBitmask = _n == 0 ? 1 : 3;
		s.day = 1 + _n;
		s.npcMatchedAnimalsCount[(int)AnimalType.Dog] = _n;
		d.perfectlyCaredDays = d.perfectlyCleanedDays = d.numHealedAnimals = d.bestNpcMatchingStreak = d.numPlayedBallGame = 2 + _n;
		d.numSuccessfulChildMatchings = 1 + _n;
		d.numFetchedWater = d.numClickedProf = d.numPutWasteToBin = 4 + _n;
		d.totalStrokeDistance = 9.9f + _n * 0.1f;
	}

	[Fact]
	public void EachAchievementKindIsFulfilledAtItsTarget() {
		StartNewGame();
		SetCounters(0);
		Assert.Empty(Fulfilled());
		SetCounters(1);
		Assert.Equal(13, Fulfilled().Length);
	}

	[Fact]
	public void BuyingADecorationShowsItAndTakesItsPriceOnlyWhenBought() {
		StartNewGame();
		Game.GetSaveData().stars = 4;
		Assert.Equal("1", Text("DecoBadgeCount"));
		Do("tap DecoShopButton");
		PurchasableListElement[] rows = Object.FindObjectsOfType(typeof(PurchasableListElement)).Cast<PurchasableListElement>()
			.OrderByDescending(r => r.GetComponent<UIElement>().offset.y).ToArray();
		Assert.Equal(new[] { "MusicBox", "Bench", "Fountain" }, rows.Select(r => r.nameText.text));
		Assert.Equal(new[] { true, false, false }, rows.Select(r => r.newText.gameObject.activeSelf));
		// Taps by screen position: y 504 is the Bench row, y 434 the Fountain row. With 4 stars
		// the bench is not bought and the fountain is, leaving 1 star and the bitmask at 1.
		Do("tap 512 504");
		Assert.Equal(4, Game.GetSaveData().stars);
		Assert.False(On("Bench"));
		Do("tap 512 434");
		Assert.True(On("Fountain"));
		Assert.Equal(new[] { 1, 1 }, new[] { Saved().stars, Saved().decoBitmask });
		Assert.True(On("Owned"));
		Do("tap CloseButton");
		Assert.False(On("DecoBadgeCount"));
	}

	[Fact]
	public void DecorationSoundsPlayOneAtATime() {
		StartNewGame();
		Game.GetSaveData().stars = 7;
		// Seven stars pay for the fountain (y 434) and the music box (y 574).
		Do("tap DecoShopButton", "tap 512 434", "tap 512 574", "tap CloseButton");
		AudioSource water = GameObject.Find("Fountain").GetComponent<AudioSource>();
		AudioSource melody = GameObject.Find("MusicBox").GetComponent<AudioSource>();
		Assert.False(water.isPlaying || melody.isPlaying);
		Do("tap Fountain");
		Assert.True(water.isPlaying);
		Do("tap MusicBox");
		// Starting one decoration's sound stops the other, and tapping the playing one again stops
		// it.
		Assert.False(water.isPlaying);
		Assert.True(melody.isPlaying);
		Do("tap MusicBox");
		Assert.False(melody.isPlaying);
	}

	[Fact]
	public void DailyVideoFromDayTwoOncePerDay() {
		StartNewGame();
		Do("wait 1.5");
		Assert.False(On("VideoButton"));
		Do("tap EndDayTrigger", "tap EndDayButton", "wait 1.5", "tap VideoButton");
		Assert.Equal(PopupType.RewardedVideo, Shown);
		Assert.Equal("Watch a video to groom every animal?", Text("Text"));
		Do("tap NoButton");
		Assert.True(On("VideoButton"));
		AnimalBox box = Game.GetAnimalFactory().boxes[0];
		box.dirt = 0.5f;
		Do("tap VideoButton", "tap YesButton", "wait 1");
		Assert.True(box.dirt < 0.1f);
		Assert.False(On("VideoButton"));
		// The key is per save file and holds the day the video was used, 2 here. So reloading on
		// that same day keeps the button hidden.
		Assert.Equal(2, PlayerPrefs.GetInt("rwVideosDay_savegame1.sav"));
		Do("tap HomeButton", "tap PlayButton", "tap Slot1", "tap NewsCloseButton", "wait 1.5");
		Assert.False(On("VideoButton"));
	}

	[Fact]
	public void FullVersionGroomingCostsTwoStars() {
		StartNewGame();
		// In the full version grooming costs 2 stars instead of a video: 1 star brings the
		// low-stars notice, while 3 stars leave 1 after paying.
		Store.IngameStore.SetPurchasedForTest("full_version", "EUR", 4.99f);
		Game.GetSaveData().stars = 1;
		Do("tap EndDayTrigger", "tap EndDayButton", "wait 1.5", "tap VideoButton");
		Assert.Equal(PopupType.NotifyLowStars, Shown);
		Assert.Equal("You need 2 stars to groom every animal.", Text("Text"));
		Game.GetSaveData().stars = 3;
		Do("tap CloseButton", "tap EndDayTrigger", "tap EndDayButton", "wait 1.5", "tap VideoButton");
		Assert.Equal("Groom every animal for 2 stars?", Text("Text"));
		Do("tap YesButton");
		Assert.Equal(1, Saved().stars);
	}
}
