/*
 * Exercises play in scene 2. This covers camera follow and borders, keyboard and on-screen
 * controls, running and airborne movement, jumping and the ladder, melee attacks, rockets, bombs,
 * damage, extra lives and death. Each test launches with seeded inventory prefs, advances time
 * with Engine.Run(n) or Engine.Frame, and inspects transforms, layers, animator triggers and
 * printed events. Attacks are spaced 25 frames apart because an attack issued while one is still
 * running is ignored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests {
	/// <summary>
	/// The animator is looked up on every access, so it always belongs to the player of the current
	/// launch.
	/// </summary>
	static Animator PlayerAnimator { get { return Game.Get<Animator>("Player"); } }

	[Fact]
	public void L1_CameraAndKeyboard() {
		// Launch returns the lines printed during start-up, which include the level music.
		Assert.Contains("music: Main Camera plays", Game.Launch(2));
		CameraScript cam = Game.Get<CameraScript>("Main Camera");
		Assert.Equal(-17.5f, cam.leftBorder.position.x);
		Game.Do("press right");
		Engine.Run(20);
		Game.Do("release right");
		float x = Game.Player.transform.position.x;
		// Twenty frames of holding right move the player to between 3 and 3.5, and the camera x
		// follows exactly.
		Assert.InRange(x, 3, 3.5f);
		Assert.Equal(x, cam.transform.position.x);
		Assert.False(cam.isMovementStopped());
		// At x 52 the camera stops following and keeps its last x.
		Game.Player.transform.position = new Vector3(52, 0.6f, 0);
		Engine.Frame();
		Assert.True(cam.isMovementStopped());
		Assert.Equal(x, cam.transform.position.x);

		// Each key must fire its own animator trigger. The 25-frame wait lets the attack end
		// before the next key is pressed.
		foreach (var (key, trigger) in new[] { ("Z", "attack1"), ("X", "attack2"), ("C", "attack3"), ("V", "attack4"), ("R", "attack5"), ("B", "bomb") }) {
			Game.Do("key " + key);
			Assert.Equal(trigger, PlayerAnimator.triggers.Last());
			Engine.Run(25);
		}
		Game.Do("key Space");
		Engine.Run(5);
		Assert.True(Game.Player.transform.position.y > 1);

		Game.Do("key Escape");
		Assert.True(cam.isGamePaused());
		Assert.Equal("show", Game.LastTrigger("Canvas/PausePanel"));
		Game.Do("key Escape");
		Assert.False(cam.isGamePaused());
		// When the shop is open in a level, Escape closes the shop instead of pausing the game.
		Game.Get<ShopScript>("Canvas/ShopPanel").Display(true);
		Game.Do("key Escape");
		Assert.False(Game.Get<ShopScript>("Canvas/ShopPanel").isVisible());
		Assert.False(cam.isGamePaused());
	}

	[Fact]
	public void L2_OnScreenButtons() {
		Game.Launch(2);
		foreach (string attack in new[] { "Attack1", "Attack2", "Attack3", "Attack4", "Attack5", "AttackBomb" }) {
			Game.Do("click Canvas/PanelButtons " + attack);
			Engine.Run(25);
		}
		Assert.Equal(new[] { "attack1", "attack2", "attack3", "attack4", "attack5", "bomb" }, PlayerAnimator.triggers);
		Game.Do("click Canvas/PanelButtons Jump");
		Game.Do("click Canvas/PanelButtons SetRunRight true");
		Engine.Run(10);
		Assert.True(Game.Player.transform.position.x > 1);
		Game.Do("click Canvas/PanelButtons SetRunRight false");
		Game.Do("click Canvas/PanelButtons PauseGame");
		Game.Do("click Canvas/PanelButtons PauseGame");
		// The second PauseGame click adds no second show trigger, and the game stays paused.
		Assert.Single(Game.Get<Animator>("Canvas/PausePanel").triggers);
		Assert.True(Game.Get<CameraScript>("Main Camera").isGamePaused());
	}

	[Fact]
	public void L3_PlayerMovement() {
		Game.Launch(2);
		PlayerControl player = Game.Player;
		Transform t = player.transform;
		// When both directions are set, right wins. Ten frames reach 1.5, which is 0.15 per frame,
		// or 7.5 × 0.02.
		player.SetRunRight(true);
		player.SetRunLeft(true);
		Engine.Run(10);
		Assert.Equal(1.5f, t.position.x, 3);
		Assert.True(t.localScale.x > 0);
		player.SetRunRight(false);
		player.SetRunLeft(true);
		Engine.Run(10);
		Assert.Equal(0, t.position.x, 3);
		Assert.True(t.localScale.x < 0);
		// Placed high in the air, the step shrinks by 10/14 to about 0.107 per frame (7.5 × 10 /
		// 14 × 0.02).
		t.position = new Vector3(0, 20, 0);
		Engine.Run(2);
		float before = t.position.x;
		Engine.Frame();
		Assert.Equal(-7.5f * 10 / 14 * 0.02f, t.position.x - before, 3);
		player.SetRunLeft(false);

		// Jumps only with ground under the legs, and not again within 0.4 s.
		player.Jump();
		Engine.Frame();
		Assert.True(player.getBody().velocity.y < 0);
		player.JumpCancel();
		// The player is put back on the ground with zero velocity and given two frames to settle
		// before the jump, which then gives an upward velocity above 9.
		t.position = new Vector3(0, 0.6f, 0);
		player.getBody().velocity = new Vector2(0, 0);
		Engine.Run(2);
		player.Jump();
		Engine.Frame();
		Assert.True(player.getBody().velocity.y > 9);
		// An immediate second jump from the ground is refused, so the vertical velocity does not
		// rise.
		t.position = new Vector3(0, 0.6f, 0);
		player.getBody().velocity = new Vector2(0, 0);
		Engine.Frame();
		player.Jump();
		Engine.Frame();
		Assert.True(player.getBody().velocity.y <= 0);
		Engine.Run(25);
		Assert.True(t.position.y > 1);

		// The ladder: climbs while below its top, on the ignoreCollision layer; back to Player after.
		t.position = new Vector3(-4, 0.6f, 0);
		player.getBody().velocity = new Vector2(0, 0);
		Engine.Run(2);
		Game.Do("press up");
		Assert.Equal(10, player.gameObject.layer);
		// Thirty frames of climbing lift the player above y 2.
		Engine.Run(30);
		Assert.True(t.position.y > 2);
		Game.Do("release up");
		Assert.Equal(12, player.gameObject.layer);
	}

	[Fact]
	public void L4_MeleeAttacks() {
		Game.Launch(2);
		// The yellow enemy is stopped and placed just in front of the player, so melee hits reach
		// it.
		EnemyControl yellow = Game.Enemy<EnemyYellowControl>();
		yellow.stopped = true;
		yellow.transform.position = new Vector3(1.2f, 0.6f, 0);
		Engine.Run(2);
		// Earlier output is drained so that only the attack sound is counted.
		Game.Printed();
		PlayerControl player = Game.Player;
		player.Attack1();
		Engine.Frame();
		// A second Attack1 one frame later is ignored, leaving a single trigger.
		player.Attack1();
		Assert.Single(PlayerAnimator.triggers);
		Engine.Run(10);
		Assert.Contains("hurt", yellow.GetComponent<Animator>().triggers);
		Assert.Equal(new[] { "sound: attackSnd" }, Game.Printed());
		Engine.Run(10);
		// Attack2 during a hurt break and Attack3 while paused are both refused, so the trigger
		// count stays at one.
		player.startHurtBreak();
		player.Attack2();
		player.finishHurtBreak();
		player.OnPauseGame();
		player.Attack3();
		player.OnResumeGame();
		Assert.Single(PlayerAnimator.triggers);
		player.Attack2();
		Engine.Run(10);
		// The second hit moves the yellow enemy to the ignoreOthers layer.
		Assert.Equal(LayerMask.NameToLayer("ignoreOthers"), yellow.gameObject.layer);

		// With no enemy in front the crate behind takes the blow.
		player.SetRunLeft(true);
		player.SetRunLeft(false);
		player.transform.position = new Vector3(-1, 0.6f, 0);
		Engine.Run(2);
		player.Attack4();
		Engine.Run(10);
		Assert.True(Game.Get<SkrzyniaScript>("Crate").isDestroyed());
		Assert.Contains("sound: skrzyniaDestroySnd", Game.Printed());
	}

	[Fact]
	public void L5_Rockets() {
		Game.Launch(2, ("racket", 2));
		PlayerControl player = Game.Player;
		Assert.Equal("2", player.racketsText.text);
		EnemyControl black = Game.Enemy<EnemyBlackControl>();
		black.transform.position = new Vector3(5, 0.6f, 0);
		Game.Enemy<EnemyYellowControl>().transform.position = new Vector3(8, 0.6f, 0);
		Engine.Frame();
		Game.Do("key R");
		// The rocket count is still 2 after 13 frames and drops only within the next 10, so the
		// launch is delayed.
		Engine.Run(13);
		Assert.Equal(2, player.getRockets());
		Engine.Run(10);
		Assert.Equal((1, "1"), (player.getRockets(), player.racketsText.text));
		// Strike returns true only on the killing blow. After the rocket, 7 more points do not
		// kill the black enemy but one more does.
		Assert.True(black.Strike(7) == false && black.Strike(1));

		// The last rocket hides the count, the button and the icon; one fired at the crate breaks it.
		player.SetRunLeft(true);
		player.SetRunLeft(false);
		Game.Do("key R");
		Engine.Run(30);
		Assert.Equal(0, player.getRockets());
		Assert.False(player.racketsText.gameObject.activeSelf);
		Assert.False(GameObject.FindWithTag("ButtonRacket").GetComponent<Button>().enabled);
		Assert.Null(GameObject.Find("Canvas/RacketImg"));
		Assert.True(Game.Get<SkrzyniaScript>("Crate").isDestroyed());

		// Standing at x 16 picks up the RacketBonus. This gives back one rocket, shows the count
		// again and removes the pickup.
		player.transform.position = new Vector3(16, 0.6f, 0);
		Engine.Run(2);
		Assert.Equal((1, "1"), (player.getRockets(), player.racketsText.text));
		Assert.Null(GameObject.Find("RacketBonus"));
	}

	[Fact]
	public void L6_Bombs() {
		Game.Launch(2, ("bomb", 2));
		PlayerControl player = Game.Player;
		Assert.Equal("2", player.bombsText.text);
		Game.Do("key B");
		// The count drops at once, but the bomb object appears only between frames 8 and 10 and
		// flies right faster than 9.
		Assert.Equal("1", player.bombsText.text);
		Engine.Run(8);
		Assert.Null(GameObject.Find("Bomb(Clone)"));
		Engine.Run(2);
		Assert.True(GameObject.Find("Bomb(Clone)").GetComponent<Rigidbody2D>().velocity.x > 9);
		Engine.Run(20);
		// Throwing the last bomb hides the text, the image and the bomb button.
		Game.Do("key B");
		Assert.False(player.bombsText.enabled || player.bombImage.enabled);
		Assert.False(GameObject.FindWithTag("ButtonBomb").GetComponent<Button>().enabled);
	}

	[Fact]
	public void L7_PlayerDamageAndDeath() {
		Game.Launch(2, ("life", 1), ("racket", 1), ("bomb", 1));
		PlayerControl player = Game.Player;
		Animator bar = player.pasek.GetComponent<Animator>();
		Assert.Equal("x1", player.extraLivesText.text);
		// One extra life absorbs 4 of the 8 points, leaving 4 strikes. The bar trigger is life
		// followed by 5 minus strikes/4, so 4 strikes give life4.
		Assert.False(player.Strike(8));
		Assert.Equal((4, "life4"), (player.getStrikesCount(), bar.triggers.Last()));
		Assert.False(player.extraLivesText.enabled);
		Assert.Contains("hurt", PlayerAnimator.triggers);
		Assert.Equal(new[] { "vibrate" }, Game.Printed());
		player.Strike(12);
		// After a hit, the pasek renderer is hidden within 6 frames and shown again by frame 26.
		Engine.Run(6);
		Assert.False(player.pasek.GetComponent<Renderer>().enabled);
		Engine.Run(20);
		Assert.True(player.pasek.GetComponent<Renderer>().enabled);
		Game.Printed();
		Assert.True(player.Strike(4));
		// 16 + 4 gives 20 strikes, which is fatal. The bar goes to life0 and the player dies.
		Assert.Equal((20, "life0", "die"), (player.getStrikesCount(), bar.triggers.Last(), PlayerAnimator.triggers.Last()));
		Assert.Equal(LayerMask.NameToLayer("ignoreOthers"), player.gameObject.layer);
		Assert.Equal("show", Game.LastTrigger("Canvas/GameoverPanel"));
		// Death zeroes the life, racket and bomb prefs and removes the HUD and the coin text.
		Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("life"), PlayerPrefs.GetInt("racket"), PlayerPrefs.GetInt("bomb")));
		Assert.Null(GameObject.Find("HUD"));
		Assert.Null(GameObject.Find("Canvas/CoinsText"));
		Assert.Equal(new[] { "ad: banner shown" }, Game.Printed());
	}

	[Fact]
	public void L7_ExtraLivesAbsorbFourPointsEachAndHamburgersStopAtZero() {
		Game.Launch(2, ("life", 2));
		PlayerControl player = Game.Player;
		// Two lives hold 8 points. After 3 points, 5 remain, which still counts as x2. After 2
		// more, 3 remain, giving x1. Then 8 points spend those 3 and leave 5 strikes.
		player.Strike(3);
		Assert.Equal((0, "x2"), (player.getStrikesCount(), player.extraLivesText.text));
		player.Strike(2);
		Assert.Equal((0, "x1"), (player.getStrikesCount(), player.extraLivesText.text));
		player.Strike(8);
		Assert.Equal(5, player.getStrikesCount());
		// A hamburger removes 4 strikes (5 becomes 1), and a second one stops at 0, which shows
		// life5.
		player.eatHamburger();
		Assert.Equal(1, player.getStrikesCount());
		player.eatHamburger();
		Assert.Equal((0, "life5"), (player.getStrikesCount(), player.pasek.GetComponent<Animator>().triggers.Last()));
		// The count is capped at 20 even when the strike is 30.
		Assert.True(player.Strike(30));
		Assert.Equal(20, player.getStrikesCount());
	}
}
