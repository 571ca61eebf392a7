using UnityEngine;

/// <summary>
/// Scrolls the lampposts like CityManager; the scene gives it lamppost blocks of its own.
/// </summary>
public class LamppostManager : CityManager { }
