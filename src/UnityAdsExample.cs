using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; the Start body is empty.
/// </summary>
public class UnityAdsExample : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }
}
