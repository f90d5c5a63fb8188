/*
 * Checks the pause, game-over and level-complete panels of scene 2, and the shop that is shown
 * first when the player has 5 coins. It also checks the tutorial, which pauses the game, pages
 * through its panels and is shown only once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests {
	[Fact]
	public void L14_PauseAndEndPanels() {
		Game.Launch(2, ("coins", 2));
		EnemyControl yellow = Game.Enemy<EnemyYellowControl>();
		Engine.Run(5);
		// Pausing mutes the audio, shows the panel and sends the player's body to sleep; an attack
		// made then moves no enemy and sets no player trigger.
		Game.Get<CameraScript>("Main Camera").Pause();
		Assert.True(AudioListener.pause);
		Assert.Equal("show", Game.LastTrigger("Canvas/PausePanel"));
		Assert.True(Game.Player.getBody().IsSleeping());
		float x = yellow.transform.position.x;
		Game.Player.Attack1();
		Engine.Run(10);
		Assert.Equal(x, yellow.transform.position.x);
		Assert.Empty(Game.Get<Animator>("Player").triggers);
		Game.Do("click Canvas/PausePanel ResumeGame");
		Assert.Equal("hide", Game.LastTrigger("Canvas/PausePanel"));
		Assert.False(AudioListener.pause || Game.Player.getBody().IsSleeping());

		// Each game-over button saves its own scene (Next 3, Again 2, Menu 0) and then goes
		// through the loading scene.
		foreach (var (method, scene) in new[] { ("NextLevel", 3), ("PlayAgain", 2), ("GoToMenu", 0) }) {
			Game.Launch(2, ("coins", 2));
			Game.Do("click Canvas/GameoverPanel " + method);
			Assert.Equal((scene, "loadingScene"), (PlayerPrefs.GetInt("scene_to_load"), Application.loadedLevelName));
		}

		// With 5 coins the shop comes first, and its LoadLevel replays or goes on.
		Game.Launch(2, ("coins", 5));
		Game.Do("click Canvas/LevelCompletePanel PlayAgain");
		Assert.True(Game.Get<ShopScript>("Canvas/ShopPanel").isVisible());
		// Only the banner is hidden on the way to the shop, and no scene is loaded yet.
		Assert.Equal(new[] { "ad: banner hidden" }, Game.Printed());
		Game.Do("click Canvas/ShopPanel LoadLevel");
		Assert.Equal((2, "loadingScene"), (PlayerPrefs.GetInt("scene_to_load"), Application.loadedLevelName));
	}

	[Fact]
	public void L15_Tutorial() {
		Game.Launch(2, ("tutorial_shown", 0));
		CameraScript cam = Game.Get<CameraScript>("Main Camera");
		// The tutorial opens between frames 15 and 20 and pauses the game behind a shadow of alpha
		// 0.3.
		Engine.Run(15);
		Assert.False(cam.isGamePaused());
		Engine.Run(5);
		Assert.True(cam.isGamePaused());
		Assert.Equal(0.3f, Game.Get<Image>("Canvas/PanelShadow").color.a);
		Assert.Equal("show", Game.LastTrigger("Canvas/TutorialPanel"));
		// Escape keeps the game paused and sets no trigger on the pause panel.
		Game.Do("key Escape");
		Assert.True(cam.isGamePaused());
		Assert.Empty(Game.Get<Animator>("Canvas/PausePanel").triggers);

		// The control buttons light red one after another, a second apart, then get their colours back.
		Image right = Game.Get<Image>("Canvas/PanelButtons/ButtonRight"), left = Game.Get<Image>("Canvas/PanelButtons/ButtonLeft");
		Engine.Run(48);
		Assert.Equal((255f, 1f), (right.color.r, left.color.g));
		Engine.Run(50);
		Assert.Equal((1f, 0f), (right.color.g, left.color.g));

		TutorialScript tutorial = Game.Get<TutorialScript>("Canvas/TutorialPanel");
		Text next = Game.Get<Text>("Canvas/TutorialPanel/Next/Text");
		Assert.False(GameObject.Find("Canvas/TutorialPanel/Prev"));
		// Four NextPage clicks reach page 5, the only active page, where Next reads START! in
		// green.
		for (int page = 2; page <= 5; page++)
			Game.Do("click Canvas/TutorialPanel NextPage");
		Assert.Equal(new[] { false, false, false, false, true }, new[] { tutorial.page1, tutorial.page2, tutorial.page3, tutorial.page4, tutorial.page5 }.Select(p => p.activeSelf));
		Assert.Equal(("START!", Color.green.g, 0f), (next.text, Game.Get<Image>("Canvas/TutorialPanel/Next").color.g, Game.Get<Image>("Canvas/TutorialPanel/Next").color.r));
		Game.Do("click Canvas/TutorialPanel PrevPage");
		Assert.Equal(("NEXT", true), (next.text, tutorial.page4.activeSelf));
		// From page 4, the first click reaches page 5; the second closes the tutorial, saves
		// tutorial_shown as 1 and removes the shadow.
		Game.Do("click Canvas/TutorialPanel NextPage");
		Game.Do("click Canvas/TutorialPanel NextPage");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_shown"));
		Assert.Equal("hide", Game.LastTrigger("Canvas/TutorialPanel"));
		Assert.Null(GameObject.Find("Canvas/PanelShadow"));
		Assert.False(cam.isGamePaused());

		// Launched without the tutorial_shown 0 pair, the scene has no shadow panel.
		Game.Launch(2);
		Assert.Null(GameObject.Find("Canvas/PanelShadow"));
	}
}
