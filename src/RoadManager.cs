using UnityEngine;

/// <summary>
/// Scrolls the road like CityManager; the scene gives it road blocks of its own.
/// </summary>
public class RoadManager : CityManager { }
