// One test for each job of the game, driven as the example drives it: button presses and game time.
using System.Collections.Generic;
using Example;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test presses the example's buttons and waits in game time, then checks the screen text, the
/// active objects under the GameManager and PlayerPrefs. The shared base class gives every test a
/// fresh title screen, so no test depends on another. Some tests reach into the game directly:
/// CarGenerator.Init chooses which boss comes next, TinyPool.Spawn places an object in the player's
/// lane, and Row reads a scroller's private queue.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void LaunchShowsTheTitleWithEveryPoolMadeAndHidesTheSplashAfterOneSecond ()
	{
		// Only the three title buttons can be pressed at launch, which is why the other tests
		// begin with "Play".
		Assert.Contains ("buttons: playButton, shopButton, settingsButton", Screen);
		// Everything parented to the GameManager at launch, the pooled copies included, so
		// changing how many copies a pool starts with changes this count.
		Assert.Equal (191, gm.transform.childCount);
		Assert.Equal (3, gm.coinHold.transform.childCount);
		Assert.Equal (2, gm.ammoHighlightPosition.transform.childCount);
		// GetComponentsInChildren with false returns only active objects, including the
		// GameManager itself; this one result means every pooled copy starts inactive.
		Assert.Single (Active<Transform> ());
		Assert.True (gm.SplashOverlay.activeSelf);
		Press ("wait 1");
		Assert.False (gm.SplashOverlay.activeSelf);
	}

	[Fact]
	public void PlaySpawnsThePlayerFlashesGoStartsTrafficAndScrollsTheRoad ()
	{
		Press ("wait 1", "Play");
		// The player spawns at x 1.6 and z 15, and the steering and continue tests measure from
		// this point.
		Assert.Equal (new Vector3 (1.6f, 0.4f, 15f), Player.transform.position);
		Assert.True (gm.goImage.activeSelf);
		Assert.True (gm.testCam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay> ().enabled);
		// Row returns blocks front first, so Last is the block at the back of each row.
		Transform[] scenery = { Row (gm.roadManager, "city").Last (), Row (gm.lamppostManager, "city").Last (), Row (gm.buildingsScroll, "cityFarLeft").Last () };
		float[] before = scenery.Select (t => t.position.z).ToArray ();
		Press ("wait 0.1");
		for (int i = 0; i < scenery.Length; i++) {
			// Over 0.1 s every row moved 9 units back in z, so the scenery scrolls at 90 units per
			// second, checked to one decimal.
			Assert.Equal (before [i] - 9f, scenery [i].position.z, 1);
		}
		// The Go image and the screen overlay are gone 0.4 s after Play.
		Press ("wait 0.3");
		Assert.False (gm.goImage.activeSelf);
		Assert.False (gm.testCam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay> ().enabled);
		Assert.Empty (Active<Traffic> ());
		// No traffic appears in the first 0.4 s, but some has appeared 3.4 s after Play.
		Press ("wait 3");
		Assert.NotEmpty (Active<Traffic> ());
		float[] road = Row (gm.roadManager, "city").Select (t => t.position.z).OrderBy (z => z).ToArray ();
		// After sorting by z, each block sits 6 units after the one before, so recycled blocks
		// rejoin the row without a gap or an overlap.
		Assert.All (road.Skip (1).Zip (road, (next, z) => next - z), gap => Assert.Equal (6f, gap, 1));
	}

	[Fact]
	public void TheTurnButtonsSteerWhileHeld ()
	{
		Press ("wait 1", "Play", "TurnLeft", "wait 0.1");
		// Holding left for 0.1 s moves the car from 1.6 to -1.4; the next two checks show it stays
		// put once released and covers 6 units in 0.2 s going right.
		Assert.Equal (-1.4f, Player.transform.position.x, 3);
		Press ("TurnLeftOff", "wait 0.1");
		Assert.Equal (-1.4f, Player.transform.position.x, 3);
		Press ("TurnRight", "wait 0.2", "TurnRightOff", "wait 0.1");
		Assert.Equal (4.6f, Player.transform.position.x, 3);
	}

	[Fact]
	public void ShootFiresBulletsWithShellsUntilReleased ()
	{
		PlayInSafeSpot ();
		Press ("Shoot", "wait 0.5");
		PlayerBullet bullet = Active<PlayerBullet> ().First ();
		float z = bullet.transform.position.z;
		Press ("wait 0.05");
		// In 0.05 s the bullet moved 7.5 units forward, which is 150 units per second.
		Assert.Equal (z + 7.5f, bullet.transform.position.z, 1);
		Assert.InRange (Active<PlayerBullet> ().Length, 2, 10);
		Assert.NotEmpty (Active<BulletShell> ());
		Press ("NoShoot", "wait 2.5");
		// 2.5 s after release, every bullet and shell has gone back to its pool.
		Assert.Empty (Active<PlayerBullet> ());
		Assert.Empty (Active<BulletShell> ());
	}

	[Fact]
	public void TrafficGoesBackToItsPoolsPastThePlayerAndAheadAfterACrash ()
	{
		Press ("wait 1", "Play", "wait 4.5");
		// The car on the left side with the smallest z, chosen so it passes the player without
		// hitting the car in the safe spot.
		Traffic car = Active<Traffic> ().Where (t => t.transform.position.x < 0).OrderBy (t => t.transform.position.z).First ();
		WaitFor (() => !car.gameObject.activeSelf, 3f);
		// It went inactive at z below 10, which is behind the player at z 15, so passed traffic
		// goes back to its pool.
		Assert.True (car.transform.position.z < 10f);
		// The player never moves here, so something eventually hits it and the run ends.
		WaitFor (() => gm.GameOverOverlay.activeSelf, 10f);
		Press ("wait 3");
		Assert.Empty (Active<Traffic> ());
	}

	[Fact]
	public void ABossComesAfterTwoCarsStopsLocksOnAndDodges ()
	{
		PlayInSafeSpot ();
		WaitFor (() => Boss != null && gm.bossHPText.activeSelf, 8f);
		Assert.Equal ("10", gm.bossHPText.GetComponent<Text> ().text);
		HashSet<float> lanes = new HashSet<float> ();
		// The lane is recorded each frame until the boss stops, and more than one lane means it
		// dodged.
		WaitFor (() => { lanes.Add (Boss.transform.position.x); return !gm.bossStop.activeSelf; }, 8f);
		Assert.True (lanes.Count > 1);
		float stop = Boss.transform.position.z;
		WaitFor (() => !Boss.rearCollider.activeSelf, 3f);
		Press ("wait 1");
		Assert.Equal (stop, Boss.transform.position.z, 1);
		// The boss stops less than 12 units in front of the player and holds that z for at least 1
		// s after its rear collider turns off.
		Assert.True (stop - Player.transform.position.z < 12f);
		// A red target image (r above 0.9, g below 0.1) is how the lock-on shows.
		Assert.True (gm.targetTextObj.GetComponent<Image> ().color.r > 0.9f && gm.targetTextObj.GetComponent<Image> ().color.g < 0.1f);
	}

	[Fact]
	public void ALaterBossThrowsMolotovsThatEndTheRun ()
	{
		PlayInSafeSpot ();
		// The first argument of Init sets the next boss, and 6 gives 60 hit points, as the rule
		// tests show with 3 and 5.
		gm.carGenerator.GetComponent<CarGenerator> ().Init (6, false, 0, 0, false);
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 10f);
		Assert.Equal ("60", gm.bossHPText.GetComponent<Text> ().text);
		WaitFor (() => Active<Molotov> ().Any (), 4f);
		// The car steers into the molotov's lane so that it hits the car.
		SteerTo (Active<Molotov> ().Single ().transform.position.x);
		WaitFor (() => Player.explodedFerrari.activeSelf, 2f);
		Assert.True (Vector3.Distance (Active<Molotov> ().Single ().transform.position, Player.transform.position) < 3f);
		WaitFor (() => gm.GameOverOverlay.activeSelf, 2f);
	}

	[Fact]
	public void ShootingABossDownScoresSavesCoinsLeavesAWreckAndSendsTheNext ()
	{
		PlayInSafeSpot ();
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 12f);
		Press ("Shoot");
		WaitFor (() => Boss == null, 3f);
		Assert.Equal ("1", gm.scoreNumText.text);
		// One boss kill scores 1 and saves 5 coins to PlayerPrefs straight away.
		Assert.Equal (5, PlayerPrefs.GetInt ("coins"));
		Assert.NotEmpty (Active<BossDead> ());
		Assert.NotEmpty (Active<BossExplode> ());
		Assert.False (gm.bossHPText.activeSelf);
		Press ("NoShoot");
		WaitFor (() => Boss != null && gm.bossHPText.activeSelf, 6f);
		// The second boss has 20 hit points, 10 more than the first.
		Assert.Equal ("20", gm.bossHPText.GetComponent<Text> ().text);
	}

	[Fact]
	public void TheDoubleDamagePickupDoublesTheCannonAndADroppedCoinIsCollected ()
	{
		PlayInSafeSpot ();
		// A coin is placed in the player's lane at z 30 so that it reaches the car within a
		// second.
		GameObject coin = TinyPool.Spawn ("CoinPool", new Vector3 (Player.transform.position.x, 1.4f, 30), Quaternion.Euler (0, 0, 0), new Vector3 (0.25f, 0.25f, 0.25f));
		WaitFor (() => !coin.activeSelf, 1f);
		Assert.NotEmpty (Active<CoinPick> ());
		WaitFor (() => Active<DoubleDamage> ().Any (), 8f);
		Press ("wait 0.1", "TurnLeft", "wait 0.17", "TurnLeftOff");
		DoubleDamage pickup = Active<DoubleDamage> ().Single ();
		WaitFor (() => !pickup.gameObject.activeSelf, 1f);
		// The pickup went inactive before it reached z 10, so the car collected it rather than
		// driving past it.
		Assert.True (pickup.transform.position.z > 10f);
		Color doubled;
		ColorUtility.TryParseHtmlString ("#FF6565FF", out doubled);
		Assert.Equal (doubled, gm.mainLight.color);
		Press ("TurnRight", "wait 0.17", "TurnRightOff");
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 5f);
		Press ("Shoot");
		WaitFor (() => gm.bossHPText.GetComponent<Text> ().text != "10", 1f);
		// The boss goes from 10 to 8 on the first hit, so the doubled cannon deals 2.
		Assert.Equal ("8", gm.bossHPText.GetComponent<Text> ().text);
	}

	[Fact]
	public void ACrashEndsTheRunWithScoreAndSavedBest ()
	{
		Press ("wait 1", "Play");
		// A truck in the player's lane at z 40 is sure to crash into it.
		GameObject truck = TinyPool.Spawn ("TruckFixPool", new Vector3 (Player.transform.position.x, 1.72f, 40), Quaternion.identity, new Vector3 (1.1f, 1.1f, 1.4f));
		WaitFor (() => Player.explodedFerrari.activeSelf, 10f);
		Assert.NotEmpty (Active<BossExplode> ());
		// While the car burns, pause is the only button on the screen.
		Assert.Contains ("buttons: pauseButton", Screen);
		WaitFor (() => gm.GameOverOverlay.activeSelf, 1.1f);
		Assert.Contains ("buttons: replayButton, homeButton", Screen);
		Assert.Equal ("score: 0", gm.currentScore.text);
		Assert.Equal ("best: 0", gm.bestScore.text);
		Assert.Empty (Active<Ferrari> ());
		Assert.False (truck.activeSelf);
		// When the run ends, the truck goes back to its pool inactive and kinematic, so it no
		// longer moves.
		Assert.True (truck.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void AfterABossKillTheRunCanContinueOnceThenGoHomeAndReplay ()
	{
		PlayInSafeSpot ();
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 12f);
		Press ("Shoot");
		WaitFor (() => Boss == null, 3f);
		Press ("NoShoot", "TurnRight");
		WaitFor (() => gm.GameOverOverlay.activeSelf, 10f);
		// A continue is offered because a boss was killed in this run, and the best of 1 is
		// already saved.
		Assert.True (gm.continueWatchAd.activeInHierarchy);
		Assert.Equal (1, PlayerPrefs.GetInt ("best"));
		Press ("wait 3", "Continue");
		Assert.Equal ("1", gm.scoreNumText.text);
		// Continuing keeps the score and puts the car back at its starting point.
		Assert.Equal (new Vector3 (1.6f, 0.4f, 15f), Player.transform.position);
		Press ("wait 2.4");
		Assert.Empty (Active<Traffic> ());
		Press ("wait 0.2");
		// After a continue, traffic stays away for more than 2.4 s and appears by 2.6 s.
		Assert.NotEmpty (Active<Traffic> ());
		WaitFor (() => gm.GameOverOverlay.activeSelf, 20f);
		// The second game over offers no continue, because only one is allowed per run.
		Assert.False (gm.continueWatchAd.activeInHierarchy);
		Press ("HomeButton");
		Assert.Contains ("buttons: playButton, shopButton, settingsButton", Screen);
		Press ("Play");
		// Going home and playing again starts the score at 0.
		Assert.Equal ("0", gm.scoreNumText.text);
		Assert.NotNull (Player);
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeLetsItRunOn ()
	{
		PlayInSafeSpot ();
		Press ("wait 4");
		Traffic car = Active<Traffic> ().First ();
		float z = car.transform.position.z;
		Press ("PauseIt", "wait 2");
		// While paused, the car's z did not change at all over 2 s.
		Assert.Equal (z, car.transform.position.z);
		Assert.Contains ("paused", Screen);
		Press ("PauseIt", "wait 0.1");
		Assert.True (car.transform.position.z < z);
	}

	[Fact]
	public void TheShopSellsCannonDamageAndSavesItsValues ()
	{
		PlayerPrefs.SetInt ("coins", 25);
		// PlayerPrefs is read at launch, so the game is rebuilt after the coins are set.
		Rebuild ();
		Press ("Shop");
		Assert.Equal ("money: 25", gm.shopCoins.text);
		Press ("BuyCannonDamage");
		Assert.Equal ("money: 15", gm.shopCoins.text);
		Assert.True (gm.cannonDamageButton.interactable);
		Press ("BuyCannonDamage");
		Assert.Equal ("money: 5", gm.shopCoins.text);
		// Two upgrades at 10 coins each reach the limit, and the button then turns off.
		Assert.False (gm.cannonDamageButton.interactable);
		// Once the button is off the example refuses the press and returns an answer instead of
		// null.
		Assert.NotNull (Game.Press (gm, "BuyCannonDamage"));
		Press ("BuyAmmoCapacity", "BuyBoost", "BuyDualShot");
		// Two purchases raised the cannon damage from 1 to 3, and a rebuild shows that the value
		// was saved.
		Assert.Equal (3, PlayerPrefs.GetInt ("cannonDamage"));
		Assert.Equal (6, PlayerPrefs.GetInt ("ammoCapacity"));
		Assert.Equal (0.19f, PlayerPrefs.GetFloat ("turboBoost"), 4);
		Assert.Equal (1, PlayerPrefs.GetInt ("dualShot"));
		Assert.Equal (-11, PlayerPrefs.GetInt ("coins"));
		Press ("Back");
		Assert.Contains ("buttons: playButton, shopButton, settingsButton", Screen);
		Rebuild ();
		Press ("Shop");
		Assert.Equal ("cannon damage: 3", gm.upgradeText1.text);
	}

	[Fact]
	public void SettingsMuteTheSoundAndShowTheCredits ()
	{
		Press ("SettingsButton");
		Assert.Contains ("buttons: backButton, muteButton", Screen);
		Assert.True (gm.fullCredits.enabled);
		Press ("SoundToggle");
		Assert.All (gm.GetComponents<AudioSource> (), a => Assert.Equal (0f, a.volume));
		Press ("SoundToggle");
		// The toggle sets every AudioSource on the GameManager to 0 and then back to 0.5.
		Assert.All (gm.GetComponents<AudioSource> (), a => Assert.Equal (0.5f, a.volume));
		Press ("Back");
		Assert.False (gm.fullCredits.enabled);
		Assert.Contains ("buttons: playButton, shopButton, settingsButton", Screen);
	}

	[Fact]
	public void EffectsAndSceneryRunTheirTimersAndGoBack ()
	{
		PlayInSafeSpot ();
		WaitFor (() => Boss != null && !gm.bossStop.activeSelf, 12f);
		Press ("Shoot");
		WaitFor (() => Boss == null, 3f);
		Press ("NoShoot");
		Assert.NotEmpty (Active<BossExplode> ());
		Assert.NotEmpty (Active<BossParticles> ());
		Assert.NotEmpty (Active<BossDead> ());
		Press ("wait 0.6");
		// The explosion and particles last under 0.6 s, shells under 2.1 s, and the wreck between
		// 2.1 s and 4.2 s.
		Assert.Empty (Active<BossExplode> ());
		Assert.Empty (Active<BossParticles> ());
		Press ("wait 1.5");
		Assert.Empty (Active<BulletShell> ());
		Assert.NotEmpty (Active<BossDead> ());
		Press ("wait 2.1");
		Assert.Empty (Active<BossDead> ());
		// Road blocks always stay between z -20 and 120, because they are recycled rather than
		// scrolling away.
		Assert.All (Row (gm.roadManager, "city"), block => Assert.InRange (block.position.z, -20f, 120f));
	}

	/// <summary>The blocks of a scrolling manager's row, front first.</summary>
	static Queue<Transform> Row (GameObject manager, string row)
	{
		// Single requires the manager to carry exactly one script, and reflection reads its
		// private queue by field name, so renaming the field breaks these tests.
		MonoBehaviour scroller = manager.GetComponents<MonoBehaviour> ().Single ();
		return (Queue<Transform>)scroller.GetType ().GetField (row, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (scroller);
	}
}
