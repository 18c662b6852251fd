/*
 * Base for trigger pickups on the track. OnTriggerEnter finds a racer among the other collider's
 * parents and checks both the current race controller state against raceStateMask and whether the
 * racer kind, player or AI, is allowed by collectionMask. Allowed racers either collect at once
 * or, for magnetic items, through FollowRacer, which pulls the item to the racer before
 * collecting. Collect plays the pickup sound and tells the racer; subclasses override it and call
 * the base first.
 */
using UnityEngine;
using System.Collections;

public class Collectable : MonoBehaviour 
{
	[System.Flags]
	protected enum CollectionMask { Player = 1, AI = 2 }
	[EnumFlags]
	[SerializeField] protected CollectionMask collectionMask = CollectionMask.Player;
    [SerializeField, EnumFlags] protected RaceControllerState raceStateMask = RaceControllerState.Racing;
	public bool isMagnetic = false;
	public string collectSoundGroup;
	public float collectionRadius = 1;
	public float magnetSpeed = 1;
	public AnimationCurve magScaleCurve = AnimationCurve.Linear(0,1,1,1);
	
    protected virtual void Awake()
    {
        // Forces the collider to be a trigger so racers pass through rather than bounce off.
        if (collider != null)
        {
            collider.isTrigger = true;
        }
    }

	void OnTriggerEnter(Collider other)
	{		
		Racer racer = other.FindComponentInParents<Racer>();

        // Nothing is collected outside the race states in raceStateMask, for example before the
        // race starts.
        if (raceStateMask.HasFlag(RaceController.Instance.state) && racer)
        {
            if (racer.isPlayer && collectionMask.HasFlag(CollectionMask.Player))
            {
                if (isMagnetic)
                    StartCoroutine(FollowRacer(racer));
                else
                    Collect(racer);
            }

            // Exclusive with the player branch since a racer is either player or not, so at most
            // one branch runs.
            if (!racer.isPlayer && collectionMask.HasFlag(CollectionMask.AI))
            {
                if (isMagnetic)
                    StartCoroutine(FollowRacer(racer));
                else
                    Collect(racer);
            }
        }
	}
	
	protected virtual void Collect(Racer racer)
	{
		// Sound plays only for the player, and only when collectSoundGroup is not empty; the group
		// played is always the coin collect group.
		if(!string.IsNullOrEmpty(collectSoundGroup) && racer.isPlayer)
		{
			AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.fx_coin_collect);
		}
		racer.Collect(this);
	}
	
	/// <summary>
	/// Pulls the item toward the racer over magnetSpeed seconds, used as a duration, then collects
	/// it.
	/// </summary>
	protected IEnumerator FollowRacer(Racer racer)
	{
		// Disabling the collider stops the trigger from starting a second pull while this one
		// runs.
		collider.enabled = false;
		Transform targetTransform = racer.transform;
		Transform localTransform = transform;
		float targetDistance = collectionRadius*collectionRadius;
		Vector3 velocity = Vector3.zero;
		float elapsedTime = 0;
		while(elapsedTime < magnetSpeed)
		{
			elapsedTime += Time.smoothDeltaTime;
			float t = elapsedTime.PercentageOf(magnetSpeed);
			localTransform.localScale = Vector3.one * magScaleCurve.Evaluate(t);
			// Lerping from the current position with a rising fraction closes the gap faster each
			// frame, ending on the racer when the fraction reaches its end.
			localTransform.position = Vector3.Lerp(localTransform.position, targetTransform.position, t);
			yield return null;
		}
		
		Collect(racer);
	}
}
