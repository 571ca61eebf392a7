// Stand-in for the Standard Assets image effect ScreenOverlay (UnityStandardAssets.ImageEffects):
// a camera effect, so here only a Behaviour that the scripts switch on and off through enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ScreenOverlay : MonoBehaviour
	{
	}
}
