// The scene built through the example's own code, PlayerPrefs in a file of the tests' own, Random
// seeded: each test starts from the same title screen. The engine is shared state, as in Unity,
// so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameManager gm;

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "game-tests-playerprefs.txt"));
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
		Debug.quiet = true;
		Rebuild ();
	}

	/// <summary>A new launch of the game, with what PlayerPrefs holds.</summary>
	protected void Rebuild ()
	{
		gm = GameScene.Build ();
		Scene.Frame (Game.FrameTime);
	}

	/// <summary>A button press or "wait S", as typed into the example; it must be possible now.</summary>
	protected void Press (params string[] lines)
	{
		foreach (string line in lines) {
			Assert.Null (Game.Press (gm, line));
		}
	}

	/// <summary>The active objects under the GameManager (where the pools are) carrying T.</summary>
	protected T[] Active<T> ()
	{
		return gm.GetComponentsInChildren<T> (false);
	}

	protected Ferrari Player { get { return Active<Ferrari> ().Single (); } }

	protected BossCar2 Boss { get { return Active<BossCar2> ().SingleOrDefault (); } }

	protected string Screen { get { return Program.Show (gm); } }

	/// <summary>Play, then sit between lanes 2 and 3, where no traffic reaches the car.</summary>
	protected void PlayInSafeSpot ()
	{
		Press ("wait 1", "Play", "TurnLeft", "wait 0.05", "TurnLeftOff");
	}

	/// <summary>Waits, a frame at a time, until the condition holds; fails after the time given.</summary>
	protected void WaitFor (Func<bool> condition, float seconds)
	{
		for (float t = 0; !condition (); t += Game.FrameTime) {
			Assert.True (t < seconds, "still waiting after " + seconds + " s:\n" + Screen);
			Scene.Frame (Game.FrameTime);
		}
	}

	/// <summary>Steers with the buttons until the car is within reach of the given x.</summary>
	protected void SteerTo (float x)
	{
		string turn = Player.transform.position.x > x ? "TurnLeft" : "TurnRight";
		Press (turn);
		WaitFor (() => Math.Abs (Player.transform.position.x - x) < 0.6f, 1f);
		Press (turn + "Off");
	}
}
