/*
 * Base for human input sources: it starts hidden and disabled, is enabled by the race-start event,
 * then binds to whichever racer is the player and, on each unpaused frame, lets the subclass write
 * input before clamping steer and thrust to -1..1.
 */
using UnityEngine;

public abstract class PlayerControls : BaseControls {
	protected Racer player;

	public void ActivateAbility() {
		player.ActivateAbility();
	}

	protected abstract void UpdateInput();

    protected virtual void OnAwake() {

    }

	void Awake() {
        gameObject.SetActive(false);
        enabled = false;
        // This static subscription lasts until OnDestroy, so race start can re-enable the
        // component while it is disabled.
        RaceController.OnRaceStart += OnRaceStart;
        OnAwake();
    }
    
    void OnDestroy() {
        RaceController.OnRaceStart -= OnRaceStart;
    }

    private void OnRaceStart(RaceController raceController) {
        enabled = true;
    }

    new void OnEnable() {
        base.OnEnable();
        RaceController.OnPlayerSpawned += OnPlayerSpawned;
        RaceController.OnPlayerDestroyed += OnPlayerDestroyed;

        // Covers a player that spawned before this component was enabled.
        if(RaceController.Instance.Player)
            OnPlayerSpawned(RaceController.Instance.Player);
    }

    void OnDisable() {
        RaceController.OnPlayerSpawned -= OnPlayerSpawned;
        RaceController.OnPlayerDestroyed -= OnPlayerDestroyed;

        if(player != null)
            player.DeregisterInput(this);
    }

    void OnPlayerSpawned(Racer racer) {
        player = racer;
        player.RegisterInput(this);
    }

    void OnPlayerDestroyed(Racer racer) {
        if(player != null)
            player.DeregisterInput(this);
        player = null;
    }

	void Update () {
        if(RaceController.Instance.IsPaused) {
            return;
        }

        UpdateInput();

        inputSteer = Mathf.Clamp(inputSteer, -1, 1);
        inputThrust = Mathf.Clamp(inputThrust, -1, 1);
	}
}
