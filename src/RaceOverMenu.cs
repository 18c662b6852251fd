using UnityEngine;

/// <summary>
/// The menu of the race HUD shown when the race is over.
/// </summary>
public class RaceOverMenu : MonoBehaviour
{
}
