/*
 * Spinning pickup that adds one soft currency unit and hides itself when collected.
 */
using UnityEngine;

public class Coin : Collectable
{
	private Transform cachedTransform;
	private Vector3 rotation;
	
	void Awake()
	{
		base.Awake();
		cachedTransform = transform;
		rotation = new Vector3(0,0,1);
	}
	
	void Update()
	{
		// Turns 360 degrees per second about the local Y axis.
		cachedTransform.Rotate(0,360 * Time.deltaTime,0);
	}
	
	protected override void Collect (Racer racer)
	{		
		base.Collect (racer);
        ProfileManager.AddSoftCurrency(1);
		// Deactivating stops further triggers until something re-enables the coin.
		gameObject.SetActive(false);
	}
}
