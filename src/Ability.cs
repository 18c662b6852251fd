using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runtime use of an AbilityConfig. It holds the remaining charges and the spawned FX instance, and
/// runs the config's Execute as a coroutine on the racer.
/// </summary>
[Serializable]
public class Ability
{
    /// <summary>
    /// Callback for on complete of ability execution
    /// </summary>
    [HideInInspector]
    public Action callback;

    /// <summary>
    /// Prefab spawned when interacting with this ability through the instancing manager
    /// </summary>
    public GameObject prefab;

    public int charges;

    public Ability(AbilityConfig config)
    {
        // A null config is logged but not returned from, so config.charges then throws.
        if (config == null)
        {
            Debug.LogError("Null Config!");
        }

        this.config = config;
        charges = config.charges;

        if (prefab == null)
        {
            prefab = config.prefab;
        }
    }

    /// <summary>
    /// When spawned, the fx controller holds references to all the relevant events
    /// that this ability has can control
    /// </summary>
    public FXController fxController { get; private set; }
    public GameObject instance { get; private set; }

    /// <summary>
    /// Centralized data / reference center
    /// </summary>
    public AbilityConfig config { get; private set; }

    private float time;


    public void SetTime(float time)
    {
        fxController.SetTime(time);
    }

    public void SetColor(Color color)
    {
        fxController.SetColor(color);
    }

    public bool Activate(Racer racer, Action onComplete)
    {
        if (!ValidateExecutionState(racer, this))
        {
            Debug.LogError("Execution State is invalid");
            return false;
        }

        // Spending the last charge clears the racer's power-up slot before the effect runs. The
        // running coroutine still holds this Ability.
        charges--;
        if (charges <= 0)
        {
            racer.config.ClearPowerupAbility();
        }

        // Store callback
        callback = onComplete;

        // Call & forget coroutine, we need to return this method 
        // so we know ability isnt still executing before clearing
        // active ability reference
        racer.StartCoroutine(ActivateAbility(racer));

        return true;
    }


    /// <summary>
    /// Runs the effect without validation or spending a charge. It uses whichever callback the last
    /// Activate stored.
    /// </summary>
    public void ApplyEffect(Racer racer)
    {
        racer.StartCoroutine(ActivateAbility(racer));
    }

    private IEnumerator ActivateAbility(Racer racer)
    {
        // yield till we're done
        yield return racer.StartCoroutine(config.Execute(racer, this));

        // Call callback if we have one
        if (callback != null)
        {
            callback();
        }
    }

    public bool ValidateExecutionState(Racer racer, Ability ability)
    {
        if (racer == null)
        {
            Debug.LogError("Null Racer!");
            return false;
        }

        if (racer.config == null)
        {
            Debug.LogError("Null Racer Config!");
            return false;
        }

        if (racer.engine == null)
        {
            Debug.LogError("Null Racer Engine!");
            return false;
        }

        if (ability == null)
        {
            Debug.LogError("Null Ability!");
            return false;
        }

        if (ability.config == null)
        {
            Debug.LogError("Null Ability Config!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Encapsulates how to make the abiltiy visible / ready to be activated 
    /// </summary>
    /// <param name="parent">Where to spawn / move this ability instance in the scene</param>
    public void Show(Transform parent, bool shareInstances = true)
    {
        if (prefab == null && config == null)
        {
            Debug.LogError("Null Config or Prefab!");
            return;
        }

        // Create
        if (instance == null || !shareInstances)
        {
            Spawn(parent);
        }

        if (fxController == null)
        {
            Debug.LogError("Null FX Controllers!");
            return;
        }

        fxController.Show();
    }

    /// <summary>
    /// Safely hides, and aligns to position, parent
    /// </summary>
    public void Hide(Transform parent, bool destroyInstance = false)
    {
        // Spawns an instance if there is none, so that fxController exists to hide.
        if (instance == null)
        {
            Spawn(parent);
        }

        if (fxController == null)
        {
            Debug.LogError("Null Toggles!");
            return;
        }

        fxController.Hide();

        if (destroyInstance)
        {
            RaceController rc = RaceController.Instance;

            if (rc == null)
            {
                Debug.LogError("Null Race Controller!");
            }

            rc.instanceGroup.Recycle(instance);
            instance = null;
        }
    }

    public Ability Copy()
    {
        if (config == null)
        {
            Debug.LogError("Null Config!");
            return null;
        }

        // The copy starts with config.charges, not with this instance's remaining charges.
        return new Ability(config);
    }

    #region Properties and Helpers

    public bool IsVisible
    {
        get
        {
            if (instance == null)
            {
                return false;
            }

            if (fxController == null)
            {
                return false;
            }

            return fxController.gameObject.activeInHierarchy;
        }
    }
    #endregion Properties and Helpers

    #region Unity Event Functions

    private void Spawn(Transform parent)
    {
        RaceController rc = RaceController.Instance;
        // Without a RaceController nothing spawns, and the caller then finds fxController null.
        if (instance == null && rc != null)
        {
            if (prefab == null && config != null)
            {
                prefab = config.prefab;
            }
            instance = rc.instanceGroup.Spawn(prefab);
            fxController = instance.GetComponent<FXController>();
            instance.transform.parent = parent;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localRotation = Quaternion.identity;
        }
    }

    #endregion
}
