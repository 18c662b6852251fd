/*
 * Groups an effect's particle systems with the BaseTransition components on the same object so
 * callers can drive them together: Awake collects the transitions, SetTime and SetColor pass
 * values to each one, and Show and Hide switch the object and its emission on and off.
 */
using UnityEngine;
using System.Collections.Generic;

public class FXController : MonoBehaviour {
	public List<ParticleSystem> particleSystems;
    public List<ParticleSystem> particleBursts;
    public MonoBehaviour projectile;

    private BaseTransition[] transitions;

	void Awake () {
        transitions = this.GetComponents<BaseTransition>();
	}

    /// <summary>
    /// Matches the exact runtime type, so a subclass of T is not found; returns the first match or
    /// null.
    /// </summary>
    public T GetTransition<T>() where T : BaseTransition {
        foreach(BaseTransition transition in transitions) {
            if(transition.GetType() == typeof(T)) {
                return (T)transition;
            }
        }

        return null;
    }

    public List<T> GetTransitions<T>() where T : BaseTransition {
        List<T> results = new List<T>();
        foreach(BaseTransition transition in transitions) {
            if(transition.GetType() == typeof(T)) {
                results.Add((T)transition);
            }
        }

        return results;
    }

    public void SetTime(float t) {
        // Before Awake has run there are no transitions, and the call does nothing.
        if(transitions == null)
            return;

        foreach(BaseTransition transition in transitions) {
            transition.SetTime(t);
        }
    }

	public void SetColor(Color c) {
        if(transitions == null)
            return;

        foreach(BaseTransition transition in transitions) {
            transition.SetColor(c);
        }

        // Burst systems also take the color as their start color; the continuous systems are not
        // recolored here.
        foreach(ParticleSystem burst in particleBursts) {
            burst.startColor = c;
        }
	}

    public void Show() {
        gameObject.SetActive(true);
        foreach(ParticleSystem ps in particleSystems) {
            ps.enableEmission = true;
        }
        foreach(ParticleSystem ps in particleBursts) {
            ps.Play(true);
        }

        if(projectile != null)
            projectile.gameObject.SetActive(true);
    }

    /// <summary>
    /// Bursts and the projectile object are not touched here; null entries are logged and skipped.
    /// </summary>
    public void Hide() {
        gameObject.SetActive(false);
        foreach(ParticleSystem ps in particleSystems) {
            if(ps == null) {
                Debug.LogError("Null particle system in" + gameObject.name);
            } else {
                ps.enableEmission = false;
            }
        }
    }
}
