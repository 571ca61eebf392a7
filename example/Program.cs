// The example: the host's part. It loads the scene, reads one button press (or "wait S") a line
// from standard input, and prints what the screen would show after each. The game's log goes to
// standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			// Only the exact pair --seed N changes the seed, read in the invariant culture; any
			// other arguments leave it at 1, and a non-number makes int.Parse throw before the
			// scene exists.
			int seed = args.Length == 2 && args [0] == "--seed" ? int.Parse (args [1], CultureInfo.InvariantCulture) : 1;
			UnityEngine.Random.InitState (seed);
			GameManager gm = GameScene.Build ();
			// One frame passes before the first screen, so Start has run by the time the scene is
			// shown.
			Scene.Frame (Game.FrameTime);
			Console.WriteLine (Show (gm));
			string line;
			while ((line = Console.ReadLine ()) != null) {
				line = line.Trim ();
				// Blank lines and lines starting with # are skipped without being echoed.
				if (line.Length == 0 || line.StartsWith ("#")) {
					continue;
				}
				if (line == "quit") {
					break;
				}
				Console.WriteLine ("> " + line);
				string answer = Game.Press (gm, line);
				// Press gives null when the line was done, and the screen is shown then; otherwise
				// only its one-line answer is printed.
				Console.WriteLine (answer ?? Show (gm));
			}
			return 0;
		}

		/// <summary>What the screen shows: buttons, texts, other UI shown, and where the cars are.</summary>
		public static string Show (GameManager gm)
		{
			List<string> buttons = new List<string> ();
			List<string> texts = new List<string> ();
			List<string> shown = new List<string> ();
			// The canvas is found as the overlay's parent, which holds because BuildUI puts
			// GameOverOverlay directly under it.
			Transform canvas = gm.GameOverOverlay.transform.parent;
			// false leaves out inactive objects and everything below them, so hidden UI is not
			// listed.
			foreach (Transform t in canvas.GetComponentsInChildren<Transform> (false).Where (t => t != canvas)) {
				Text text = t.GetComponent<Text> ();
				Image image = t.GetComponent<Image> ();
				Button button = t.GetComponent<Button> ();
				if (text != null) {
					if (text.enabled && text.text.Length > 0) {
						texts.Add (t.name + " \"" + text.text + "\"");
					}
				} else if (button != null || t.name.ToLower ().Contains ("button")) {
					buttons.Add (t.name + (button != null && !button.interactable ? " (off)" : ""));
				} else if (image != null && image.enabled) {
					shown.Add (t.name + (image.sprite != null ? " (" + image.sprite.name + ")" : ""));
				}
			}
			List<string> lines = new List<string> {
				string.Format (CultureInfo.InvariantCulture, "[{0:F2} s]{1}", Time.time, Time.timeScale == 0f ? " paused" : ""),
				"buttons: " + string.Join (", ", buttons),
				"texts: " + string.Join (", ", texts),
				"shown: " + string.Join (", ", shown),
			};
			List<string> road = new List<string> ();
			// Only scripts under the GameManager's own object are listed, each with x and z to one
			// decimal, such as (x 1.0, z 12.5).
			foreach (Transform t in gm.transform.GetComponentsInChildren<Transform> (false)) {
				if (t.GetComponent<Ferrari> () != null) {
					road.Add ("player " + Where (t));
				} else if (t.GetComponent<BossCar2> () != null) {
					// The boss line takes its hp from bossHPText only while that object itself is
					// active.
					road.Add ("boss " + t.name.Replace ("(Clone)", "") + " " + Where (t) + (gm.bossHPText.activeSelf ? " hp " + gm.bossHPText.GetComponent<Text> ().text : ""));
				} else if (t.GetComponent<Traffic> () != null || t.GetComponent<DoubleDamage> () != null || t.GetComponent<Nade> () != null || t.GetComponent<Coin> () != null) {
					road.Add (t.name.Replace ("(Clone)", "") + " " + Where (t));
				}
			}
			int bullets = gm.transform.GetComponentsInChildren<PlayerBullet> (false).Length;
			if (bullets > 0) {
				road.Add (bullets + " bullets");
			}
			lines.Add ("road: " + string.Join (", ", road));
			return string.Join (Environment.NewLine, lines);
		}

		static string Where (Transform t)
		{
			return string.Format (CultureInfo.InvariantCulture, "(x {0:F1}, z {1:F1})", t.position.x, t.position.z);
		}
	}
}
