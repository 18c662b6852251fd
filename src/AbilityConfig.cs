using System.Collections;
using UnityEngine;

/// <summary>
/// Responsible for defining basic data to instance ability useages with
/// </summary>
public abstract class AbilityConfig : ScriptableObject
{
    /// <summary>
    /// Seconds an AI waits before checking again when it holds no power-up.
    /// </summary>
    public static float aiTimeoutDefault = 5f;

    /// <summary>
    /// Visual FX
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// Ability data container
    /// </summary>
    public Ability ability;

    /// <summary>
    /// Toggle sprite
    /// </summary>
    public string spriteName;

    /// <summary>
    /// Ability audio fx
    /// </summary>
    public AudioClip fxAudio;

    /// <summary>
    /// Primary execution interface. Executes ability instance on racer
    /// </summary>
    public abstract IEnumerator Execute(Racer racer, Ability ability);

    public FXHardpoint.ID id = FXHardpoint.ID.AbilityTurbo;
    /// <summary>
    /// Number of uses per Ability. Activate clears the racer's slot when the count reaches zero.
    /// </summary>
    public int charges = 1;
    /// <summary>
    /// After firing, an AI waits a random time between aiTimeoutMin and aiTimeoutMax before its
    /// next power-up check.
    /// </summary>
    public float aiTimeoutMin = 0.5f;
    public float aiTimeoutMax = 1.5f;
}
