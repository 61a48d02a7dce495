/*
 * Checks the game's outside services mostly through the lines that are logged, the legacy GUI
 * controls drawn and the values kept in PlayerPrefs, besides the open popup and the save file.
 * Helpers return the open popup and its first text field, count logged lines holding a text and
 * search the drawn controls. Scene 2 holds the legacy-GUI test screens and scene 1 the menu and
 * game; tests that need play time start a new game first. A later app start is a new Session over
 * the same data folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 17 to 24: rating, interstitials, Facebook, online state, cross promo, day cycle, tutorial, in-game actions.
/// </summary>
public class ServiceTests : GameTest {
	private static Popup Open() {
		return Game.GetMenuController().GetPopup();
	}

	private static string PopupText() {
		return Open().GetComponentInChildren<UITextField>().text;
	}

	/// <summary>
	/// Counts lines containing the text, not occurrences within a line.
	/// </summary>
	private static int Count(string _text) {
		return Host.log.FindAll(l => l.Contains(_text)).Count;
	}

	private static bool Gui(string _text) {
		return Host.guiControls.Exists(c => c.Value.Contains(_text));
	}

	// ---------------------------------------------------------------- 17 rate my app

	[Fact]
	public void RatingDialogOnTheNthStartAndLaterResetsTheCount() {
		// Nine stored starts: this load counts the tenth and shows the dialog. Stored 10 later
		// becomes 11 with no dialog, so only the tenth start shows it.
		PlayerPrefs.SetInt("RateMyAppStarts", 9);
		session.Load(1);
		Assert.True(Logged("[phone] rating dialog \"Like the game?\": Please take a moment to rate it."));
		Assert.True(Logged("buttons: [Later] [Rate now] [No, thanks], address https://play.google.com/store/apps/details?id=com.example.game"));
		// Answer 0 resets the count to 0, as -1 does below, while 1 and 2 set it to 999.
		Do("send RateMyApp OnRateMyAppButtonResult 0");
		Assert.Equal(0, PlayerPrefs.GetInt("RateMyAppStarts"));
	}

	[Fact]
	public void EachAnswerSetsTheCountAndOnlyTheExactCountShows() {
		session.Load(2);
		Assert.Equal(1, PlayerPrefs.GetInt("RateMyAppStarts"));
		Do("send RateMyApp OnRateMyAppButtonResult 1");
		Assert.Equal(999, PlayerPrefs.GetInt("RateMyAppStarts"));
		Do("send RateMyApp OnRateMyAppButtonResult -1");
		Assert.Equal(0, PlayerPrefs.GetInt("RateMyAppStarts"));
		Do("send RateMyApp OnRateMyAppButtonResult 2");
		Assert.Equal(999, PlayerPrefs.GetInt("RateMyAppStarts"));
		Assert.False(Logged("rating dialog"));
		PlayerPrefs.SetInt("RateMyAppStarts", 10);
		new Session(data).Load(2);
		Assert.Equal(11, PlayerPrefs.GetInt("RateMyAppStarts"));
		Assert.False(Logged("rating dialog"));
	}

	[Fact]
	public void PluginTesterShowsTheDialogAndItsAnswer() {
		session.Load(2);
		Do("tap rate my app status");
		// The tester's answer shows in its GUI and leaves the start count at 1.
		Assert.True(Logged("the answer goes to: send RateMyAppPluginTester OnRateMyAppButtonResult"));
		Do("send RateMyAppPluginTester OnRateMyAppButtonResult 2");
		Assert.True(Gui("rate my app status: 2"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateMyAppStarts"));
	}

	// ---------------------------------------------------------------- 18 interstitials

	private void LeaveRecycler() {
		// Enters the recycler and leaves it by tapping Box3; leaving is when the interstitial is
		// shown.
		Do("tap Recycler", "wait 2", "tap Box3", "wait 2");
	}

	[Fact]
	public void InterstitialShownWhenLeavingTheRecycler() {
		StartNewGame();
		Do("tap Recycler", "wait 2");
		Assert.False(Logged("interstitial opened"));
		Do("tap Box3", "wait 1");
		Assert.True(Logged("IronSourceWrapper: InterstitialAdClosedEvent"));
	}

	[Fact]
	public void InterstitialNotReadyOrFailedIsLoadedAgain() {
		StartNewGame();
		LeaveRecycler();
		Do("online off");
		// Offline, the show is refused and loading is retried, failing more than ten times.
		LeaveRecycler();
		Assert.True(Logged("ShowIntertitial(false)"));
		Assert.True(Count("InterstitialAdLoadFailedEvent No internet connection") > 10);
		Do("online on", "wait 0.5");
		// Back online, a load is ready within half a second, so the third leave opens the second
		// interstitial.
		Assert.True(IronSource.Agent.isInterstitialReady());
		LeaveRecycler();
		Assert.Equal(2, Count("InterstitialAdOpenedEvent"));
	}

	[Fact]
	public void FullVersionSkipsInterstitials() {
		// Set before the game starts, so no interstitial is requested and the skip is logged
		// instead.
		Store.IngameStore.fullVersion = true;
		StartNewGame();
		LeaveRecycler();
		Assert.Equal(2, Count("ShowIntertitial - full version"));
		Assert.False(Logged("IronSource: interstitial"));
	}

	// ---------------------------------------------------------------- 19 Facebook

	[Fact]
	public void FacebookInitOnceThenActivationOnEachSceneLoad() {
		session.Load(2);
		Assert.Equal(1, Count("FB: Init"));
		Assert.Equal(1, Count("FB: ActivateApp"));
		// Another scene load does not initialise again but logs a new activation.
		session.Load(1);
		Assert.Equal(1, Count("FB: Init"));
		Assert.Equal(2, Count("FB: ActivateApp"));
	}

	[Fact]
	public void PayExampleAnswersUnpaid() {
		session.Load(2);
		// The typed text fills the next legacy text field; the button is tapped by its label.
		Do("type coins_100", "tap Call Pay");
		Assert.True(Logged("FB: Canvas.Pay purchaseitem 1 x coins_100"));
		Assert.True(Gui("Cancelled: True"));
	}

	// ---------------------------------------------------------------- 20 online state

	[Fact]
	public void OnlineCallbacksFireOnlyWhenReachabilityFlips() {
		session.Load(1);
		List<bool> calls = new List<bool>();
		OnlineTester.AddCallback(o => calls.Add(o));
		// Already online, so switching on changes nothing and no callback runs.
		Do("online on", "wait 0.5");
		Assert.Empty(calls);
		Do("online off", "wait 0.5", "online on");
		Assert.Equal(new bool[] { false, true }, calls);
		Assert.True(OnlineTester.online);
	}

	// ---------------------------------------------------------------- 21 cross promo

	[Fact]
	public void CrossPromoFromTheFreeConfigShownWithTheMainMenu() {
		session.Load(1);
		CrossPromo.Options o = CrossPromo.CrossPromo.options;
		Assert.Equal("com.example.game", o.id);
		Assert.Equal("News", o.textStartButton);
		Assert.Equal(LocaManager.GetString("NEWS_HEADER"), o.textTitleBanner);
		Assert.Same(FontManager.fontBold, o.fontTitleBanner);
		Assert.Equal(CrossPromo.State.start, CrossPromo.CrossPromo.state);
		Do("tap PlayButton");
		Assert.Equal(CrossPromo.State.hide, CrossPromo.CrossPromo.state);
		Do("tap CloseButton", "wait 1");
		Assert.Equal(CrossPromo.State.start, CrossPromo.CrossPromo.state);
		Do("tap PlayButton", "tap Slot1");
		Assert.Equal(CrossPromo.State.hide, CrossPromo.CrossPromo.state);
	}

	[Fact]
	public void CrossPromoBannerLocksStoreButtonAndHud() {
		session.Load(1);
		List<bool> hud = new List<bool>();
		// Replaced by a recorder so the test sees the lock when the banner opens and the unlock
		// when it closes.
		CrossPromoWrapper.onLockedHUD = l => hud.Add(l);
		Do("tap CrossPromoButton");
		Assert.False(Store.IngameStoreUI.startButtonShown);
		Do("tap CrossPromoClose");
		Assert.True(Store.IngameStoreUI.startButtonShown);
		Assert.Equal(new bool[] { true, false }, hud);
		Do("tap PlayButton");
		Assert.DoesNotContain("CrossPromoButton", session.Screen());
	}

	[Fact]
	public void CrossPromoConfigChoice() {
		session.Load(1);
		CrossPromoWrapper wrapper = GameObject.Find("CrossPromo").GetComponent<CrossPromoWrapper>();
		// Marking the second config parental makes Init pick it, as the Parents text shows.
		wrapper.configs[1].parental = true;
		wrapper.Init();
		Assert.Equal("Parents", CrossPromo.CrossPromo.options.textStartButton);
		CrossPromo.Options before = CrossPromo.CrossPromo.options;
		wrapper.configs = new CrossPromoWrapper.PlatformConfig[] { wrapper.configs[0] };
		// With only the first config, Init finds none for this platform, logs that and keeps the
		// previous options.
		wrapper.Init();
		Assert.Same(before, CrossPromo.CrossPromo.options);
		Assert.True(Logged("no suitable config found for google"));
	}

	// ---------------------------------------------------------------- 22 day cycle

	[Fact]
	public void DayEndsAfterItsTimeAndEndingItAdvancesTheDay() {
		StartNewGame();
		// 181 seconds outlast a day; ending it writes day 2 to the save file.
		Do("wait 181");
		Assert.Equal(PopupType.DayEnd, Open().type);
		Assert.Equal("The day is over. Well done!", PopupText());
		Do("tap EndDayButton");
		Assert.Null(Open());
		Assert.Equal(2, Game.GetSaveData().day);
		Assert.Contains("\"day\":2", File.ReadAllText(Path.Combine(data, "savegame1.sav")));
	}

	[Fact]
	public void TriggerEndsTheDayEarlyAndTheNextDayStartsFromZero() {
		StartNewGame();
		Do("wait 170", "tap EndDayTrigger");
		Assert.Equal(PopupType.DayEnd, Open().type);
		// Another 170 seconds bring no day-end popup, so the new day's clock restarted at 0;
		// carrying 170 over would have made 340.
		Do("tap EndDayButton", "wait 170");
		Assert.Null(Open());
		Assert.Equal(2, Game.GetSaveData().day);
	}

	// ---------------------------------------------------------------- 23 tutorial

	[Fact]
	public void TutorialQuestsAdvanceAndHideTheStoreButton() {
		StartNewGame(false);
		GameObject storeButton = GameObject.Find("Game").GetComponent<Game>().ingameStoreButton.gameObject;
		Assert.Equal(PopupType.QuestDialog, Open().type);
		Assert.Equal("Welcome to the shelter!\nTap an animal box to look inside.", PopupText());
		Do("tap ContinueButton");
		Assert.Equal("Brush the animal to make it happy.", PopupText());
		Assert.Equal(1, Game.GetSaveData().tutorialQuestId);
		// Escape moves on like the continue button, and the store button stays hidden while the
		// tutorial runs.
		Do("key Escape");
		Assert.Equal("Find a new home for an animal.", PopupText());
		Assert.False(storeButton.activeSelf);
		Do("tap ContinueButton");
		Assert.Null(Open());
		Assert.False(Game.GetTutorial().IsActive());
		Assert.True(storeButton.activeSelf);
	}

	/// <summary>
	/// Reopens slot one after a restart and closes the news shown on load.
	/// </summary>
	private void Restart() {
		new Session(data).Load(1);
		Do("tap PlayButton", "tap Slot1", "tap NewsCloseButton");
	}

	[Fact]
	public void TutorialResumesFromTheSave() {
		StartNewGame(false);
		Do("tap ContinueButton", "key Escape");
		Restart();
		// The quest reached before the restart comes back from the save; once the tutorial is
		// finished, a restart shows no quest.
		Assert.Equal("Find a new home for an animal.", PopupText());
		Do("tap ContinueButton");
		Restart();
		Assert.Null(Open());
	}

	// ---------------------------------------------------------------- 24 in-game actions

	[Fact]
	public void BrushCountsDragsUntilTheBackKeyAndPortraitTakesTheAnimal() {
		StartNewGame();
		Do("tap Box1", "wait 2", "tap BrushButton");
		Assert.NotNull(MinigameManager.GetActiveGame());
		// Only the first 400-pixel drag counts, recorded as 4; Escape ends the brushing, so the
		// second drag adds nothing.
		Do("drag 300 400 700 400", "key Escape", "drag 300 400 700 400");
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Equal(4f, Game.GetSaveData().achievementData.totalStrokeDistance, 3);
		AnimalType type = Game.GetAnimalFactory().boxes[0].animal.type;
		// After the portrait tap no minigame is active, the box is empty and the type's count of 1
		// is in the saved file.
		Do("tap StrokeButton", "tap NpcPortrait");
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Null(Game.GetAnimalFactory().boxes[0].animal);
		Assert.Equal(1, Game.GetSaveData().npcMatchedAnimalsCount[(int)type]);
		Assert.Contains("\"npcMatchedAnimalsCount\":[" + string.Join(",", Game.GetSaveData().npcMatchedAnimalsCount) + "]", File.ReadAllText(Path.Combine(data, "savegame1.sav")));
	}

	[Fact]
	public void MatchingKeepsOrBreaksTheStreak() {
		StartNewGame();
		NpcManager npc = GameObject.Find("NpcPortrait").GetComponent<NpcManager>();
		AchievementData a = Game.GetSaveData().achievementData;
		Do("tap Box1", "wait 2");
		// Setting the wish to the animal in view makes the match succeed, and isChild also counts
		// it as a child matching.
		npc.wishedType = Game.GetAnimalFactory().boxes[0].animal.type;
		npc.isChild = true;
		Do("tap NpcPortrait");
		Assert.Equal(1, a.npcMatchingStreak);
		Assert.Equal(1, a.numSuccessfulChildMatchings);
		Do("tap Box2", "wait 2");
		// Wishing for Cat when the animal is a Dog, else Dog, forces a mismatch: the streak resets
		// but the best stays 1.
		npc.wishedType = Game.GetAnimalFactory().boxes[1].animal.type == AnimalType.Dog ? AnimalType.Cat : AnimalType.Dog;
		Do("tap NpcPortrait");
		Assert.Equal(0, a.npcMatchingStreak);
		Assert.Equal(1, a.bestNpcMatchingStreak);
	}

	[Fact]
	public void ActionsNeedAnAnimalInView() {
		StartNewGame();
		Do("tap StrokeButton", "tap NpcPortrait");
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Equal(new int[5], Game.GetSaveData().npcMatchedAnimalsCount);
		// The first portrait tap gives the animal away; brush and the next portrait tap then find
		// the box empty, so one visitor line is logged.
		Do("tap Box1", "wait 2", "tap NpcPortrait", "tap BrushButton", "tap NpcPortrait");
		Assert.Null(MinigameManager.GetActiveGame());
		Assert.Equal(1, Count("visitor got a"));
	}
}
