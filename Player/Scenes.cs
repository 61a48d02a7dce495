/*
 * Builds every scene and popup prefab in code, filling each component's public fields the way an
 * editor would. Register hands Host one builder per scene index and one factory per PopupType, and
 * Host calls them when that scene loads or that prefab is asked for. A few small builders create a
 * GameObject, add a component and set its rect, message or collider, so each scene builder reads
 * as a list of objects and their links. BuildGame creates the services first, then camera, world
 * and UI, and Game last, because Game takes references to objects built before it.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes and prefabs, wired as the engine's editor would wire them. Scene 0 is the launch with its permission
/// request, scene 1 the game, scene 2 the rating and payment test screen. Missing art is a blank placeholder: UI
/// elements are plain rects in units of a 1024 x 768 screen (origin bottom-left), sounds are named clips.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Scenes are keyed by index, and these indices are the ones Program and Session.Load pass to
	/// Host.LoadScene.
	/// </summary>
	public static void Register() {
		Host.RegisterScene(0, BuildLaunch);
		Host.RegisterScene(1, BuildGame);
		Host.RegisterScene(2, BuildRating);
		// Each PopupType value gets its own prefab path built from its name, for example
		// PopupType.DayEnd becomes popups/PopupDayEnd.
		PopupType[] popups = (PopupType[])Enum.GetValues(typeof(PopupType));
		foreach (PopupType type in popups) {
			// The lambda captures the foreach variable, which C# makes a fresh variable on each
			// pass, so each factory builds its own popup type.
			Host.RegisterPrefab("popups/Popup" + type, () => BuildPopup(type));
		}
	}

	// -------------------------------------------------------------------------- building blocks

	private static GameObject Obj(string _name, Transform _parent = null, float _x = 0, float _y = 0, float _z = 0) {
		GameObject go = new GameObject(_name);
		// Passing false to SetParent keeps the local values, so the position set next is relative
		// to the parent; with a null parent it is a world position.
		go.transform.SetParent(_parent, false);
		go.transform.localPosition = new Vector3(_x, _y, _z);
		return go;
	}

	private static T Ui<T>(string _name, Transform _parent, float _x, float _y, float _w, float _h) where T : UIElement {
		T e = Obj(_name, _parent).AddComponent<T>();
		e.position = new Vector2(_x, _y);
		e.size = new Vector2(_w, _h);
		return e;
	}

	private static UITextField Text(string _name, Transform _parent, float _x, float _y, string _text) {
		// Every text field gets the same 300 x 30 rect; callers only choose where it sits.
		UITextField t = Ui<UITextField>(_name, _parent, _x, _y, 300, 30);
		t.text = _text;
		return t;
	}

	private static UIButton Button(string _name, Transform _parent, float _x, float _y, float _w, float _h, string _message) {
		UIButton b = Ui<UIButton>(_name, _parent, _x, _y, _w, _h);
		b.message = _message;
		// The blocking rect copies the button's position and size, so both components cover one
		// area on the same object.
		UIBlockingRect block = b.gameObject.AddComponent<UIBlockingRect>();
		block.position = b.position;
		block.size = b.size;
		return b;
	}

	/// <summary>
	/// A collider on layer 8 under _parent, which is what ClickRayCast reports when it is tapped.
	/// </summary>
	private static BoxCollider Clickable(GameObject _parent, float _size) {
		// The collider's object is raised by half its size, so the cube rests on the parent's
		// origin rather than centring on it; a size of 1.5 puts its centre at y 0.75.
		GameObject c = Obj(_parent.name + "Collider", _parent.transform, 0, _size / 2, 0);
		c.layer = 8;
		BoxCollider box = c.AddComponent<BoxCollider>();
		box.size = new Vector3(_size, _size, _size);
		return box;
	}

	/// <summary>
	/// A place the camera zooms to when it is tapped.
	/// </summary>
	private static GameObject Target(string _name, float _x, float _z, Transform _parent = null) {
		// Every target gets the same camera offset and rotation, so each zoom frames its target
		// the same way.
		GameObject go = Obj(_name, _parent, _x, 0, _z);
		CameraTarget ct = go.AddComponent<CameraTarget>();
		ct.offset = new Vector3(0, 3, -4);
		ct.rotation = new Vector3(30, 0, 0);
		// The zoom behaviour reacts to taps on the 1.5-unit collider added next.
		go.AddComponent<ClickBehaviorZoomTo>();
		Clickable(go, 1.5f);
		return go;
	}

	private static AudioSource Sound(GameObject _go, string _clip) {
		// Each call adds another AudioSource, so an object given two sounds carries two sources.
		AudioSource s = _go.AddComponent<AudioSource>();
		s.clip = new AudioClip(_clip);
		return s;
	}

	private static T Badge<T>(string _name, Transform _parent) where T : ReadCounter {
		// The badge sits at offset 90,60 under the given parent and its count text starts empty,
		// so the counter fills it in.
		UITexture bg = Ui<UITexture>(_name, _parent, 90, 60, 30, 30);
		T counter = bg.gameObject.AddComponent<T>();
		counter.bg = bg;
		counter.txt = Text(_name + "Count", bg.transform, 5, 0, "");
		return counter;
	}

	// -------------------------------------------------------------------------- scene 0: launch

	private static void BuildLaunch() {
		GameObject go = Obj("QualitySetter");
		QualitySetter qs = go.AddComponent<QualitySetter>();
		// The permission request is a child of the QualitySetter's own object.
		qs.objRequest = Obj("PermissionRequest", go.transform);
		// The panel is centred on the 1024 x 768 screen: 212 + 600/2 = 512 and 234 + 300/2 = 384.
		Ui<UIElement>("PermissionPanel", qs.objRequest.transform, 212, 234, 600, 300);
		Text("PermissionText", qs.objRequest.transform, 232, 450, "The game needs to store its data on this phone.");
		// The button's target is the QualitySetter's object, so OnClick is aimed there rather than
		// at the button.
		Button("AllowButton", qs.objRequest.transform, 412, 260, 200, 80, "OnClick").target = go;
	}

	// -------------------------------------------------------------------------- scene 2: rating and payment test

	private static void BuildRating() {
		Obj("LocaManager").AddComponent<LocaManager>();
		Obj("FacebookWrapper").AddComponent<FacebookWrapper>();
		Obj("RateMyApp").AddComponent<RateMyApp>().appIdFreeGoogle = "com.example.game";
		Obj("RateMyAppPluginTester").AddComponent<RateMyAppPluginTester>();
		// The payment test component is looked up by its assembly-qualified name at run time, so
		// this file does not reference that type at compile time.
		Obj("Pay").AddComponent(Type.GetType("Facebook.Unity.Example.Pay, Example"));
	}

	// -------------------------------------------------------------------------- scene 1: the game

	private static void BuildGame() {
		// services that others use in their Awake
		Obj("LocaManager").AddComponent<LocaManager>();
		// One font set with id std carrying the three named fonts; FontManager gets it as its only
		// set.
		FontSet fonts = new FontSet();
		fonts.id = "std";
		fonts.fontStd = new Font("std");
		fonts.fontBold = new Font("bold");
		fonts.fontCounter = new Font("counter");
		Obj("FontManager").AddComponent<FontManager>().fontsets = new FontSet[] { fonts };
		Obj("FocusManager").AddComponent<FocusManager>();
		Obj("FingerGestures").AddComponent<FingerGestures>();

		GameObject options = Obj("Options");
		OptionsMenu optionsMenu = options.AddComponent<OptionsMenu>();
		optionsMenu.ui = Obj("OptionsUI", options.transform).AddComponent<OptionsMenuUI>();
		// These two objects are built with a RectTransform, which is what Session.Screen lists by
		// position.
		optionsMenu.ui.objStartButton = new GameObject("PolicyButton", typeof(RectTransform));
		optionsMenu.ui.objStartButton.transform.SetParent(optionsMenu.ui.transform, false);
		// This sets position rather than localPosition, so 60,40 is in world units even under the
		// parent.
		optionsMenu.ui.objStartButton.transform.position = new Vector3(60, 40, 0);
		optionsMenu.ui.objVersion = new GameObject("Version", typeof(RectTransform));
		optionsMenu.ui.objVersion.transform.SetParent(optionsMenu.ui.transform, false);
		optionsMenu.ui.objVersion.AddComponent<UnityEngine.UI.Text>();

		CrossPromoWrapper crossPromo = Obj("CrossPromo").AddComponent<CrossPromoWrapper>();
		// Both configs are for the same platform, the full app first and the free one second.
		crossPromo.configs = new CrossPromoWrapper.PlatformConfig[] { Promo(true, "com.example.game.full"), Promo(false, "com.example.game") };
		Obj("IronSource").AddComponent<IronSourceWrapper>().keyGoogle = "ads-key";
		Obj("FacebookWrapper").AddComponent<FacebookWrapper>();
		Obj("OnlineTester").AddComponent<OnlineTester>();
		Obj("RateMyApp").AddComponent<RateMyApp>().appIdFreeGoogle = "com.example.game";
		Obj("HUDFPS").AddComponent<HUDFPS>();
		ImportPopup importPopup = Obj("ImportPopup").AddComponent<ImportPopup>();
		Store.IngameStore store = Obj("IngameStore").AddComponent<Store.IngameStore>();
		// fullVersionProductId names the third of these products; the first two are also the
		// animal products that AnimalFactory lists.
		store.productIds = new string[] { "animals_horse", "animals_pony", "full_version" };
		store.fullVersionProductId = "full_version";

		GameObject sound = Obj("SoundPlayer");
		SoundPlayer soundPlayer = sound.AddComponent<SoundPlayer>();
		soundPlayer.source = sound.AddComponent<AudioSource>();
		// SoundPlayer.Play indexes clips by (int)ESound, so this order has to follow the enum's
		// order.
		soundPlayer.clips = new AudioClip[] { new AudioClip("click"), new AudioClip("popup"), new AudioClip("quest"), new AudioClip("bought"), new AudioClip("stars"), new AudioClip("clicked") };
		GameObject atmo = Obj("AtmoSoundPlayer");
		atmo.AddComponent<AtmoSoundPlayer>();
		// The atmosphere sound loops on its own object, apart from the menu music on the UI.
		Sound(atmo, "atmosphere").loop = true;

		// camera
		GameObject cam = Obj("Main Camera", null, 0, 8, -12);
		// The main camera starts 8 up and 12 back, pitched 35 degrees toward the middle of the
		// world.
		cam.transform.eulerAngles = new Vector3(35, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraControl>();
		BoxCollider area = Obj("CameraArea", null, 0, 8, -8).AddComponent<BoxCollider>();
		// The box is centred at 0,8,-8 and spans x -10 to 10, y 3 to 13 and z -14 to -2, which
		// contains the camera's start at 0,8,-12.
		area.size = new Vector3(20, 10, 12);
		cam.AddComponent<CameraMove>().cameraArea = area;
		// ClickRayCast sits on the main camera, the camera that taps are cast from.
		cam.AddComponent<ClickRayCast>();
		GameObject menuCam = Obj("MenuCamera", null, 0, 3, -9);
		CameraTarget menuTarget = menuCam.AddComponent<CameraTarget>();
		// A zero offset makes the menu view the menu camera object's own position, tilted 10
		// degrees.
		menuTarget.offset = Vector3.zero;
		menuTarget.rotation = new Vector3(10, 0, 0);
		FixedCamera menuCamera = menuCam.AddComponent<FixedCamera>();

		// world
		GameObject worldTexts = Obj("world_dynamic");
		AnimalFactory factory = Obj("AnimalFactory").AddComponent<AnimalFactory>();
		// The product ids are matched by index; the last two are the store's two animal products.
		factory.productIds = new string[] { "", "", "", "animals_horse", "animals_pony" };
		factory.boxes = new AnimalBox[3];
		for (int i = 0; i < 3; i++) {
			// Boxes Box1 to Box3 sit at x -4, 0 and 4 on the row z 2, under world_dynamic.
			GameObject box = Target("Box" + (i + 1), -4 + 4 * i, 2, worldTexts.transform);
			factory.boxes[i] = box.AddComponent<AnimalBox>();
			// The swipe behaviour keeps its direction field's default value here.
			box.AddComponent<SwipeBehaviorZoomTo>();
		}
		GameObject shelf = Target("ShelfContainer", -6, 6);
		shelf.AddComponent<Shelf>();
		Highlight shelfLabel = shelf.AddComponent<Highlight>();
		// The shelf's label is a world text that Game also gets later as highlightShelfContainer.
		shelfLabel.uitext = Text("ShelfLabel", worldTexts.transform, 0, 0, "Shelf");
		Target("Recycler", 6, 6).AddComponent<Recycler>().showIntertitialOnLeave = true;
		GameObject prof = Obj("Professor", null, -7, 0, 1);
		Professor professor = prof.AddComponent<Professor>();
		professor.nameText = Text("ProfessorName", worldTexts.transform, 0, 0, "Professor");
		// The professor's name label is also his Highlight's text, so both work on one text field.
		prof.AddComponent<Highlight>().uitext = professor.nameText;
		for (int i = 0; i < 2; i++) {
			GameObject g = Obj("Gift" + (i + 1), null, -2 + 4 * i, 0, 4);
			Gift gift = g.AddComponent<Gift>();
			// Gift ids start at 1, giving gifts 1 and 2 at x -2 and 2, each worth 2 stars.
			gift.id = i + 1;
			gift.stars = 2;
			gift.modelNormal = Obj("Present", g.transform).transform;
			// Each gift has two child models, one for the present and one for the opened state.
			gift.modelCollected = Obj("Opened", g.transform).transform;
			Obj("Sparkle", g.transform).AddComponent<ParticleSystem>();
			Clickable(g, 1);
		}
		Obj("particle_star_xpGain").AddComponent<ParticleSystem>();

		DecorationManager decorations = Obj("DecorationManager").AddComponent<DecorationManager>();
		// A new save gets a default count of 2 of the three items.
		decorations.defaultCountForSavegame = 2;
		// Only decorations given a sound get a mute button and a collider, so the Bench has
		// neither and cannot be tapped.
		decorations.items = new PurchasableItem[] { Decoration("Fountain", -3, 3, "water"), Decoration("Bench", 0, 5, null), Decoration("MusicBox", 3, 4, "melody") };

		GameObject dayObj = Obj("DayCycle", null, 0, 0, 9);
		DayCycle dayCycle = dayObj.AddComponent<DayCycle>();
		// the collider right under the day cycle, so that a tap reaches DayCycle.OnUserClick
		dayCycle.endDayTrigger = Clickable(dayObj, 1);
		// The trigger is renamed so that it can be found as EndDayTrigger.
		dayCycle.endDayTrigger.name = "EndDayTrigger";
		GameObject tutorialObj = Obj("Tutorial");
		PetworldTutorial tutorial = tutorialObj.AddComponent<PetworldTutorial>();

		// ui
		GameObject ui = Obj("UI");
		MenuController menu = ui.AddComponent<MenuController>();
		// The menu music loops on the UI object, next to the MusicTheme component.
		Sound(ui, "menu music").loop = true;
		ui.AddComponent<MusicTheme>();
		menu.menuCamera = menuCamera;
		menu.uiMenu = Obj("MenuUI", ui.transform);
		Button("PlayButton", menu.uiMenu.transform, 412, 300, 200, 80, "OnUpdateMenu");
		UIButton shop = Button("ShopButton", menu.uiMenu.transform, 412, 200, 200, 80, "OnUpdateMenu");
		// Unlike Badge, this badge sits at 170,60 on the main menu's shop button and also gets a
		// GUITexture.
		StoreReadCounter storeBadge = Ui<UITexture>("StoreBadge", shop.transform, 170, 60, 30, 30).gameObject.AddComponent<StoreReadCounter>();
		storeBadge.gameObject.AddComponent<GUITexture>();
		storeBadge.bg = storeBadge.GetComponent<UIElement>();
		storeBadge.txt = Text("StoreBadgeCount", storeBadge.transform, 5, 0, "");

		menu.uiIngame = Obj("IngameUI", ui.transform);
		// The in-game UI starts inactive, so the main menu shows first.
		menu.uiIngame.SetActive(false);
		Transform ingame = menu.uiIngame.transform;
		// With the origin at bottom-left, y 680 puts the home button in the top-left corner.
		Button("HomeButton", ingame, 20, 680, 100, 70, "OnUpdateMenu");
		Button("BrushButton", ingame, 20, 20, 120, 80, "OnUpdateMenu");
		Button("StrokeButton", ingame, 150, 20, 120, 80, "OnUpdateMenu");
		UIButton portrait = Button("NpcPortrait", ingame, 880, 600, 120, 140, "OnUpdateMenu");
		portrait.gameObject.AddComponent<NpcManager>().wishText = Text("NpcWish", portrait.transform, 0, -30, "");
		UIButton video = Button("VideoButton", ingame, 880, 480, 120, 80, "OnUpdateMenu");
		// Activating IngameUI switches this button on with it; StayInactive's OnEnable turns it
		// off again until SetReallyActive(true) is called.
		video.gameObject.AddComponent<StayInactive>();
		// nothing else updates the achievements' states, so the badge does it before it counts
		Badge<AchievementReadCounter>("AchievementBadge", Button("AchievementButton", ingame, 880, 20, 120, 80, "OnUpdateMenu").transform).updateAchievementsWhenUpdatingCount = true;
		Badge<DecoReadCounter>("DecoBadge", Button("DecoShopButton", ingame, 750, 20, 120, 80, "OnUpdateMenu").transform);
		// This in-game shop button is the one Game gets as ingameStoreButton.
		IngameStoreButton storeButton = Button("ShopButton", ingame, 620, 20, 120, 80, "OnUpdateMenu").gameObject.AddComponent<IngameStoreButton>();
		UITextField stars = Text("StarsText", ingame, 462, 720, "");
		// The Stars component writes into the same text field it sits on.
		stars.gameObject.AddComponent<Stars>().starsText = stars;
		GameObject swipe = Obj("SwipeButtons", ingame);
		// Only the up button is wired, and it sends OnSwipe rather than OnUpdateMenu.
		swipe.AddComponent<SwipeButtons>().up = Button("SwipeUpButton", swipe.transform, 462, 640, 100, 60, "OnSwipe");
		menu.inventory = Ui<UIElement>("Inventory", ingame, 300, 20, 300, 80).gameObject;
		menu.inventory.AddComponent<UIAnimation>();
		Inventory inventory = menu.inventory.AddComponent<Inventory>();
		// Two 80-wide slots at x 0 and 100 inside the 300-wide inventory.
		inventory.items = new UIElement[] { Ui<UITexture>("ItemBrush", menu.inventory.transform, 0, 0, 80, 80), Ui<UITexture>("ItemFood", menu.inventory.transform, 100, 0, 80, 80) };
		// The item prefabs are made as assets through Host, not as objects in the scene.
		inventory.prefabs = new GameObject[] { Host.MakeAsset(() => new GameObject("BrushItem")), Host.MakeAsset(() => new GameObject("FoodItem")) };
		// Of the three quest entries only the second names an item, the brush prefab.
		tutorial.questItems = new GameObject[] { null, inventory.prefabs[0], null };
		menu.uiPopups = Obj("Popups", ui.transform);

		GameObject newsObj = Obj("NewsPopup");
		NewsPopup news = newsObj.AddComponent<NewsPopup>();
		news.newsText = "New in the shop: a music box for the shelter!";
		news.text = Text("NewsText", newsObj.transform, 262, 400, "");
		Button("NewsCloseButton", newsObj.transform, 462, 300, 100, 60, "OnClose");
		// The news popup is built at the root, outside Popups, and starts inactive.
		newsObj.SetActive(false);

		GameObject videos = Obj("RewardedVideos");
		// RewardedVideos gets the video button's object, the one kept hidden by StayInactive.
		videos.AddComponent<RewardedVideos>().button = video.gameObject;

		Achievements(Obj("PetworldAchievementSystem").AddComponent<PetworldAchievementSystem>().transform);

		GameObject gameObj = Obj("Game");
		// Game is built last, since every field set below points at an object made earlier in this
		// method.
		Game game = gameObj.AddComponent<Game>();
		gameObj.AddComponent<AudioSource>();
		gameObj.AddComponent<SaveGameHelper>();
		game.crossPromoWrapper = crossPromo;
		game.ingameStoreButton = storeButton;
		game.highlightShelfContainer = shelfLabel;
		game.professor = professor;
		game.newsPopup = news;
		game.importPopup = importPopup;
		game.ingameStore = store;
		game.storeUI = Obj("StoreUI");
		game.optionsObj = options;
		game.cleanupSound = new AudioClip("cleanup");
		// The save list is built as an asset with no parent, and Game keeps its SaveGameList
		// component.
		game.saveGameListPrefab = Host.MakeAsset(() => SaveGameList(null).gameObject).GetComponent<SaveGameList>();
	}

	private static CrossPromoWrapper.PlatformConfig Promo(bool _full, string _appId) {
		CrossPromoWrapper.PlatformConfig config = new CrossPromoWrapper.PlatformConfig();
		// The app id fills both id and appID, and every config is for the same platform.
		config.id = _appId;
		config.platform = CrossPromo.PlatformID.google;
		config.full = _full;
		config.appID = _appId;
		return config;
	}

	private static PurchasableItem Decoration(string _name, float _x, int _price, string _sound) {
		// All decorations stand on the row z 8, at their given x.
		GameObject go = Obj(_name, null, _x, 0, 8);
		PurchasableItem item = go.AddComponent<PurchasableItem>();
		item.price = _price;
		// A null sound leaves the item with just its price.
		if (_sound != null) {
			MuteButton3D mute = go.AddComponent<MuteButton3D>();
			mute.gfxSoundOn = Obj("SoundOn", go.transform);
			mute.gfxSoundOff = Obj("SoundOff", go.transform);
			mute.sound = Sound(go, _sound);
			Clickable(go, 1);
		}
		return item;
	}

	/// <summary>
	/// One achievement of every kind.
	/// </summary>
	private static void Achievements(Transform _system) {
		// The two numbers are the id and the reward; ids run from 1 to 13 in this list, one per
		// kind.
		Achievement<BuyDeco>(_system, 1, 2).decoAmount = 2;
		Achievement<CaredDays>(_system, 2, 3).days = 3;
		Achievement<ChildNpcMatching>(_system, 3, 3).numChildren = 2;
		Achievement<CleanupDays>(_system, 4, 3).days = 3;
		Achievement<FetchWater>(_system, 5, 1).numFetchedWater = 5;
		Achievement<HealedAnimals>(_system, 6, 2).numHealed = 3;
		Achievement<NpcMatchingStreak>(_system, 7, 3).numMatchedInARow = 3;
		Achievement<PlayedDays>(_system, 8, 2).days = 2;
		Achievement<PlayedOutside>(_system, 9, 1).numPlayedBallGame = 3;
		Achievement<ProfClickerAchievement>(_system, 10, 1).numClicks = 5;
		Achievement<PutWasteToBin>(_system, 11, 1).numBuckets = 5;
		// This achievement needs two fields, so it is kept in a variable.
		SentAnimalsToNpc sent = Achievement<SentAnimalsToNpc>(_system, 12, 2);
		sent.animalType = AnimalType.Dog;
		sent.count = 1;
		Achievement<StrokeMeter>(_system, 13, 2).strokeDistance = 10;
	}

	private static T Achievement<T>(Transform _system, int _id, int _reward) where T : Achievement {
		// The achievement's object is named after its type and placed under the system.
		T a = Obj(typeof(T).Name, _system).AddComponent<T>();
		a.id = _id;
		a.reward = _reward;
		return a;
	}

	// -------------------------------------------------------------------------- prefabs

	private static SaveGameList SaveGameList(Transform _parent) {
		SaveGameList list = Obj("SaveGameList", _parent).AddComponent<SaveGameList>();
		list.slots = new SaveGameSlot[3];
		for (int i = 0; i < 3; i++) {
			// Slots are 90 high at y 380, 270 and 160, so 20 units apart.
			UIButton b = Button("Slot" + (i + 1), list.transform, 100, 380 - 110 * i, 600, 90, "OnSlotClicked");
			list.slots[i] = b.gameObject.AddComponent<SaveGameSlot>();
			// The file names savegame1.sav to savegame3.sav are what SaveGameManager combines with
			// the data folder.
			list.slots[i].fileName = "savegame" + (i + 1) + ".sav";
			list.slots[i].locaId = "SAVEGAME_SLOT" + (i + 1);
			list.slots[i].field = Text("SlotName", b.transform, 20, 30, "");
		}
		return list;
	}

	/// <summary>
	/// A popup: a blocking panel that slides in, its text first, then its buttons.
	/// </summary>
	private static GameObject BuildPopup(PopupType _type) {
		// The 800 x 600 panel is centred like the permission panel: 112 + 400 = 512 and 84 + 300 =
		// 384.
		UIBlockingRect panel = Ui<UIBlockingRect>("Popup" + _type, null, 112, 84, 800, 600);
		panel.gameObject.AddComponent<UIAnimation>();
		Popup popup = panel.gameObject.AddComponent<Popup>();
		popup.type = _type;
		// Every popup pauses the game except the main menu and the load popup.
		popup.pauseOnOpen = _type != PopupType.MainMenu && _type != PopupType.LoadAndSave;
		// the menu's popups leave the in-game menu alone: the load popup closes after a loaded game's news has hidden it
		popup.hideIngameMenuWhenOpen = _type != PopupType.Notify && _type != PopupType.NotifyLowStars && _type != PopupType.MainMenu && _type != PopupType.LoadAndSave;
		Transform t = panel.transform;
		// Only the main menu gets a title; the other popups' text starts empty.
		Text("Text", t, 40, 540, _type == PopupType.MainMenu ? "Animal shelter" : "");
		switch (_type) {
		case PopupType.LoadAndSave:
			SaveGameList(t);
			break;
		case PopupType.Achievements:
			AchievementsPopup achievements = Ui<UIElement>("List", t, 20, 480, 760, 40).gameObject.AddComponent<AchievementsPopup>();
			// Rows are 40 apart and each element is 38 high, leaving a 2-unit gap.
			achievements.rowHeight = 40;
			achievements.elementPrefab = Host.MakeAsset(AchievementElement).GetComponent<AchievementElement>();
			break;
		case PopupType.Decoration:
			DecorationPopup decorations = Ui<UIElement>("List", t, 20, 460, 760, 60).gameObject.AddComponent<DecorationPopup>();
			// Rows are 70 apart and each element is 60 high, leaving a 10-unit gap.
			decorations.rowHeight = 70;
			decorations.prefab = Host.MakeAsset(DecorationElement).GetComponent<PurchasableListElement>();
			break;
		case PopupType.RewardedVideo:
			Button("YesButton", t, 200, 40, 150, 70, "OnShowVideo");
			Button("NoButton", t, 450, 40, 150, 70, "OnShowVideoNot");
			break;
		case PopupType.QuestDialog:
			Button("ContinueButton", t, 600, 40, 150, 70, "OnContinue");
			break;
		case PopupType.DayEnd:
			Button("EndDayButton", t, 325, 40, 150, 70, "OnEndDay");
			break;
		}
		// These three get no close button; QuestDialog and DayEnd are left with their
		// ContinueButton and EndDayButton.
		if (_type != PopupType.MainMenu && _type != PopupType.QuestDialog && _type != PopupType.DayEnd) {
			Button("CloseButton", t, 700, 520, 80, 60, "OnClosePopup");
		}
		return panel.gameObject;
	}

	private static GameObject AchievementElement() {
		UIElement row = Ui<UIElement>("AchievementElement", null, 0, 0, 760, 38);
		AchievementElement e = row.gameObject.AddComponent<AchievementElement>();
		Transform t = row.transform;
		e.bgDefault = Ui<UITexture>("BgDefault", t, 0, 0, 760, 38);
		// Of the three backgrounds only the fulfilled one is a button, sending OnClicked.
		e.bgFulfilled = Button("BgFulfilled", t, 0, 0, 760, 38, "OnClicked");
		e.bgCompleted = Ui<UITexture>("BgCompleted", t, 0, 0, 760, 38);
		e.nameText = Text("Name", t, 10, 4, "");
		e.descriptionText = Text("Description", t, 220, 4, "");
		e.starsText = Text("Reward", t, 640, 4, "");
		e.iconStar = Ui<UITexture>("IconStar", t, 680, 4, 30, 30);
		// The icons overlap in pairs at x 680 and 720, one of each pair being shown for a state.
		e.iconStarFulfilled = Ui<UITexture>("IconStarFulfilled", t, 680, 4, 30, 30);
		e.iconArrow = Ui<UITexture>("IconArrow", t, 720, 4, 30, 30);
		e.iconCheckbox = Ui<UITexture>("IconCheckbox", t, 720, 4, 30, 30);
		return row.gameObject;
	}

	private static GameObject DecorationElement() {
		// The row itself is the button, on the same object as the PurchasableListElement that
		// handles OnClicked.
		UIButton row = Button("DecorationElement", null, 0, 0, 760, 60, "OnClicked");
		PurchasableListElement e = row.gameObject.AddComponent<PurchasableListElement>();
		Transform t = row.transform;
		e.nameText = Text("Name", t, 10, 15, "");
		e.priceText = Text("Price", t, 400, 15, "");
		// These fixed texts are shown or hidden by the element's Populate.
		e.ownedText = Text("Owned", t, 550, 15, "owned");
		e.newText = Text("New", t, 680, 15, "new!");
		return row.gameObject;
	}
}
