/*
 * Checks the level backdrop, whose sky and clouds drift and scroll with the camera, and a camera
 * that smoothly follows a target. It also checks the run, attack and jump controls of the player
 * and of two runner scripts, which freeze when tipped over. Enemy, Runner and Frozen build the
 * test objects and run the tilt check.
 */
using UnityEngine;
using Xunit;

public class BackdropTests {
	static Transform At(string path) { return GameObject.Find(path).transform; }

	[Fact]
	public void L16_Backdrop() {
		Game.Launch(2);
		Assert.Equal((-6.889f, 6f), ((float)System.Math.Round(At("Anchor").position.x, 3), At("Anchor").position.y));
		float start = At("Cloud2").position.x;
		Engine.Run(10);
		// With the camera still, Cloud2 drifts 0.02 to the left per frame, so 10 frames give -0.2.
		Assert.Equal(-0.2f, At("Cloud2").position.x - start, 3);
		Engine.Run(70);
		Assert.InRange(At("Cloud1").position.x, 38, 39);

		float sky = At("Sky").position.x, cloud = At("Cloud2").position.x, looper = At("CloudLooper").position.x;
		Game.Do("press right");
		Engine.Run(10);
		// Running right for 10 frames moves the sky 10 × 0.75 × 7.5 × 0.02 = 1.125 and Cloud2 10 ×
		// 6.5 × 0.02 − 0.02 = 1.28.
		Assert.Equal(10 * 0.75f * 7.5f * 0.02f, At("Sky").position.x - sky, 3);
		Assert.Equal(10 * (7.5f - 1) * 0.02f - 0.02f, At("Cloud2").position.x - cloud, 3);
		Assert.Equal(At("Main Camera").position.x, At("CloudLooper").position.x - looper, 3);

		// The follower closes in from below and after 60 frames ends between 19.9 and 20.
		GameObject follower = new GameObject("Follower");
		follower.AddComponent<Camera>();
		follower.AddComponent<SmoothFollowCamera>().target = At("Ground");
		Engine.Run(60);
		Assert.InRange(follower.transform.position.x, 19.9f, 20);
	}

	[Fact]
	public void L17_TapRunControls() {
		Game.Launch(2);
		GameObject hero = new GameObject("Hero");
		hero.transform.position = new Vector3(0, 10, 0);
		Rigidbody2D heroBody = hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<Animator>();
		BoxCollider2D reach = hero.AddComponent<BoxCollider2D>();
		reach.isTrigger = true;
		PlayerController controller = hero.AddComponent<PlayerController>();
		controller.minRunSpeed = 1;
		Rigidbody2D enemyBody = Enemy(hero), leaving = Enemy(hero);
		Engine.Run(2);

		controller.SetRunRight(true);
		Engine.Run(2);
		controller.SetRunRight(false);
		float speed = controller.currentSpeed, x = hero.transform.position.x;
		Assert.True(speed > 1);
		// Once released, the speed falls by 0.012 per frame, and the hero moves 2.5 × speed × 0.02
		// in that frame.
		Engine.Frame();
		Assert.Equal(speed - 0.012f, controller.currentSpeed, 3);
		Assert.Equal(2.5f * controller.currentSpeed * 0.02f, hero.transform.position.x - x, 3);
		// Running left at speed 1 moves exactly 0.02 per frame, with no 2.5 factor.
		controller.currentSpeed = 1;
		controller.SetRunLeft(true);
		x = hero.transform.position.x;
		Engine.Frame();
		Assert.Equal(-0.02f, hero.transform.position.x - x, 3);
		Assert.True(hero.GetComponent<Animator>().GetBool("shouldRun"));
		controller.SetRunLeft(false);
		// One of two enemies leaves the reach; the attack still pushes the one that stays.
		leaving.transform.position = new Vector3(0, 40, 0);
		Engine.Frame();
		controller.Attack1();
		Assert.Equal(5, enemyBody.velocity.x);
		controller.Jump();
		Engine.Frame();
		Assert.Equal(8, heroBody.velocity.y);

		// Tipped over, the sprinter and the test hero freeze until a jump wakes them; the sprinter runs on.
		SprinterRywalMovement sprinter = Runner<SprinterRywalMovement>();
		// runSpeed 2 gives 2 × 2.5 × 0.02 = 0.1 per frame, the same factor as the player's.
		sprinter.runSpeed = 2;
		x = sprinter.transform.position.x;
		Engine.Frame();
		Assert.Equal(0.1f, sprinter.transform.position.x - x, 3);
		Frozen(sprinter, sprinter.Jump);
		PlayerTestScript testHero = Runner<PlayerTestScript>();
		testHero.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		Rigidbody2D stays = Enemy(testHero.gameObject);
		leaving = Enemy(testHero.gameObject);
		Engine.Frame();
		leaving.transform.position = new Vector3(0, 40, 0);
		Engine.Frame();
		testHero.Attack1();
		Assert.Equal(5, stays.velocity.x);
		// A slight tilt the other way is no fall.
		testHero.transform.rotation = new Quaternion(0, 0, -0.0436f, 0.999f);
		Engine.Frame();
		Assert.False(testHero.GetComponent<Rigidbody2D>().IsSleeping());
		Frozen(testHero, testHero.Jump);

		Game.Do("key Escape");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds a kinematic body tagged Enemy with a solid box, half a unit to the right of the given
	/// object.
	/// </summary>
	static Rigidbody2D Enemy(GameObject near) {
		GameObject enemy = new GameObject("Rival") { tag = "Enemy" };
		enemy.transform.position = near.transform.position + new Vector3(0.5f, 0, 0);
		Rigidbody2D body = enemy.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		enemy.AddComponent<BoxCollider2D>();
		return body;
	}

	/// <summary>
	/// Builds a runner at height 20 with a body and an animator; two frames run before the script
	/// is returned.
	/// </summary>
	static T Runner<T>() where T : MonoBehaviour {
		GameObject runner = new GameObject(typeof(T).Name);
		runner.transform.position = new Vector3(0, 20, 0);
		runner.AddComponent<Rigidbody2D>();
		runner.AddComponent<Animator>();
		T script = runner.AddComponent<T>();
		Engine.Run(2);
		return script;
	}

	static void Frozen(MonoBehaviour runner, System.Action jump) {
		Rigidbody2D body = runner.GetComponent<Rigidbody2D>();
		// This turn is 45° about z, since eulerAngles takes atan2(0.7071, 0.7071).
		runner.transform.rotation = new Quaternion(0, 0, 0.3827f, 0.9239f);
		Engine.Frame();
		float y = runner.transform.position.y;
		// Once tipped over, the body sleeps and keeps its height for 5 frames; a jump then wakes
		// it with an upward speed above 7.
		Engine.Run(5);
		Assert.True(body.IsSleeping());
		Assert.Equal(y, runner.transform.position.y);
		jump();
		Engine.Frame();
		Assert.False(body.IsSleeping());
		Assert.True(body.velocity.y > 7);
	}
}
