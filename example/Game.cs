// The host's hands: button presses as a Unity Button's onClick makes them, and game time passing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Game
	{
		public const float FrameTime = 1f / 60f;

		/// <summary>Each public GameManager method a UI button calls, and the buttons that call it.</summary>
		public static readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]> {
			{ "Play", new[] { "playButton", "replayButton" } },
			{ "Shop", new[] { "shopButton" } },
			{ "Back", new[] { "backButton" } },
			{ "SettingsButton", new[] { "settingsButton" } },
			{ "SoundToggle", new[] { "muteButton" } },
			{ "BuyCannonDamage", new[] { "cannonDamageButton" } },
			{ "BuyAmmoCapacity", new[] { "shopOverlay" } },
			{ "BuyBoost", new[] { "shopOverlay" } },
			{ "BuyDualShot", new[] { "shopOverlay" } },
			{ "HomeButton", new[] { "homeButton" } },
			{ "Continue", new[] { "continueWatchAd" } },
			{ "PauseIt", new[] { "pauseButton" } },
			{ "TurnLeft", new[] { "leftTest" } },
			{ "TurnLeftOff", new[] { "leftTest" } },
			{ "TurnRight", new[] { "rightTest" } },
			{ "TurnRightOff", new[] { "rightTest" } },
			{ "Shoot", new[] { "shootButton" } },
			{ "NoShoot", new[] { "shootButton" } },
		};

		/// <summary>Lets game time pass in frames of 1/60 s.</summary>
		public static void Wait (float seconds)
		{
			int frames = Math.Max (1, (int)Math.Round (seconds / FrameTime));
			for (int i = 0; i < frames; i++) {
				Scene.Frame (FrameTime);
			}
		}

		/// <summary>
		/// Runs one typed line: a button's method name, or "wait S". Returns null when done, or a
		/// one-line answer when the line can't be done.
		/// </summary>
		public static string Press (GameManager gm, string line)
		{
			string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds > 0) {
				Wait (seconds);
				return null;
			}
			string[] buttons;
			if (words.Length != 1 || !Buttons.TryGetValue (words [0], out buttons)) {
				return "unknown command '" + line + "': type a button (" + string.Join (", ", Buttons.Keys) + ") or wait S";
			}
			bool shown = buttons.Any (b => {
				GameObject button = Field (gm, b);
				Button ui = button.GetComponent<Button> ();
				return button.activeInHierarchy && (ui == null || ui.interactable);
			});
			if (!shown) {
				return "no " + string.Join (" or ", buttons) + " to press on the screen now";
			}
			typeof (GameManager).GetMethod (words [0]).Invoke (gm, null);
			return null;
		}

		static GameObject Field (GameManager gm, string name)
		{
			object value = typeof (GameManager).GetField (name).GetValue (gm);
			Component c = value as Component;
			return c != null ? c.gameObject : (GameObject)value;
		}
	}
}
