// The example host's scenes: what the Unity scenes would hold, as placeholder objects with just the
// components, fields, tags, layers and collider sizes that the scripts read. No art: sprites, sounds
// and clips are blank, the clips carry only the events that the scripts' animations send.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// These are the layer numbers given to the ground and the platform. The player's grounded mask
	/// is built from them and Register's loop skips the ground one, so each has to stay within
	/// 0..31.
	/// </summary>
	public const int GroundLayer = 8, PlatformLayer = 9;

	/// <summary>The scene list: 0 the menu, 1 loadingScene, 2..31 scene1..scene30; and the layer matrix.</summary>
	public static void Register() {
		// Build indexes follow the order of AddScene calls, so the menu is 0, loadingScene is 1
		// and sceneN is N + 1. Engine.Reset empties both the scene list and the ignored layer
		// pairs, so Register has to run again after every Reset and before the first LoadScene.
		Engine.AddScene("menu", Menu);
		Engine.AddScene("loadingScene", () => Make("Loading").AddComponent<LoadingScript>());
		// Every level scene uses the same Level builder, so the level scenes differ only in name.
		for (int i = 1; i <= CameraScript.LEVELS_COUNT; i++)
			Engine.AddScene("scene" + i, Level);
		// A dead enemy (ignoreOthers) touches only the ground; a climbing player passes through platforms.
		for (int layer = 0; layer < 32; layer++)
			if (layer != GroundLayer)
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ignoreOthers"), layer);
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ignoreCollision"), PlatformLayer);
	}

	/// <summary>
	/// Builds a root or child object through the GameObject constructor, which also puts it in the
	/// loaded scene. Positions are world positions here, so a child is given its own absolute x and
	/// y, not an offset from its parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Asking the constructor for a RectTransform makes the object's transform one, which is why
	/// the GetComponent&lt;RectTransform&gt;() calls in Menu succeed.
	/// </summary>
	static GameObject Ui(string name, Transform parent, string tag = "Untagged") {
		GameObject g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = parent;
		g.tag = tag;
		return g;
	}

	static GameObject Panel(string name, Transform parent, string tag = "Untagged") {
		GameObject g = Ui(name, parent, tag);
		g.AddComponent<Animator>();
		return g;
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Press(string name, Transform parent, string tag = "Untagged") {
		GameObject g = Ui(name, parent, tag);
		g.AddComponent<Image>();
		return g.AddComponent<Button>();
	}

	/// <summary>
	/// The box is centred on the object and sized in world units. Engine pushes bodies out of solid
	/// boxes (trigger false) only, and a contact where either box is a trigger gives OnTrigger
	/// messages instead of OnCollision ones.
	/// </summary>
	static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false) {
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// A kinematic body moves only by its velocity. A non-kinematic one also gains gravity every
	/// step and is pushed out of solid boxes that have no body of their own.
	/// </summary>
	static Rigidbody2D Body(GameObject g, bool kinematic = false) {
		Rigidbody2D body = g.AddComponent<Rigidbody2D>();
		body.isKinematic = kinematic;
		return body;
	}

	/// <summary>
	/// Makes an asset whose only content is its name. It is not a GameObject, so it never joins the
	/// scene list and scene loads never destroy it.
	/// </summary>
	static T Named<T>(string name) where T : Object, new() {
		T t = new T();
		t.name = name;
		return t;
	}

	/// <summary>
	/// Builds the shop panel used by both scenes. The tag is the only difference: the level passes
	/// "PanelShop" and the menu passes none.
	/// </summary>
	static ShopScript Shop(Transform canvas, string tag) {
		GameObject panel = Panel("ShopPanel", canvas, tag);
		ShopScript shop = panel.AddComponent<ShopScript>();
		shop.textShopCoins = Label("CoinsText", panel.transform);
		shop.buttonLife = Press("ButtonLife", panel.transform);
		shop.buttonRacket = Press("ButtonRacket", panel.transform);
		shop.buttonBomb = Press("ButtonBomb", panel.transform);
		shop.textAmount1 = Label("Amount1", panel.transform);
		shop.textAmount2 = Label("Amount2", panel.transform);
		shop.textAmount3 = Label("Amount3", panel.transform);
		return shop;
	}

	static void Menu() {
		Make("Persistent").AddComponent<PersistentScript>();
		GameObject menuObject = Make("Menu");
		menuObject.AddComponent<AudioSource>();
		MenuScript menu = menuObject.AddComponent<MenuScript>();
		Transform canvas = Ui("Canvas", null).transform;
		menu.shopPanel = Shop(canvas, "Untagged").GetComponent<RectTransform>();
		GameObject levels = Panel("LevelsPanel", canvas);
		LevelsPanelScript levelsScript = levels.AddComponent<LevelsPanelScript>();
		levelsScript.panelsContainer = Panel("Container", levels.transform).GetComponent<RectTransform>();
		menu.levelsPanel = levels.GetComponent<RectTransform>();
		// levelButtons[i - 1] is the button for level i. These buttons are parented to the menu
		// object, not to the canvas.
		menu.levelButtons = Enumerable.Range(1, CameraScript.LEVELS_COUNT).Select(i => Press("Level" + i, menuObject.transform)).ToArray();
		menu.levelUnlocked = Named<Sprite>("levelUnlocked");
		menu.levelLocked = Named<Sprite>("levelLocked");
		GameObject exit = Panel("ExitPanel", canvas), rate = Panel("RatePanel", canvas);
		exit.AddComponent<ExitPanelScript>();
		rate.AddComponent<ExitPanelScript>();
		menu.exitPanel = exit.GetComponent<RectTransform>();
		menu.pleaseRatePanel = rate.GetComponent<RectTransform>();
		menu.cookiesPanel = Panel("CookiesPanel", canvas).GetComponent<RectTransform>();
		menu.aboutPanel = Panel("AboutPanel", canvas).GetComponent<RectTransform>();
		// SoundButtonControl goes on the button's own object and is linked back to MenuScript. The
		// vibrations control gets no such link.
		SoundButtonControl sound = Press("SoundButton", canvas).gameObject.AddComponent<SoundButtonControl>();
		sound.menuScript = menu;
		sound.soundEnabled = Named<Sprite>("soundEnabled");
		sound.soundDisabled = Named<Sprite>("soundDisabled");
		VibrationsButtonControl vibrations = Press("VibrationsButton", canvas).gameObject.AddComponent<VibrationsButtonControl>();
		vibrations.vibrationsEnabled = Named<Sprite>("vibrationsEnabled");
		vibrations.vibrationsDisabled = Named<Sprite>("vibrationsDisabled");
	}

	static void Level() {
		// Made before the camera, so that its Update measures the offset before the camera moves.
		GameObject looper = Make("CloudLooper", null, -12, 32);
		GameObject camObject = Make("Main Camera", null, 0, 2, "MainCamera");
		Camera cam = camObject.AddComponent<Camera>();
		camObject.AddComponent<AudioSource>();
		camObject.AddComponent<AudioSource>();
		CameraScript camScript = camObject.AddComponent<CameraScript>();
		camScript.attackSnd = Named<AudioClip>("attackSnd");
		camScript.coinSnd = Named<AudioClip>("coinSnd");
		camScript.burstSnd = Named<AudioClip>("burstSnd");
		camScript.powerupSnd = Named<AudioClip>("powerupSnd");
		camScript.finishSnd = Named<AudioClip>("finishSnd");
		camScript.skrzyniaDestroySnd = Named<AudioClip>("skrzyniaDestroySnd");

		// The 90 by 2 box centred at (20, -1) spans x -25..65 and y -2..0. The player and the
		// enemies, placed at 0.6 with 1.2 tall boxes, and the crates, placed at 0.5 with 1 tall
		// boxes, all start with their bottoms on its top at y 0.
		GameObject ground = Make("Ground", null, 20, -1, "Ground");
		ground.layer = GroundLayer;
		Box(ground, 90, 2);
		GameObject platform = Make("Platform", null, -5, 4.75f, "Ground");
		platform.layer = PlatformLayer;
		Box(platform, 4, 0.5f);
		// These are 1 by 8 walls at x -17.5 and 60, spanning y -1..7 and lying inside the ground's
		// x range. They have no body, so they are solid boxes that moving bodies get pushed out
		// of.
		camScript.leftBorder = Make("LeftBorder", null, -17.5f, 3, "LeftBorder").transform;
		camScript.rightBorder = Make("RightBorder", null, 60, 3, "RightBorder").transform;
		Box(camScript.leftBorder.gameObject, 1, 8);
		Box(camScript.rightBorder.gameObject, 1, 8);
		// The trigger is 5 tall at y 2.5, so it spans y 0..5, from the ground top to the platform
		// top. Its x range -4.5..-3.5 lies under the platform's -7..-3.
		Box(Make("Ladder", null, -4, 2.5f), 1, 5, true).gameObject.AddComponent<LadderScript>();

		// The HUD: the canvas with every path the scripts look up, and the health bar.
		Transform canvas = Ui("Canvas", null).transform;
		Ui("PanelShadow", canvas).AddComponent<Image>();
		GameObject racketImg = Ui("RacketImg", canvas);
		racketImg.AddComponent<Image>();
		Text racketsText = Label("RacketsText", canvas);
		Label("CoinsText", canvas, "0").tag = "CoinsText";
		Ui("CoinImg", canvas).AddComponent<Image>();
		Image keyImg = Ui("KeyImg", canvas).AddComponent<Image>(), lifeImg = Ui("LifeImg", canvas).AddComponent<Image>();
		Text extraLivesText = Label("ExtraLivesText", canvas);
		Image bombImg = Ui("BombImg", canvas).AddComponent<Image>();
		Text bombsText = Label("BombsText", canvas);
		Transform buttons = Ui("PanelButtons", canvas).transform;
		buttons.gameObject.AddComponent<ButtonClicksListener>();
		foreach (string name in new[] { "ButtonPause", "ButtonRight", "ButtonLeft", "ButtonJump", "ButtonClimb",
			"ButtonAttack1", "ButtonAttack2", "ButtonAttack3", "ButtonAttack4" })
			Press(name, buttons);
		Press("ButtonRacket", buttons, "ButtonRacket");
		Press("ButtonBomb", buttons, "ButtonBomb");
		// ButtonNext is a child of the complete panel, so GameObject.Find reaches it as
		// Canvas/LevelCompletePanel/ButtonNext.
		GameObject complete = Panel("LevelCompletePanel", canvas, "PanelComplete");
		Press("ButtonNext", complete.transform);
		complete.AddComponent<PanelScript>();
		Panel("PausePanel", canvas, "PanelPause").AddComponent<PanelScript>();
		Panel("GameoverPanel", canvas, "PanelGameover").AddComponent<PanelScript>();
		Shop(canvas, "PanelShop").gameObject.AddComponent<PanelScript>();
		GameObject tutorialPanel = Panel("TutorialPanel", canvas);
		TutorialScript tutorial = tutorialPanel.AddComponent<TutorialScript>();
		tutorial.cameraScript = camScript;
		GameObject[] pages = Enumerable.Range(1, 5).Select(i => Ui("Page" + i, tutorialPanel.transform)).ToArray();
		tutorial.page1 = pages[0]; tutorial.page2 = pages[1]; tutorial.page3 = pages[2]; tutorial.page4 = pages[3]; tutorial.page5 = pages[4];
		tutorial.prevButton = Press("Prev", tutorialPanel.transform).transform;
		tutorial.nextButton = Press("Next", tutorialPanel.transform).transform;
		Label("Text", tutorial.nextButton, "NEXT");
		GameObject hud = Make("HUD", null, -7, 6);
		hud.AddComponent<Animator>();
		GameObject pasek = Make("pasek", hud.transform, -7, 6);
		pasek.AddComponent<Animator>();
		pasek.AddComponent<SpriteRenderer>();

		// The player.
		GameObject playerObject = Make("Player", null, 0, 0.6f, "Player");
		playerObject.layer = LayerMask.NameToLayer("Player");
		Body(playerObject);
		// The solid 0.8 by 1.2 box spans y 0..1.2 from the start height 0.6. The 2.4 wide trigger
		// reaches 0.8 further on each side. Engine never pairs two boxes of the same object, so
		// these two never touch each other.
		Box(playerObject, 0.8f, 1.2f);
		Box(playerObject, 2.4f, 1.2f, true);
		Animator playerAnimator = playerObject.AddComponent<Animator>();
		for (int i = 1; i <= 4; i++)
			playerAnimator.AddClip("attack" + i, "Attack-" + i + " (", 0.3f, ("FinishAttack" + i, 0.15f));
		playerAnimator.AddClip("attack5", "Attack-5 (", 0.4f);
		playerAnimator.AddClip("bomb", "bomb", 0.4f);
		playerAnimator.AddClip("hurt", "Hurt (", 0.3f, ("startHurtBreak", 0f), ("finishHurtBreak", 0.3f));
		playerAnimator.AddClip("openCage", "OpenCage", 0.5f, ("OpenCage", 0.4f));
		PlayerControl player = playerObject.AddComponent<PlayerControl>();
		camScript.player = playerObject;
		player.cam = cam;
		player.pasek = pasek;
		// This sets bits 8 and 9, 256 | 512 = 768, so both the ground and the platform count.
		player.layerMaskForGrounded = (1 << GroundLayer) | (1 << PlatformLayer);
		player.racketsText = racketsText;
		player.keyImage = keyImg;
		player.extraLifeImage = lifeImg;
		player.extraLivesText = extraLivesText;
		player.bombImage = bombImg;
		player.bombsText = bombsText;
		// The thrown racket has a kinematic body, so a copy flies at its velocity with no gravity
		// and is never pushed out of walls. Engine.Prefab returns the body it is given, so
		// playerRacketPrefab holds that Rigidbody2D, and Instantiate on it returns the copy's
		// body.
		GameObject rocket = Make("Racket", null, 0, 0, "Racket");
		Box(rocket, 0.4f, 0.2f);
		player.playerRacketPrefab = Engine.Prefab(Body(rocket, true));
		GameObject bomb = Make("Bomb", null, 0, 0, "Bomb");
		Box(bomb, 0.3f, 0.3f);
		player.bombPrefab = Engine.Prefab(Body(bomb));

		// Pickups and the crates that drop them: a hamburger, a rocket, a gem.
		GameObject coinPrefab = Coin("Coin", 0, false), gemPrefab = Coin("Gem", 0, true);
		Engine.Prefab(coinPrefab);
		Engine.Prefab(gemPrefab);
		Coin("Coin", 1.5f, false);
		Coin("Coin", 2.5f, false);
		Coin("Gem", 20, true);
		Pickup<HamburgerScript>("Hamburger", 14);
		Pickup<RacketBonusScript>("RacketBonus", 16);
		GameObject hamburgerPrefab = Engine.Prefab(Pickup<HamburgerScript>("Hamburger", 0));
		GameObject racketBonusPrefab = Engine.Prefab(Pickup<RacketBonusScript>("RacketBonus", 0));
		// Each crate sets exactly one drop flag: Crate at x -2.5 drops a hamburger, RocketCrate at
		// -6 a racket bonus, and GemCrate at -7.5 a gem.
		foreach (var (name, x, hamburger, racket, klejnot) in new[] {
			("Crate", -2.5f, true, false, false), ("RocketCrate", -6, false, true, false), ("GemCrate", -7.5f, false, false, true) }) {
			GameObject crate = Make(name, null, x, 0.5f, "SkrzyniaBeczka");
			// A crate has its own non-kinematic body. Engine pushes bodies only out of boxes
			// without one, so a crate and the player meet through OnCollision messages alone.
			Body(crate);
			Box(crate, 1, 1);
			crate.AddComponent<Animator>();
			SkrzyniaScript skrzynia = crate.AddComponent<SkrzyniaScript>();
			skrzynia.cam = cam;
			skrzynia.hamburgerPrefab = hamburgerPrefab;
			// The field named playerRacketPrefab receives the racket bonus pickup prefab, not the
			// player's thrown racket.
			skrzynia.playerRacketPrefab = racketBonusPrefab;
			skrzynia.klejnotPrefab = gemPrefab;
			skrzynia.hasHamburger = hamburger;
			skrzynia.hasRacket = racket;
			skrzynia.hasKlejnot = klejnot;
		}

		// The enemies: every kind, a giant, a shooter; all but the first stopped till a trigger wakes them.
		GameObject barPrefab = Make("EnemyBar");
		barPrefab.AddComponent<Animator>();
		barPrefab.AddComponent<SpriteRenderer>();
		GameObject key = Make("Key");
		Box(key, 0.5f, 0.5f, true);
		key.AddComponent<KeyScript>();
		GameObject enemyRocket = Make("RacketEnemy", null, 0, 0, "RacketEnemy");
		Box(enemyRocket, 0.4f, 0.2f);
		Rigidbody2D enemyRocketBody = Body(enemyRocket, true);
		Enemy<EnemyYellowControl>(6, false);
		Enemy<EnemyGreenControl>(10, true).isGiant = true;
		Enemy<EnemyBlueControl>(13, true);
		Enemy<EnemyCyanControl>(17, true);
		Enemy<EnemyGoldControl>(21, true);
		Enemy<EnemyBrownControl>(25, true);
		EnemyBlackControl black = Enemy<EnemyBlackControl>(36, true);
		black.canShoot = true;
		// FindObjectsOfType returns only active scene objects, so this loop reaches exactly the
		// seven enemies made above. All of them share one bar, one key and one racket prefab.
		foreach (EnemyControl e in Object.FindObjectsOfType<EnemyControl>()) {
			e.pasekPrefab = barPrefab;
			e.keyPrefab = key;
			e.racketPrefab = enemyRocketBody;
		}
		Engine.Prefab(barPrefab);
		Engine.Prefab(key);
		Engine.Prefab(enemyRocket);
		GameObject wake = Make("Trigger", null, 30, 1);
		Box(wake, 1, 4, true);
		// enemiesToNotify holds every enemy made with stopped true, which is six of the seven,
		// wherever they stand relative to the trigger at x 30. The yellow enemy at x 6 is left
		// out.
		wake.AddComponent<TriggerPowiadamiacz>().enemiesToNotify = Object.FindObjectsOfType<EnemyControl>().Where(e => e.stopped).Select(e => e.gameObject).ToArray();

		// The finish: the zone that appears with the key, the cage and the friend in it.
		GameObject klatka = Make("Klatka", null, 52, 1);
		GameObject pokrywa = Make("pokrywa", klatka.transform, 52, 2);
		Body(pokrywa, true);
		Make("klodka", klatka.transform, 52, 1).AddComponent<Animator>();
		GameObject friend = Make("Friend", null, 52, 0.6f);
		friend.AddComponent<Animator>().AddClip("jump", "Jump", 1, ("OnJumpStarted", 0.1f), ("OnJumpFinished", 1));
		friend.AddComponent<FriendScript>().cam = cam;
		KlatkaControl klatkaControl = klatka.AddComponent<KlatkaControl>();
		klatkaControl.friend = friend;
		GameObject oblok = Make("Oblok", null, 50, 1);
		Box(oblok, 2, 2, true);
		oblok.AddComponent<OblokScript>().klatka = klatka.transform;
		player.klatkaControl = klatkaControl;
		player.oblok = oblok;

		// The backdrop, far above the play: sky, drifting cloud panels looped round, an anchor.
		Make("Sky", null, 0, 30).AddComponent<SkyMover>();
		// Two kinematic panels, each 20 wide, sit at x 0 and 20, edge to edge over x -10..30 at y
		// 32. Being kinematic, they move only by their velocity.
		for (int i = 0; i < 2; i++) {
			GameObject cloud = Make("Cloud" + (i + 1), null, 20 * i, 32);
			Body(cloud, true);
			Box(cloud, 20, 2);
			ConstantMove move = cloud.AddComponent<ConstantMove>();
			move.playerControl = player;
			move.minusPlayerSpeed = true;
		}
		// The looper's 1 by 4 trigger spans x -12.5..-11.5 and y 30..34 at its start place. It
		// meets a cloud once the cloud's left edge passes x -11.5; cloud 1 starts at -10. The
		// clouds carry the bodies, so the pair counts as a trigger contact.
		Box(looper, 1, 4, true);
		looper.AddComponent<CloudLooper>();
		looper.AddComponent<FollowCamera>();
		Make("Anchor", null, 0, 30).AddComponent<PositionCameraAnchor>().cam = cam;
	}

	/// <summary>
	/// Builds a pickup at height 0.5 with a 0.5 trigger box. Its goUp clip sends destroyMe, and
	/// klejnot is true for the gems made here.
	/// </summary>
	static GameObject Coin(string name, float x, bool klejnot) {
		GameObject coin = Make(name, null, x, 0.5f);
		Box(coin, 0.5f, 0.5f, true);
		coin.AddComponent<Animator>().AddClip("goUp", "goUp", 0.5f, ("destroyMe", 0.5f));
		coin.AddComponent<CoinScript>().klejnot = klejnot;
		return coin;
	}

	static GameObject Pickup<T>(string name, float x) where T : MonoBehaviour {
		GameObject g = Make(name, null, x, 0.5f);
		Box(g, 0.5f, 0.5f, true);
		g.AddComponent<T>();
		return g;
	}

	static T Enemy<T>(float x, bool stopped) where T : EnemyControl {
		// The name is the type name without "Control": EnemyYellowControl gives EnemyYellow.
		GameObject g = Make(typeof(T).Name.Replace("Control", ""), null, x, 0.6f, "Enemy");
		Body(g);
		Box(g, 0.8f, 1.2f);
		Box(g, 2, 1.2f, true);
		Animator animator = g.AddComponent<Animator>();
		animator.AddClip("attack1", "Attack-1", 0.4f);
		for (int i = 2; i <= 5; i++)
			animator.AddClip("attack" + i, "Attack-" + i, 0.4f, ("FinishAttack" + i, 0.2f));
		animator.AddClip("hurt", "Hurt (", 0.3f, ("startHurtBreak", 0f), ("finishHurtBreak", 0.3f));
		T enemy = g.AddComponent<T>();
		enemy.stopped = stopped;
		// Only the green enemy, the giant here, is scaled up, and only once its components are in
		// place.
		if (typeof(T) == typeof(EnemyGreenControl))
			g.transform.localScale = new Vector3(2, 2, 1);
		return enemy;
	}
}
