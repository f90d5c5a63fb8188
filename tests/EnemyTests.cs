/*
 * Checks the enemies of scene 2: how they wait, walk and halt when paused, their lives and life
 * bars, and the key the last one drops. It also covers allies that block attacks and shots, each
 * kind's lives and rocket, the attack roll, waking at a distance, crates, pickups and the end of a
 * level. BarOf and Place find an enemy's bar and set its spot and facing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
	/// <summary>
	/// The bar is taken to be the EnemyBar clone nearest the enemy in x.
	/// </summary>
	static Animator BarOf(EnemyControl enemy) {
		return Object.FindObjectsOfType<Animator>().Where(a => a.gameObject.name == "EnemyBar(Clone)")
			.OrderBy(a => System.Math.Abs(a.transform.position.x - enemy.transform.position.x)).First();
	}

	static void Place(EnemyControl enemy, float x, bool faceLeft = true) {
		// Giants stand at y 1.2, all others at 0.6.
		enemy.transform.position = new Vector3(x, enemy.isGiant ? 1.2f : 0.6f, 0);
		if (faceLeft) enemy.FlipLeft(); else enemy.FlipRight();
	}

	[Fact]
	public void L8_EnemyBehaviour() {
		Game.Launch(2);
		Game.Enemy<EnemyYellowControl>().stopped = true;
		EnemyControl green = Game.Enemy<EnemyGreenControl>(), blue = Game.Enemy<EnemyBlueControl>();
		Place(green, 1.5f);
		Engine.Run(2);
		// Green's second attack from x 1.5 strikes the player 4 times.
		green.FinishAttack2();
		Assert.Equal(4, Game.Player.getStrikesCount());

		Engine.Run(50);
		// Blue waits at x 13 until startMovement; it then walks left, with its bar at most 0.11 to
		// its right.
		Assert.Equal(13, blue.transform.position.x);
		blue.startMovement();
		Engine.Run(50);
		Assert.True(blue.transform.position.x < 12);
		Assert.True(blue.isFlippedLeft());
		Assert.InRange(BarOf(blue).transform.position.x - blue.transform.position.x, 0, 0.11f);

		Game.Get<CameraScript>("Main Camera").Pause();
		float x = blue.transform.position.x;
		Engine.Run(20);
		Assert.Equal(x, blue.transform.position.x);
		Game.Get<CameraScript>("Main Camera").Resume();
		Engine.Run(20);
		Assert.NotEqual(x, blue.transform.position.x);
	}

	[Fact]
	public void L8_StrikeClampsTheBarAndOnlyTheLastEnemyDropsTheKey() {
		Game.Launch(2);
		EnemyControl blue = Game.Enemy<EnemyBlueControl>();
		Animator bar = BarOf(blue);
		// Blue has 6 lives, so 3 strikes leave its bar at life3.
		Assert.False(blue.Strike(3));
		Assert.Equal(("life3", "hurt"), (bar.triggers.Last(), blue.GetComponent<Animator>().triggers.Last()));
		// 10 strikes, more than the 3 lives left, clamp the bar at life0, and the bar object is
		// destroyed.
		Assert.True(blue.Strike(10));
		Assert.Equal(("life0", "die"), (bar.triggers.Last(), blue.GetComponent<Animator>().triggers.Last()));
		Assert.False(bar.gameObject);
		EnemyControl[] rest = Object.FindObjectsOfType<EnemyControl>().Where(e => e != blue).ToArray();
		// Every enemy but one dies without a key appearing; the last one drops the key at its own
		// x.
		foreach (EnemyControl e in rest.Take(rest.Length - 1))
			e.Strike(100);
		Assert.Null(GameObject.Find("Key(Clone)"));
		rest.Last().Strike(100);
		Assert.Equal(rest.Last().transform.position.x, GameObject.Find("Key(Clone)").transform.position.x);
	}

	[Fact]
	public void L8_NoAttackOrShotWithAnAllyInBetweenOrInFront() {
		Game.Launch(2);
		EnemyControl[] all = Object.FindObjectsOfType<EnemyControl>();
		for (int i = 0; i < all.Length; i++) {
			all[i].stopped = true;
			Place(all[i], 40 + 2 * i);
		}
		EnemyControl black = Game.Enemy<EnemyBlackControl>(), blue = Game.Enemy<EnemyBlueControl>(), yellow = Game.Enemy<EnemyYellowControl>();
		Place(black, 5);
		Engine.Run(2);
		Assert.True(black.canFireRacket());
		// Blue at 3 blocks black's shot; once blue dies black can fire again, and when turned
		// right it cannot.
		Place(blue, 3);
		Engine.Run(2);
		Assert.False(black.canFireRacket());
		blue.Strike(100);
		Assert.True(black.canFireRacket());
		black.FlipRight();
		Assert.False(black.canFireRacket());

		Place(black, 1.3f);
		Engine.Run(2);
		Assert.True(black.canAttack());
		// Yellow at 0.7, just in front of black at 1.3, stops black's close attack.
		Place(yellow, 0.7f);
		Engine.Run(2);
		Assert.False(black.canAttack());
	}

	[Fact]
	public void L9_EnemyKinds() {
		Game.Launch(2);
		foreach (var (enemy, lives) in new (EnemyControl, int)[] { (Game.Enemy<EnemyBlackControl>(), 16), (Game.Enemy<EnemyBlueControl>(), 6),
			(Game.Enemy<EnemyBrownControl>(), 9), (Game.Enemy<EnemyCyanControl>(), 6), (Game.Enemy<EnemyGoldControl>(), 7),
			(Game.Enemy<EnemyGreenControl>(), 10), (Game.Enemy<EnemyYellowControl>(), 3) }) {
			// Each kind survives its lives minus one strikes and dies on the next; yellow, for
			// example, survives 2 and dies on the third.
			Assert.False(enemy.Strike(lives - 1));
			Assert.True(enemy.Strike(1));
		}

		// A shooter fires a rocket at the player, which strikes 8.
		Game.Launch(2);
		Game.Enemy<EnemyYellowControl>().stopped = true;
		EnemyBlackControl black = Game.Enemy<EnemyBlackControl>();
		Place(black, 5);
		black.stopped = false;
		// With no walking and no close attack, a shoot frequency of 1 leaves only the rocket,
		// triggered as attack5.
		black.runSpeed = 0;
		black.attackFrequency = 0;
		black.shootFrequency = 1;
		Engine.Run(20);
		Assert.Contains("attack5", black.GetComponent<Animator>().triggers);
		Assert.NotNull(GameObject.Find("RacketEnemy(Clone)"));
		Engine.Run(50);
		Assert.Equal(8, Game.Player.getStrikesCount());
	}

	[Fact]
	public void L9_OneRollPicksTheAttackByCumulativeRanges() {
		Game.Launch(2);
		EnemyBlueControl blue = Game.Enemy<EnemyBlueControl>();
		// With attack1Frequency 1 every roll falls in the first range; with 0 and 1 it falls in
		// the second; with both at 0 it falls past both ranges to attack3.
		foreach (var (first, second, attack) in new[] { (1f, 0f, "attack1"), (0f, 1f, "attack2"), (0f, 0f, "attack3") }) {
			blue.attack1Frequency = first;
			blue.attack2Frequency = second;
			Assert.True(blue.Attack(true));
			Assert.Equal(attack, blue.GetComponent<Animator>().triggers.Last());
			// A second attack straight after is refused; 25 frames later the next one is allowed.
			Assert.False(blue.Attack(true));
			Engine.Run(25);
		}
	}

	[Fact]
	public void L10_WakingEnemies() {
		Game.Launch(2);
		EnemyControl black = Game.Enemy<EnemyBlackControl>();
		// At x 31.5 the player is too far to wake black; at 30 it wakes.
		Game.Player.transform.position = new Vector3(31.5f, 0.6f, 0);
		Engine.Run(2);
		Assert.True(black.stopped);
		Game.Player.transform.position = new Vector3(30, 0.6f, 0);
		Engine.Run(2);
		Assert.False(black.stopped);
	}

	[Fact]
	public void L11_Crates() {
		Game.Launch(2);
		SkrzyniaScript crate = Game.Get<SkrzyniaScript>("Crate");
		// The plain crate takes 4 strikes, plays its sound, drops a Hamburger and is still there
		// 20 frames later.
		Assert.False(crate.Strike(3));
		Assert.True(crate.Strike(1));
		Assert.Equal(new[] { "sound: skrzyniaDestroySnd" }, Game.Printed());
		Assert.Equal("destroy", crate.GetComponent<Animator>().triggers.Last());
		Assert.NotNull(GameObject.Find("Hamburger(Clone)"));
		Engine.Run(20);
		Assert.True(crate.gameObject);

		foreach (var (name, drop) in new[] { ("RocketCrate", "RacketBonus(Clone)"), ("GemCrate", "Gem(Clone)") }) {
			crate = Game.Get<SkrzyniaScript>(name);
			// Rocket and gem crates are lifted to y 8 before they are struck; each drops its
			// bonus, and its object is gone after 11 frames but not after 9.
			crate.transform.position = new Vector3(crate.transform.position.x, 8, 0);
			Engine.Frame();
			crate.Strike(4);
			Assert.NotNull(GameObject.Find(drop));
			Engine.Run(9);
			Assert.True(crate.gameObject);
			Engine.Run(2);
			Assert.False(crate.gameObject);
		}
	}

	[Fact]
	public void L12_Pickups() {
		Game.Launch(2);
		PlayerControl player = Game.Player;
		// Running right for 14 frames collects two coins, shown as 2 in CoinsText; each coin plays
		// goUp and is gone 25 frames later.
		Game.Do("press right");
		Engine.Run(14);
		Assert.Equal(2, player.getCoins());
		Assert.Equal("2", GameObject.FindWithTag("CoinsText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(new[] { "sound: coinSnd", "sound: coinSnd" }, Game.Printed());
		Assert.Equal("goUp", Game.LastTrigger("Coin"));
		Engine.Run(25);
		Assert.Null(GameObject.Find("Coin"));
		player.transform.position = new Vector3(20, 0.6f, 0);
		Engine.Run(2);
		Assert.Equal(12, player.getCoins());

		// The Hamburger at x 14 takes 4 off the 9 strikes, leaving 5, pulses the HUD and is used
		// up.
		player.Strike(9);
		player.transform.position = new Vector3(14, 0.6f, 0);
		Engine.Run(2);
		Assert.Equal(5, player.getStrikesCount());
		Assert.Equal("pulse", Game.LastTrigger("HUD"));
		Assert.Contains("sound: powerupSnd", Game.Printed());
		Assert.Null(GameObject.Find("Hamburger"));

		foreach (EnemyControl e in Object.FindObjectsOfType<EnemyControl>())
			e.Strike(100);
		// Touching the key shows the key image, plays coinSnd and brings out the Oblok.
		player.transform.position = GameObject.Find("Key(Clone)").transform.position;
		Engine.Run(2);
		Assert.True(player.keyImage.enabled);
		Assert.Contains("sound: coinSnd", Game.Printed());
		Assert.NotNull(GameObject.Find("Oblok"));
	}

	[Fact]
	public void L13_FinishingALevel() {
		Game.Launch(2, ("level_reached", 1), ("coins", 3), ("racket", 1));
		PlayerControl player = Game.Player;
		player.addCoins(4);
		player.transform.position = new Vector3(49.5f, 0.6f, 0);
		Engine.Run(5);
		Assert.Null(GameObject.Find("Oblok"));
		// With the key and the Oblok, the player is held at x 50 and stays there even when running
		// right for 30 frames, while the cage opens.
		player.addKey();
		player.activateOblok();
		Engine.Run(3);
		Assert.Equal(50, player.transform.position.x);
		Assert.Contains("openCage", player.GetComponent<Animator>().triggers);
		player.SetRunRight(true);
		Engine.Run(30);
		Assert.Equal(50, player.transform.position.x);
		Assert.Equal("openTrigger", Game.LastTrigger("Klatka/klodka"));
		Assert.True(GameObject.Find("Klatka/pokrywa").GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.Equal("jump", Game.LastTrigger("Friend"));
		Assert.Contains("sound: finishSnd", Game.Printed());
		Engine.Run(50);
		Assert.Equal("show", Game.LastTrigger("Canvas/LevelCompletePanel"));
		// The coins saved are the 3 stored plus the 4 collected, 7 in all; level_reached goes from
		// 1 to 2 and racket goes back to 0.
		Assert.Equal((2, 7, 0), (PlayerPrefs.GetInt("level_reached"), PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("racket")));
		Assert.Null(GameObject.Find("HUD"));
		Assert.Contains("ad: banner shown", Game.Printed());
		Assert.NotNull(GameObject.Find("Canvas/LevelCompletePanel/ButtonNext"));
	}

	[Fact]
	public void L13_LevelReachedAdvancesOnlyFromTheFurthestLevelAndTheLastHasNoNext() {
		// With level_reached at 3, only scene 4 raises it, to 4. Scene 2, which raised 1 to 2
		// above, and scene 6 both leave it at 3, and scene 31 has no Next button.
		foreach (var (scene, reached) in new[] { (2, 3), (4, 4), (6, 3), (31, 3) }) {
			Game.Launch(scene, ("level_reached", 3));
			Game.Get<CameraScript>("Main Camera").displayLevelCompleteWindow();
			Assert.Equal(reached, PlayerPrefs.GetInt("level_reached"));
			Assert.Equal(scene != 31, GameObject.Find("Canvas/LevelCompletePanel/ButtonNext") != null);
		}
	}
}
