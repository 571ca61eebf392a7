using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating damage number spawned from HPPool over a hit.
/// </summary>
public class HPText : MonoBehaviour {

	/// <summary>
	/// A critical hit shows in red with "!" after the number; a normal one in white.
	/// </summary>
	public void crit (bool isCrit, string damage) {
		Text hpText = GetComponent<Text> ();
		if (isCrit) {
			hpText.text = damage + "!";
			hpText.color = Color.red;
		} else {
			hpText.text = damage;
			hpText.color = Color.white;
		}
	}
}
