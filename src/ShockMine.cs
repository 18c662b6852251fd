using System.Collections;
using UnityEngine;

/// <summary>
/// A mine left on the track by the shock ability. The first racer to touch it once it is armed is
/// stunned and the mine goes off; a projectile can set it off, and it goes off by itself after its
/// duration. It comes from the race pool and goes back there after the blast.
/// </summary>
public class ShockMine : MonoBehaviour
{
	public float stunPower = 0.5f;
	/// <summary>
	/// Seconds before the mine can be touched, so the racer that dropped it flies clear first.
	/// </summary>
	public float armDelay = 0.25f;
	/// <summary>
	/// Seconds the armed mine lies on the track.
	/// </summary>
	public float duration = 10f;
	public GameObject mineObject;
	public ParticleSystem explosion;

	private bool detonated;

	/// <summary>
	/// Spawned or reused: it starts unarmed, whole and live.
	/// </summary>
	void OnEnable()
	{
		detonated = false;
		collider.enabled = false;
		mineObject.SetActive(true);
		StartCoroutine(Arm());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator Arm()
	{
		yield return new WaitForSeconds(armDelay);
		collider.enabled = true;
		yield return new WaitForSeconds(duration);
		Detonate();
	}

	void OnTriggerEnter(Collider c)
	{
		Racer racer = c.transform.FindComponentInParents<Racer>();
		if (racer != null && !detonated)
		{
			racer.ApplyStun(stunPower);
			Detonate();
		}
	}

	/// <summary>
	/// Only the first call has any effect. Recycling waits for the blast to finish.
	/// </summary>
	public void Detonate()
	{
		if (detonated)
			return;

		StopAllCoroutines();
		detonated = true;
		collider.enabled = false;
		mineObject.SetActive(false);
		explosion.Play(true);
		RaceController.Instance.instanceGroup.Recycle(gameObject, explosion.duration + 0.1f);
	}
}
