/*
 * Manages a ring of pickup objects placed along a looping track, showing and hiding them all at
 * once, one by one over a time, or by index. Indices wrap modulo count so callers can walk past
 * either end of the ring. GetItemDistance gives each item's distance along the track, spacing
 * count items evenly over distance after start and adding whole track lengths for wrapped indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CollectionSpawner : MonoBehaviour 
{
	[SerializeField] public GameObject[] items;
	public float start = 0f;
	[Range(1,10)]
	public int count = 1;
	public float distance = 500;
	public bool activeOnAwake = true;
	
	public void Show(float animationTime = 0f)
	{
		// Near-zero times show everything at once; otherwise items are hidden first and revealed
		// one at a time.
		if(animationTime < float.Epsilon)
		{
			foreach(GameObject item in items)
			{
				item.SetActive(true);
			}
			return;
		}
		
		foreach(GameObject item in items)
		{
			item.SetActive(false);
		}
		// Run on the race controller rather than this object.
		RaceController.Instance.StartCoroutine(AnimateItems(animationTime, true));
	}
	
	public void Show(int index, int count)
	{
		// Shows count consecutive items from index, wrapping; index 3, count 2 with count 4 shows
		// items 3 and 0.
		int maxIndex = index+count;
		while(index < maxIndex)
		{
			Show (index);
			index++;
		}
	}
	
	public void Show(int index)
	{
		// Wraps into 0..count-1; with count 4, -1 becomes 3 and 9 becomes 1.
		while(index < 0)
		{
			index += count;
		}
		
		while(index >= count)
		{
			index-=count;
		}
		
		items[index].SetActive(true);
	}

	public void Hide(int index)
	{
		while(index < 0)
		{
			index += count;
		}
		
		while(index >= count)
		{
			index-=count;
		}
		
		items[index].SetActive(false);
	}
	
	/// <summary>
	/// With start 0, distance 500 and count 5 items sit 100 apart, so index 2 gives 300; index -1
	/// wraps to 4 and subtracts one track length, giving 500 minus trackLength.
	/// </summary>
	public float GetItemDistance(int index)
	{
		float extra = 0f;
		while (index < 0) 
		{
			index += count;
			extra-=Track.Instance.trackLength;
		}
		
		while (index >= count)
		{
			index-=count;
			extra+=Track.Instance.trackLength;
		}
		return start + (distance / count) * (index+1) + extra;
	}
	
	IEnumerator AnimateItems(float animationTime, bool isVisible)
	{
		// Spreads the time evenly: 2 seconds over 4 items switches one every half second, the last
		// one half a second before the coroutine ends.
		float interval = animationTime/items.Length;
		for(int i = 0; i < items.Length; i++)
		{
			items[i].SetActive(isVisible);
			yield return new WaitForSeconds(interval);
		}
	}
	
	public void Hide(float animationTime = 0f)
	{
		if(animationTime < float.Epsilon)
		{
			foreach(GameObject item in items)
			{
				item.SetActive(false);
			}
		}
		else
		{
			StartCoroutine(AnimateItems(animationTime, false));
		}
	}
}
