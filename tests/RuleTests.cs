// The rules the jobs rest on: pooling, boss hit points and the area boss, double damage, game
// over, and the example's answers to what can't be pressed.
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests check single rules by calling the game directly, for example setting damage with
/// BossShot2, choosing the boss with CarGenerator.Init, or spawning from TinyPool. They then
/// confirm what the buttons and screen show afterwards.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void PooledObjectsComeBackWhicheverPoolTheyAreGivenBackTo ()
	{
		PlayInSafeSpot ();
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 12f);
		BossCar2 first = Boss;
		Assert.Contains ("BossCar2", first.name);
		// 10 damage kills the first boss, which has 10 hit points.
		first.BossShot2 (false, 10);
		Press ("wait 0.6");
		gm.carGenerator.GetComponent<CarGenerator> ().Init (3, false, 0, 0, true);
		WaitFor (() => Boss != null, 12f);
		// The boss that comes back is the same object, so a defeated boss goes back to its pool
		// and is reused.
		Assert.Same (first, Boss);

		Ferrari player = Player;
		GameObject second = TinyPool.Spawn ("PlayerPool", Vector3.zero, Quaternion.identity, Vector3.one);
		Assert.NotNull (second);
		// A second player copy can be spawned, but a third cannot, so the player pool holds two
		// copies.
		Assert.Null (TinyPool.Spawn ("PlayerPool", Vector3.zero, Quaternion.identity, Vector3.one));
		TinyPool.Destroy ("PlayerPool", second);
		Press ("TurnRight");
		WaitFor (() => gm.GameOverOverlay.activeSelf, 10f);
		Press ("Play");
		// After the extra copy is given back, the next run reuses the same player object.
		Assert.Same (player, Player);
	}

	[Fact]
	public void BossHitPointsAreTheBossCountTimesTenAndEveryFifthIsTheAreaBoss ()
	{
		PlayInSafeSpot ();
		CarGenerator generator = gm.carGenerator.GetComponent<CarGenerator> ();
		generator.Init (3, false, 0, 0, false);
		WaitFor (() => Boss != null && gm.bossHPText.activeSelf, 10f);
		Text hp = gm.bossHPText.GetComponent<Text> ();
		Assert.Equal ("30", hp.text);
		Boss.BossShot2 (false, 29);
		// Init with 3 gives 30 hit points; 29 damage leaves 1, and the next 2 damage kill it,
		// scoring 1 and hiding the text.
		Assert.Equal ("1", hp.text);
		Boss.BossShot2 (false, 2);
		Assert.False (gm.bossHPText.activeSelf);
		Assert.Null (Boss);
		Assert.Equal ("1", gm.scoreNumText.text);

		Press ("wait 0.6");
		generator.Init (5, false, 0, 0, false);
		WaitFor (() => Boss != null && gm.bossHPText.activeSelf, 10f);
		Assert.Equal ("50", hp.text);
		// The fifth boss has 50 hit points, is scaled up to 1.8 and is announced as the area boss
		// at a checkpoint.
		Assert.Equal (new Vector3 (1.8f, 1.8f, 1.8f), Boss.transform.localScale);
		Assert.Equal ("AREA BOSS!!", gm.touchStartText.text);
		Assert.NotEmpty (Active<CheckPoint> ());
	}

	[Fact]
	public void TwoDoubleDamagePickupsInARowLeaveTheCannonAtItsOwnDamageWhenTheyEnd ()
	{
		PlayInSafeSpot ();
		for (int i = 0; i < 2; i++) {
			GameObject pickup = TinyPool.Spawn ("DoubleDamagePool", new Vector3 (Player.transform.position.x, 0.9532f, 30), Quaternion.identity, new Vector3 (1.5f, 1, 1.5f));
			WaitFor (() => !pickup.activeSelf, 1f);
			Assert.True (pickup.transform.position.z > 10f);
		}
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 12f);
		Press ("Shoot");
		Text hp = gm.bossHPText.GetComponent<Text> ();
		WaitFor (() => hp.text != "10", 1f);
		// The first hit takes 10 to 9, so the cannon deals 1 again after both pickups have run
		// out.
		Assert.Equal ("9", hp.text);
	}

	[Fact]
	public void GameOverKeepsAHigherBestAndOffersNoContinueBeforeABossIsKilled ()
	{
		PlayerPrefs.SetInt ("best", 5);
		Rebuild ();
		Press ("wait 1", "Play");
		WaitFor (() => gm.GameOverOverlay.activeSelf, 10f);
		Assert.Equal ("best: 5", gm.bestScore.text);
		// A run scoring 0 leaves the saved best of 5 unchanged, both on screen and in PlayerPrefs.
		Assert.Equal (5, PlayerPrefs.GetInt ("best"));
		Assert.False (gm.continueWatchAd.activeInHierarchy);
		Assert.NotNull (Game.Press (gm, "Continue"));
	}

	[Fact]
	public void TheExampleAnswersAnUnknownLineOrAButtonNotOnTheScreenAndGoesOn ()
	{
		string answer = Game.Press (gm, "Jump");
		Assert.StartsWith ("unknown command 'Jump'", answer);
		// The answer to an unknown command is a single line, and the exact answer to a button that
		// is not on the screen is checked next.
		Assert.DoesNotContain ("\n", answer);
		Assert.Equal ("no shootButton to press on the screen now", Game.Press (gm, "Shoot"));
		Press ("Play");
		// The game still plays after both answers.
		Assert.NotNull (Player);
	}
}
