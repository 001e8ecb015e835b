// The host's scene: what the Unity scene held, built from the game's own classes, with blank
// placeholder sprites. Prefabs lie under an inactive holder, as assets outside the scene; only
// the main menu is active when the scene starts.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene {

	static Transform s_prefabs;

	/// <summary>
	/// Program.Start calls Build before Engine.Load and the first frame. The holder comes first
	/// because every prefab helper below parents to s_prefabs. Only the holder is made inactive;
	/// each prefab stays active in its own right.
	/// </summary>
	public static UIManager Build() {
		s_prefabs = Make("Prefabs", null).transform;
		s_prefabs.gameObject.SetActive(false);

		GameObject camera = Make("Main Camera", null);
		// Unity's Camera.main looks up the camera by this tag.
		camera.tag = "MainCamera";
		// 540 / 960 matches the host's 540 x 960 pixel screen, whose middle (270, 480) is where
		// Program points every press.
		camera.AddComponent<Camera>().aspect = 540f / 960f;
		// Program.Click presses controls through EventSystem.current, so this object must exist
		// before any click.
		Make("EventSystem", null).AddComponent<EventSystem>();

		Make("LocalDataManager", null).AddComponent<LocalDataManager>();

		GameManager gameManager = Make("GameManager", null).AddComponent<GameManager>();
		gameManager.fonts = new Font[0];
		gameManager.player = PlayerPrefab();
		// One scenery per id 0 to 4 (SceneryCount is 5), so an id is also its index in
		// sceneryList.
		gameManager.sceneryList = new GameObject[AppConfig.SceneryCount];
		for (int i = 0; i < AppConfig.SceneryCount; i++) {
			gameManager.sceneryList[i] = SceneryPrefab(i);
		}
		gameManager.goldSpawn = Make("GoldSpawn", null, 0, -2.95f).AddComponent<GoldSpawn>();
		gameManager.goldSpawn.gold = GoldPrefab();
		gameManager.enemySpawn = Make("EnemySpawn", null).AddComponent<EnemySpawn>();
		// ObstaclePrefab puts the obstacle at (0, -arm) from its hub. The spike's hub sits at y
		// -0.85 and the spike starts 1.9 below it, at y -2.75. The bomb's arm is negative, so with
		// its hub at y 0.05 the bomb starts 2.8 above, at y 2.85.
		gameManager.enemySpawn.enemys = new Transform[] { ObstaclePrefab("SpikeWheel", "Spike", -0.85f, 1.9f, 2.4f), ObstaclePrefab("BombWheel", "Bomb", 0.05f, -2.8f, -1.4f) };

		MusicManager music = Make("MusicManager", null).AddComponent<MusicManager>();
		// Every AudioSource is made as a child of the MusicManager's own object.
		music.musicAudioSource = Sound("Music", music);
		music.soundJump = Sound("SoundJump", music);
		music.soundQuickFall = Sound("SoundQuickFall", music);
		music.soundEat = Sound("SoundEat", music);
		music.soundFire = Sound("SoundFire", music);
		music.soundHit = Sound("SoundHit", music);
		music.soundBombHit = Sound("SoundBombHit", music);
		music.soundFail = Sound("SoundFail", music);
		music.soundNewRecord = Sound("SoundNewRecord", music);
		music.soundAwardHappy = Sound("SoundAwardHappy", music);
		music.soundBtnTap = Sound("SoundBtnTap", music);

		Make("AdManager", null).AddComponent<AdManager>();
		UIManager ui = Make("UIManager", null).AddComponent<UIManager>();
		// Screens hang under this object, but Program reads them through the UIManager fields set
		// below.
		Transform canvas = Make("Canvas", null).transform;
		// MainMenu is the one screen that is switched back on; Screen leaves every other one
		// inactive.
		ui.mainMenuUI = MainMenu(canvas);
		ui.inGameUI = InGame(canvas);
		ui.pauseGameUI = Screen("PauseGameUI", canvas, "BtnHome", "BtnResume", "BtnShare").AddComponent<PauseGameUI>();
		ui.gameOverUI = GameOver(canvas);
		ui.newRecordUI = NewRecord(canvas);
		ui.freeGiftUI = FreeGift(canvas);
		ui.awardUI = Award(canvas);
		ui.characterListSelectUI = CharacterPicker(canvas);
		ui.sceneryListSelectUI = SceneryPicker(canvas);
		// This is a bare image under the canvas, hidden here, that Program.Screen lists alongside
		// the screens.
		ui.gameOverTips = Image("GameOverTips", canvas);
		ui.gameOverTips.SetActive(false);

		// Ids run from 1 to 32. Id 0 is the picker's random slot and gets no prefab. Each prefab
		// is kept only through the name it is registered under: id 7, for example, becomes
		// "Characters/Character_007".
		for (int id = 1; id < AppConfig.CharacterCount; id++) {
			CharacterPrefab(id);
		}
		return ui;
	}

	static GameObject Make(string name, Transform parent, float x = 0, float y = 0) {
		var gameObject = new GameObject(name);
		// With a null parent the object sits at the root.
		gameObject.transform.SetParent(parent);
		// The position is set after parenting, so x and y are relative to the new parent.
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		return gameObject;
	}

	/// <summary>
	/// Sprites are named name plus index: Blanks("Gold", 3, 0.6f) gives Gold0, Gold1 and Gold2. A
	/// count of 0 gives an empty array.
	/// </summary>
	static Sprite[] Blanks(string name, int count, float size = 1f) {
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++) {
			sprites[i] = new Sprite(name + i, size, size);
		}
		return sprites;
	}

	static SpriteRenderer Renderer(string name, Transform parent, float x = 0, float y = 0) {
		SpriteRenderer renderer = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
		// The renderer's sprite is therefore named name + "0", for example Platform0. It is a
		// separate object from any later Blanks call with the same name.
		renderer.sprite = Blanks(name, 1)[0];
		return renderer;
	}

	static AudioSource Sound(string name, Component owner) {
		return Make(name, owner.transform).AddComponent<AudioSource>();
	}

	// A prefab that removes itself, for particles and lights.
	static Transform Effect(string name, float lifeTime) {
		// The effect is parented to the inactive holder, and lifeTime is handed to AutoDetroy
		// unchanged.
		GameObject effect = Renderer(name, s_prefabs).gameObject;
		effect.AddComponent<AutoDetroy>().lifeTime = lifeTime;
		return effect.transform;
	}

	/// <summary>
	/// Every frame shares the one sprite and a lifeTime of 0.08. The four-frame eat action, for
	/// example, totals 0.32.
	/// </summary>
	static Sprites.SpriteAction[] Frames(Sprite sprite, int count) {
		var frames = new Sprites.SpriteAction[count];
		for (int i = 0; i < count; i++) {
			frames[i] = new Sprites.SpriteAction { sprite = sprite, lifeTime = 0.08f };
		}
		return frames;
	}

	static void CharacterPrefab(int id) {
		// D3 pads the id to three digits: 7 gives Character_007 and 32 gives Character_032.
		GameObject character = Make("Character_" + id.ToString("D3"), s_prefabs);
		Sprites sprites = character.AddComponent<Sprites>();
		// One sprite of size 0.7 is shared by all eight actions; 0.7 is also the player's collider
		// size.
		Sprite sprite = Blanks(character.name, 1, 0.7f)[0];
		sprites.idle = Frames(sprite, 2);
		sprites.standUp = Frames(sprite, 2);
		sprites.up = Frames(sprite, 1);
		sprites.eat = Frames(sprite, 4);
		sprites.fall = Frames(sprite, 1);
		sprites.hit = Frames(sprite, 2);
		sprites.hitFall = Frames(sprite, 1);
		sprites.bombFall = Frames(sprite, 2);
		Resources.Register("Characters/" + character.name, character);
	}

	static Transform PlayerPrefab() {
		GameObject player = Make("Player", s_prefabs);
		player.tag = "Player";
		// The player's renderer gets no sprite here; PlayerAnimator receives the renderer itself.
		SpriteRenderer spriteRenderer = player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
		player.AddComponent<PlayerAnimator>().spriteRenderer = spriteRenderer;
		PlayerControl control = player.AddComponent<PlayerControl>();
		// There are 32 entries, one fewer than CharacterCount. Names use i + 1, so index 0 holds
		// GroundedParticles1.
		control.groundedParticles = new Transform[AppConfig.CharacterCount - 1];
		for (int i = 0; i < control.groundedParticles.Length; i++) {
			control.groundedParticles[i] = Effect("GroundedParticles" + (i + 1), 0.5f);
		}
		control.deathParticles = Effect("DeathParticles", 1f);
		control.perfectParticles = Effect("PerfectParticles", 1f);
		return player.transform;
	}

	// A background, and a platform pinned to the bottom edge under the player's start at
	// (0, -3.87): a solid top that the player stands on and a trigger for the landing.
	static GameObject SceneryPrefab(int sceneryId) {
		// The platform's two colliders give these numbers. The solid box is 0.4 tall, centred at y
		// -4.42, so its top is at -4.22. The player's 0.7 box, centred at -3.87, spans -4.22 to
		// -3.52, so its bottom rests exactly on that top. The 0.5 tall trigger reaches -4.17, 0.05
		// higher, and so overlaps a standing player.
		GameObject scenery = Make("Scenery_" + sceneryId, s_prefabs);
		SpriteRenderer background = Renderer("Background", scenery.transform);
		// The "_" keeps ids apart in the names: scenery 1 gets Background1_0 and Background1_1.
		background.gameObject.AddComponent<RandomSprite>().sprites = Blanks("Background" + sceneryId + "_", 2);
		SpriteRenderer platform = Renderer("Platform", scenery.transform, 0, -4.42f);
		platform.gameObject.tag = "Platform";
		platform.gameObject.AddComponent<Platform>().animSprites = Blanks("Platform", 4);
		platform.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.4f);
		// The same object already holds the solid collider above. This second BoxCollider2D is
		// only a trigger.
		BoxCollider2D landing = platform.gameObject.AddComponent<BoxCollider2D>();
		landing.size = new Vector2(3f, 0.5f);
		landing.isTrigger = true;
		platform.gameObject.AddComponent<AlignmentLayout>().position = new Vector2(0, 0.58f);
		return scenery;
	}

	static Transform GoldPrefab() {
		GameObject gold = Renderer("Gold", s_prefabs).gameObject;
		Gold coin = gold.AddComponent<Gold>();
		coin.sprites = Blanks("Gold", 3, 0.6f);
		coin.addCoinSprite = Blanks("AddCoin", 1)[0];
		coin.lightAnim = Effect("GoldLight", 1f);
		// A radius of 0.3 is half of the 0.6 size given to the coin's sprites.
		CircleCollider2D trigger = gold.AddComponent<CircleCollider2D>();
		trigger.radius = 0.3f;
		trigger.isTrigger = true;
		return gold.transform;
	}

	// A wheel that turns an obstacle through the top of the player's bounce.
	static Transform ObstaclePrefab(string name, string tag, float y, float arm, float rotationSpeed) {
		// The returned transform is the hub.
		GameObject wheel = Make(name, s_prefabs, 0, y);
		wheel.AddComponent<RotationObstacle>().rotationSpeed = rotationSpeed;
		SpriteRenderer obstacle = Renderer(tag, wheel.transform, 0, -arm);
		// The tag goes on the obstacle child, not on the hub, because the child carries the
		// trigger.
		obstacle.gameObject.tag = tag;
		BoxCollider2D trigger = obstacle.gameObject.AddComponent<BoxCollider2D>();
		trigger.size = new Vector2(0.4f, 0.4f);
		trigger.isTrigger = true;
		return wheel.transform;
	}

	/// <summary>
	/// A null key adds no LocalizatronText. An empty key does add one, but LocalizatronText.Start
	/// refreshes only a non-empty key, so such a label stays unset until its screen calls
	/// SetLocalizatronKey.
	/// </summary>
	static Text Label(string name, Transform parent, string localizatronKey = null) {
		GameObject label = Make(name, parent);
		Text text = label.AddComponent<Text>();
		if (localizatronKey != null) {
			label.AddComponent<LocalizatronText>().localizatronKey = localizatronKey;
		}
		return text;
	}

	static GameObject Image(string name, Transform parent) {
		GameObject image = Make(name, parent);
		image.AddComponent<Image>();
		return image;
	}

	static GameObject Button(string name, Transform parent) {
		// A button is an image plus a Button. Program.Describe checks Button first, so it reports
		// the object as a button.
		GameObject button = Image(name, parent);
		button.AddComponent<Button>();
		return button;
	}

	// A screen, inactive until its script shows it, with its buttons.
	static GameObject Screen(string name, Transform canvas, params string[] buttons) {
		GameObject screen = Make(name, canvas);
		screen.SetActive(false);
		// Each name becomes an active child. Several screens reuse names such as BtnHome, and
		// Program.Click finds by name with GameObject.Find, which returns only active objects. A
		// click therefore reaches the copy on the screen that is showing.
		foreach (string button in buttons) {
			Button(button, screen.transform);
		}
		return screen;
	}

	// A part of a screen that lies in the game's world, inactive until the screen shows it.
	static GameObject Content(string name) {
		// It sits at the root, outside the canvas, so Program.Screen never lists it.
		GameObject content = Make(name, null);
		content.SetActive(false);
		return content;
	}

	static ShowPlayer ShowPlayer(Transform parent) {
		// The shown player starts at y -1 under the parent, and its target sits at y 0.5, 1.5
		// above.
		ShowPlayer showPlayer = Renderer("ShowPlayer", parent, 0, -1f).gameObject.AddComponent<ShowPlayer>();
		showPlayer.moveToTarget = Make("ShowTarget", parent, 0, 0.5f).transform;
		return showPlayer;
	}

	static MainMenuUI MainMenu(Transform canvas) {
		GameObject screen = Screen("MainMenuUI", canvas, "BtnStartGame", "BtnChangeRole", "BtnChangeBg", "BtnRank");
		screen.SetActive(true);
		Make("ToggleCloseMusic", screen.transform).AddComponent<Toggle>();
		GameObject goldBar = Make("GoldBar", screen.transform);
		goldBar.AddComponent<GoldBar>().textGold = Label("TextGold", goldBar.transform);
		// This label is localized through the key kPlayTime.
		Label("PlayGameTime", screen.transform, "kPlayTime").gameObject.AddComponent<PlayGameTime>();
		return screen.AddComponent<MainMenuUI>();
	}

	static InGameUI InGame(Transform canvas) {
		GameObject screen = Screen("InGameUI", canvas, "BtnPause");
		InGameUI inGameUI = screen.AddComponent<InGameUI>();
		inGameUI.textScore = Label("TextScore", screen.transform);
		inGameUI.bgGuideTips = Image("BgGuideTips", screen.transform);
		inGameUI.textGuideTips = Label("TextGuideTips", screen.transform, "");
		return inGameUI;
	}

	static GameOverUI GameOver(Transform canvas) {
		// No buttons are passed here. Each is made singly below so that GameOverAnim can hold it.
		GameObject screen = Screen("GameOverUI", canvas);
		GameOverUI gameOverUI = screen.AddComponent<GameOverUI>();
		GameOverAnim anim = screen.AddComponent<GameOverAnim>();
		anim.textScoreTitle = Image("ScoreTitle", screen.transform);
		gameOverUI.textScore = Label("TextScore", screen.transform);
		// One Text object is shared: GameOverUI writes the score and GameOverAnim animates its
		// GameObject.
		anim.textScore = gameOverUI.textScore.gameObject;
		gameOverUI.textBestScore = Label("TextBestScore", screen.transform, "kBestScore");
		anim.textBestScore = gameOverUI.textBestScore.gameObject;
		anim.btnAdForGold = Button("BtnAdForGold", screen.transform);
		anim.btnFreeGift = Button("BtnFreeGift", screen.transform);
		anim.btnNextFreeGift = Button("BtnNextFreeGift", screen.transform);
		// The tip is a child of BtnNextFreeGift, so it shows and hides with that button.
		// Program.Describe lists it under the button.
		gameOverUI.textNextFreeGiftTips = Label("TextNextFreeGiftTips", anim.btnNextFreeGift.transform, "kNextFreeGift");
		anim.btnAward = Button("BtnAward", screen.transform);
		anim.btnHome = Button("BtnHome", screen.transform);
		anim.btnReplay = Button("BtnReplay", screen.transform);
		anim.btnShare = Button("BtnShare", screen.transform);
		gameOverUI.iconCN = Image("IconCN", screen.transform);
		gameOverUI.iconEN = Image("IconEN", screen.transform);
		return gameOverUI;
	}

	static NewRecordUI NewRecord(Transform canvas) {
		GameObject screen = Screen("NewRecordUI", canvas, "BtnHome", "BtnReplay", "BtnShare");
		NewRecordUI newRecordUI = screen.AddComponent<NewRecordUI>();
		newRecordUI.textScore = Label("TextScore", screen.transform);
		newRecordUI.iconCN = Image("IconCN", screen.transform);
		newRecordUI.iconEN = Image("IconEN", screen.transform);
		GameObject content = Content("NewRecordContent");
		newRecordUI.newRecordContent = content.AddComponent<NewRecordContent>();
		newRecordUI.newRecordContent.showPlayer = ShowPlayer(content.transform);
		// The particles are a prefab under the holder, lasting 4; the shown player lives inside
		// the world content.
		newRecordUI.newRecordContent.particle = Effect("RecordParticles", 4f);
		return newRecordUI;
	}

	static FreeGiftUI FreeGift(Transform canvas) {
		GameObject screen = Screen("FreeGiftUI", canvas);
		FreeGiftUI freeGiftUI = screen.AddComponent<FreeGiftUI>();
		freeGiftUI.textTips = Label("TextTips", screen.transform, "kFreeGiftTips");
		freeGiftUI.textAddGoldNum = Label("TextAddGoldNum", screen.transform);
		freeGiftUI.addGoldIconGO = Image("AddGoldIcon", screen.transform);
		freeGiftUI.btnBack = Button("BtnBack", screen.transform);
		GameObject content = Content("FreeGiftContent");
		FreeGiftContent gift = freeGiftUI.freeGiftContent = content.AddComponent<FreeGiftContent>();
		gift.boxSpriteRenderer = Renderer("Box", content.transform);
		gift.lightSpriteRenderer = Renderer("Light", content.transform);
		gift.openBoxSprite = Blanks("OpenBox", 1)[0];
		// This gold lives under the gift content rather than the prefab holder. It is hidden by
		// its own activeSelf, with a Rigidbody2D and a two-unit AutoDetroy lifeTime.
		GameObject gold = Renderer("Gold", content.transform).gameObject;
		gold.AddComponent<Rigidbody2D>();
		gold.AddComponent<AutoDetroy>().lifeTime = 2f;
		gold.SetActive(false);
		gift.gold = gold.transform;
		return freeGiftUI;
	}

	static AwardUI Award(Transform canvas) {
		GameObject screen = Screen("AwardUI", canvas, "BtnPlay", "BtnShare", "BtnBuyAward", "BtnBack");
		AwardUI awardUI = screen.AddComponent<AwardUI>();
		awardUI.textTips = Label("TextTips", screen.transform, "");
		GameObject content = Content("AwardContent");
		AwardContent award = awardUI.awardContent = content.AddComponent<AwardContent>();
		award.lightSpriteRenderer = Renderer("Light", content.transform);
		award.showPlayer = ShowPlayer(content.transform);
		award.particle = Effect("AwardParticles", 4f);
		award.hat = Renderer("Hat", content.transform).gameObject;
		return awardUI;
	}

	// The content that the pickers drag: an AlignmentScroll over a CharacterList.
	static GameObject ScrollContent(string name, string listName, Sprite[] sprites, bool isCharacterType) {
		GameObject content = Content(name);
		// The list is a child of the content, and AlignmentScroll on the content is handed the
		// list's transform.
		CharacterList list = Make(listName, content.transform).AddComponent<CharacterList>();
		list.sprites = sprites;
		list.isCharacterType = isCharacterType;
		content.AddComponent<AlignmentScroll>().contentTransform = list.transform;
		return content;
	}

	static CharacterListSelectUI CharacterPicker(Transform canvas) {
		GameObject screen = Screen("CharacterListSelectUI", canvas, "BtnPlay", "BtnShare", "BtnBuy", "BtnBack", "BtnRestoreIAP", "BtnRestoreIAPCN");
		CharacterListSelectUI picker = screen.AddComponent<CharacterListSelectUI>();
		picker.textCharacterCountTips = Label("TextCharacterCountTips", screen.transform);
		picker.textCharacterName = Label("TextCharacterName", screen.transform, "");
		picker.noTouchView = Image("NoTouchView", screen.transform);
		// There are 33 sprites, Character0 to Character32, one per id including the random slot 0.
		GameObject content = ScrollContent("CharacterListSelectContent", "CharacterList", Blanks("Character", AppConfig.CharacterCount), true);
		picker.characterListSelectContent = content.AddComponent<CharacterListSelectContent>();
		return picker;
	}

	static SceneryListSelectUI SceneryPicker(Transform canvas) {
		GameObject screen = Screen("SceneryListSelectUI", canvas, "BtnPlay", "BtnShare", "BtnBack");
		SceneryListSelectUI picker = screen.AddComponent<SceneryListSelectUI>();
		picker.textSceneryCountTips = Label("TextSceneryCountTips", screen.transform);
		picker.textSceneryName = Label("TextSceneryName", screen.transform, "");
		// TextLock is a label inside the BtnLock button.
		Label("TextLock", Button("BtnLock", screen.transform).transform);
		// SceneryUnlockIds(1) gives [2, 3, 4], so there are three lock slots, LockCharacter0 to
		// LockCharacter2. Every scenery above 0 needs three characters, so scenery 1's count fits
		// them all.
		int lockCount = AppConfig.SceneryUnlockIds(1).Count;
		picker.lockCharacterList = new GameObject[lockCount];
		for (int i = 0; i < lockCount; i++) {
			picker.lockCharacterList[i] = Image("LockCharacter" + i, screen.transform);
		}
		Sprites icons = Make("CharacterIcons", screen.transform).AddComponent<Sprites>();
		// There is one idle entry per id, 0 to 32, indexed by id. Its lifeTime stays 0, and the
		// holder itself has no renderer.
		icons.idle = new Sprites.SpriteAction[AppConfig.CharacterCount];
		Sprite[] iconSprites = Blanks("CharacterIcon", AppConfig.CharacterCount, 1.2f);
		for (int id = 0; id < AppConfig.CharacterCount; id++) {
			icons.idle[id] = new Sprites.SpriteAction { sprite = iconSprites[id] };
		}
		// Five sprites are made, Scenery0 to Scenery4, and isCharacterType is false for this list.
		GameObject content = ScrollContent("SceneryListSelectContent", "SceneryList", Blanks("Scenery", AppConfig.SceneryCount), false);
		picker.sceneryListSelectContent = content.AddComponent<SceneryListSelectContent>();
		return picker;
	}
}
