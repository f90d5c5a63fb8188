/*
 * Exercises the main menu scene through the Game and Engine harness. Each test launches scene 0
 * with seeded PlayerPrefs entries and drives it either by direct method calls or by Game.Do key
 * and click commands. It then checks button states, sprite names, animator triggers and printed
 * engine events. Game.Printed is relied on to return only what was printed since its previous
 * call, so an earlier call acts as a reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	[Fact]
	public void M1_MenuStart() {
		// Audio is paused before launch so that the later assert proves the menu itself unpauses
		// it.
		AudioListener.pause = true;
		// level_reached 3 should unlock exactly the first three level buttons. run_counter 3 is a
		// value at which the rating panel is shown.
		Game.Launch(0, ("level_reached", 3), ("run_counter", 3));
		Button[] buttons = Game.Get<MenuScript>("Menu").levelButtons;
		Assert.Equal(new[] { true, true, true, false }, buttons.Take(4).Select(b => b.interactable));
		Assert.Equal("levelUnlocked", buttons[2].image.sprite.name);
		Assert.Equal("levelLocked", buttons[3].image.sprite.name);
		Assert.False(AudioListener.pause);
		Assert.Equal("show", Game.LastTrigger("Canvas/CookiesPanel"));
		Assert.True(Game.Get<ExitPanelScript>("Canvas/RatePanel").isVisible());

		// Back in the menu in the same run: the rating panel is not shown again; muted, no music.
		PlayerPrefs.SetInt("muted", 1);
		// The scene is reloaded without Launch, so the prefs and run state from the first launch
		// carry over. Two frames let the start-up code run.
		Application.LoadLevel(0);
		Engine.Run(2);
		Assert.False(Game.Get<ExitPanelScript>("Canvas/RatePanel").isVisible());
		Assert.DoesNotContain("music: Menu plays", Game.Printed());
	}

	[Fact]
	public void M1_RatingPanelOnlyOnEveryFourthRunAndUntilRated() {
		// run_counter 4 is not a showing value. The second launch uses run_counter 7, which is
		// four runs after the showing value 3, together with rated 1.
		Game.Launch(0, ("run_counter", 4));
		Assert.False(Game.Get<ExitPanelScript>("Canvas/RatePanel").isVisible());
		Game.Launch(0, ("run_counter", 7), ("rated", 1));
		Assert.False(Game.Get<ExitPanelScript>("Canvas/RatePanel").isVisible());
	}

	[Fact]
	public void M2_MenuEscapeClosesPanelsInOrder() {
		Game.Launch(0, ("run_counter", 3), ("coins", 5));
		MenuScript menu = Game.Get<MenuScript>("Menu");
		menu.showAboutPanel();
		Game.Get<LevelsPanelScript>("Canvas/LevelsPanel").Display();
		Game.Get<ShopScript>("Canvas/ShopPanel").Display(false);
		Game.Get<ExitPanelScript>("Canvas/ExitPanel").Display();
		// These are the panels in the order Escape is expected to close them, topmost first. After
		// each press, every panel later in the list must still be showing.
		string[] order = { "Canvas/AboutPanel", "Canvas/RatePanel", "Canvas/ShopPanel", "Canvas/LevelsPanel", "Canvas/ExitPanel" };
		foreach (string panel in order) {
			Game.Do("key Escape");
			Assert.Equal("hide", Game.LastTrigger(panel));
			Assert.All(order.SkipWhile(p => p != panel).Skip(1), p => Assert.Equal("show", Game.LastTrigger(p)));
		}
		// With every panel closed, one more Escape brings the exit panel back.
		Game.Do("key Escape");
		Assert.True(Game.Get<ExitPanelScript>("Canvas/ExitPanel").isVisible());
		Game.Do("click Canvas/ExitPanel ExitGame");
		Assert.True(Engine.quit);
		Assert.Contains("quit", Game.Printed());
	}

	[Fact]
	public void M3_LevelChoice() {
		Game.Launch();
		// With no coins, choosing a level skips the shop and goes straight to the loading scene.
		// Level 3 stores 4 in scene_to_load, and after 40 frames the loaded scene is scene3.
		Game.Do("click Menu LoadLevelWithShop 3");
		Assert.Equal(4, PlayerPrefs.GetInt("scene_to_load"));
		Assert.Equal("loadingScene", Application.loadedLevelName);
		Engine.Run(40);
		Assert.Equal("scene3", Application.loadedLevelName);

		// With 5 coins, enough for the cheapest shop item, the same choice opens the shop instead.
		// The level is kept as the string "2" and the menu stays loaded.
		Game.Launch(0, ("coins", 5));
		Game.Get<LevelsPanelScript>("Canvas/LevelsPanel").Display();
		Game.Do("click Menu LoadLevelWithShop 2");
		Assert.Equal("2", PlayerPrefs.GetString("selected_level"));
		Assert.False(Game.Get<LevelsPanelScript>("Canvas/LevelsPanel").isVisible());
		Assert.True(Game.Get<ShopScript>("Canvas/ShopPanel").isVisible());
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void M4_Shop() {
		Game.Launch(0, ("coins", 20), ("racket", 2));
		ShopScript shop = Game.Get<ShopScript>("Canvas/ShopPanel");
		shop.Display(false);
		// Shop texts are the coin total followed by the life, racket and bomb counts.
		Assert.Equal(("20", "x0", "x2", "x0"), (shop.textShopCoins.text, shop.textAmount1.text, shop.textAmount2.text, shop.textAmount3.text));
		Assert.True(shop.buttonBomb.interactable);
		// The bomb costs 15, so 20 coins drop to 5 and the bomb count goes to x1.
		Game.Do("click Canvas/ShopPanel buyBomb");
		Assert.Equal((1, 5, "5", "x1"), (PlayerPrefs.GetInt("bomb"), PlayerPrefs.GetInt("coins"), shop.textShopCoins.text, shop.textAmount3.text));
		// With 5 coins left, only the life button, priced at 5, stays usable.
		Assert.Equal(new[] { true, false, false }, new[] { shop.buttonLife.interactable, shop.buttonRacket.interactable, shop.buttonBomb.interactable });
		shop.buyLife();
		Assert.Equal((1, 0, "x1"), (PlayerPrefs.GetInt("life"), PlayerPrefs.GetInt("coins"), shop.textAmount1.text));
		Assert.False(shop.buttonLife.interactable);
		// Coins are topped up to 10, the racket price, so the racket count goes from 2 to 3.
		PlayerPrefs.SetInt("coins", 10);
		shop.buyRacket();
		Assert.Equal((3, "x3"), (PlayerPrefs.GetInt("racket"), shop.textAmount2.text));
		shop.Hide();
		Assert.False(shop.isVisible());

		PlayerPrefs.SetString("selected_level", "2");
		// LoadSelectedLevel reads selected_level "2" and, after the loading frames, ends on
		// scene2.
		shop.LoadSelectedLevel();
		Engine.Run(40);
		Assert.Equal("scene2", Application.loadedLevelName);
		ShopScript levelShop = Game.Get<ShopScript>("Canvas/ShopPanel");
		// Inside a level, the flag passed to Display decides where LoadLevel goes: true stores 3
		// and false stores 4.
		levelShop.Display(true);
		levelShop.LoadLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("scene_to_load"));
		levelShop.Display(false);
		levelShop.LoadLevel();
		Assert.Equal(4, PlayerPrefs.GetInt("scene_to_load"));
	}

	[Fact]
	public void M4_ShopButtonsNeedTheWholePrice() {
		Game.Launch();
		ShopScript shop = Game.Get<ShopScript>("Canvas/ShopPanel");
		// Each button turns on exactly at its price of 5, 10 or 15 coins. One coin short (4, 9 or
		// 14) keeps it off.
		foreach (var (coins, life, racket, bomb) in new[] { (4, false, false, false), (5, true, false, false), (9, true, false, false),
			(10, true, true, false), (14, true, true, false), (15, true, true, true) }) {
			PlayerPrefs.SetInt("coins", coins);
			shop.Display(false);
			Assert.Equal((life, racket, bomb), (shop.buttonLife.interactable, shop.buttonRacket.interactable, shop.buttonBomb.interactable));
		}
	}

	[Fact]
	public void M5_LevelsPanel() {
		// level_reached 16 makes the levels container start with should_go_left set, while 15
		// starts it with should_restore. NavigateToPage(1) sets should_restore, so the page
		// boundary lies between 15 and 16.
		Game.Launch(0, ("level_reached", 16));
		Animator container = Game.Get<Animator>("Canvas/LevelsPanel/Container");
		Assert.True(container.GetBool("should_go_left"));
		Assert.False(container.GetBool("should_restore"));
		LevelsPanelScript levels = Game.Get<LevelsPanelScript>("Canvas/LevelsPanel");
		levels.NavigateToPage(1);
		Assert.True(container.GetBool("should_restore"));
		Assert.False(container.GetBool("should_go_left"));
		levels.Display();
		Assert.True(levels.isVisible());
		levels.Hide();
		Assert.False(levels.isVisible());

		Game.Launch(0, ("level_reached", 15));
		Assert.True(Game.Get<Animator>("Canvas/LevelsPanel/Container").GetBool("should_restore"));
	}

	[Fact]
	public void M6_SoundAndVibrationSwitches() {
		Game.Launch();
		Image sound = Game.Get<Image>("Canvas/SoundButton"), vibrations = Game.Get<Image>("Canvas/VibrationsButton");
		Game.Do("click Canvas/SoundButton changeState");
		Assert.Equal((1, "soundDisabled"), (PlayerPrefs.GetInt("muted"), sound.sprite.name));
		Game.Do("click Canvas/SoundButton changeState");
		Assert.Equal((0, "soundEnabled"), (PlayerPrefs.GetInt("muted"), sound.sprite.name));
		// Only the sound switch touches the menu music, printing a pause on mute and a resume on
		// unmute.
		Assert.Equal(new[] { "music: Menu paused", "music: Menu resumed" }, Game.Printed());
		Game.Do("click Canvas/VibrationsButton changeState");
		Assert.Equal((1, "vibrationsDisabled"), (PlayerPrefs.GetInt("vibr_muted"), vibrations.sprite.name));
		// Turning vibration off prints nothing. Turning it back on vibrates once as feedback.
		Assert.Empty(Game.Printed());
		Game.Do("click Canvas/VibrationsButton changeState");
		Assert.Equal((0, "vibrationsEnabled"), (PlayerPrefs.GetInt("vibr_muted"), vibrations.sprite.name));
		Assert.Equal(new[] { "vibrate" }, Game.Printed());

		// In a level: muted plays nothing, vibr_muted does not vibrate.
		PlayerPrefs.SetInt("muted", 1);
		PlayerPrefs.SetInt("vibr_muted", 1);
		// LoadScene(2) prints as scene1. With both flags at 1, the attack sound and the vibration
		// add nothing after the scene-load and banner lines.
		Engine.LoadScene(2);
		Engine.Frame();
		CameraScript cam = Game.Get<CameraScript>("Main Camera");
		cam.playAttackSnd();
		cam.vibrateDevice();
		Assert.Equal(new[] { "scene loaded: scene1", "ad: banner hidden" }, Game.Printed());
	}

	[Fact]
	public void M7_MenuPanelsAndLinks() {
		Game.Launch(0, ("run_counter", 3), ("life", 1));
		MenuScript menu = Game.Get<MenuScript>("Menu");
		menu.acceptCookiesInfo();
		Assert.Equal(1, PlayerPrefs.GetInt("cookiesAccepted"));
		Assert.Equal("hide", Game.LastTrigger("Canvas/CookiesPanel"));
		menu.showAboutPanel();
		Assert.Equal("show", Game.LastTrigger("Canvas/AboutPanel"));
		menu.hideAboutPanel();
		Assert.Equal("hide", Game.LastTrigger("Canvas/AboutPanel"));
		menu.navigateToAppMarketPage();
		// Rating sets rated, adds three extra lives (1 becomes 4) and hides the rating panel.
		Assert.Equal((1, 4), (PlayerPrefs.GetInt("rated"), PlayerPrefs.GetInt("life")));
		Assert.False(Game.Get<ExitPanelScript>("Canvas/RatePanel").isVisible());
		menu.showMoreAboutCookies();
		menu.navigateToMarket();
		menu.navigateToGalnorelFacebook();
		// urls[0] comes from the earlier navigateToAppMarketPage call. The other three come from
		// the next three calls, in call order.
		string[] urls = Game.Printed();
		Assert.StartsWith("open URL: market://details?id=", urls[0]);
		Assert.StartsWith("open URL: http://www.google.com/", urls[1]);
		Assert.StartsWith("open URL: market://search?q=pub:", urls[2]);
		Assert.StartsWith("open URL: https://www.facebook.com/", urls[3]);
		// UnlockLevelButtons makes every level button interactable and leaves coins at 30.
		menu.UnlockLevelButtons();
		Assert.All(menu.levelButtons, b => Assert.True(b.interactable));
		Assert.Equal(30, PlayerPrefs.GetInt("coins"));
		menu.Exit();
		Assert.True(Engine.quit);
	}
}
