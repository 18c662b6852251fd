/*
 * Builds a ring of vehicle slots, one per vehicle and variant in the active, locked and old
 * vehicle classes, and spins a panel pivot between them to choose the active vehicle. LoadData
 * destroys any previous slots, rebuilds the list, snaps to the profile's saved vehicle or the
 * class default, and spaces the slots evenly by angle. Next and Prev start a timed transition that
 * sets the active vehicle and saves it to the profile at once. Update then eases panelSlot's yaw
 * along transitionCurve and commits the new index when the curve reaches 1. Listeners learn of
 * changes through onChange.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlaneCarrossel : MonoBehaviour
{

	public PlaneCarrosselSlot slotPrefab;
	public PlaneCarrosselSlot panelSlot;
	public Transform carrosselPivot;
	public Transform cameraPivot;
	public Transform cameraArm;
	public AnimationCurve transitionCurve;
	public Material lockedTexture;

	public float speed = 0.5f;

	public event Action onChange;

	[HideInInspector]
	float? transitionStartTime;

	List<PlaneCarrosselSlot> slots;

	/// <summary>
	/// Both getters load the slots on demand, so they work before Start. They read the slot at
	/// index, which still holds the previous slot until a transition finishes.
	/// </summary>
	public VehicleHangerController current
	{
		get
		{
			if (slots == null)
			{
				LoadData();
			}
			return slots[index].controller.GetComponent<VehicleHangerController>();
		}
	}

	public Vehicle currentVehicle
	{
		get
		{
			if (slots == null)
			{
				LoadData();
			}
			return slots[index].controller.vehicle;
		}
	}

	public bool isTransitioning
	{
		get { return transitionStartTime != null; }
	}

	/// <summary>
	/// index is the slot the panel rests on; targetIndex is where a running transition ends. Both
	/// rotations are Y angles in degrees.
	/// </summary>
	int index = 0;
	int targetIndex = 0;
	float startRotation;
	float targetRotation;

	void Awake()
	{
		
	}

	void Start()
	{
		LoadData();
	}

	public void ShowCurrentVehicle(bool show)
	{
		if (show)
		{
			slots[index].showTween.Show(false);
		} else
		{
			slots[index].showTween.Hide(false);
		}
	}

	/// <summary>
	/// When the vehicle is not in the ring, logs an error and returns 0, so callers fall back to
	/// the first slot.
	/// </summary>
	int FindIndex(Vehicle vehicle)
	{
		for (int i = 0; i < slots.Count; i++)
		{
			if (slots[i].controller.vehicle == vehicle)
			{
				return i;
			}
		}
		Debug.LogError("Could not find vehicle " + vehicle.name + " in the carrossel");
		return 0;
	}

	public void Next()
	{
		if (isTransitioning)
		{
			return;
		}

		// Next walks toward lower indices and wraps from 0 to the last slot. Because slots are
		// inserted at the front, lower indices hold vehicles that were built later.
		targetIndex = index - 1;

		if (targetIndex < 0)
		{
			targetIndex = slots.Count - 1;
		}

		UpdateIndex(targetIndex);

		// Going from slot 0 at 0° back to the last slot would lerp the long way round. Starting
		// from 360° makes it a short step instead, for example 360° to 300° with six slots.
		if (startRotation == 0f)
		{
			startRotation = 360f;
		}
	}

	public void Prev()
	{
		if (isTransitioning)
		{
			return;
		}

		targetIndex = index + 1;

		if (targetIndex >= slots.Count)
		{
			targetIndex = 0;
		}

		UpdateIndex(targetIndex);
		
		// Mirror case: stepping from the last slot forward to slot 0 targets 360° rather than 0°,
		// for example 300° to 360° with six slots.
		if (targetRotation == 0f)
		{
			targetRotation = 360f;
		}
	}

	/// <summary>
	/// Works from the targetIndex field that the caller sets beforehand, not from its argument.
	/// </summary>
	void UpdateIndex(int newIndex)
	{
		transitionStartTime = Time.realtimeSinceStartup;
		startRotation = GetRotation(index);
		targetRotation = GetRotation(targetIndex);
		slots[index].showTween.Hide(false);
		slots[targetIndex].showTween.Show(false);
		// The active vehicle and the profile's saved vehicle change at the start of the
		// transition, before index catches up.
		PlayState.current.SetActiveVehicle(slots[targetIndex].controller.vehicle);
		ProfileManager.SetCurrentVehicle(PlayState.current.activeLeague, PlayState.current.activeVehicle);

		if (onChange != null)
		{
			onChange();
		}
	}

	/// <summary>
	/// Instantiates the vehicle's model and a slot, then parents the slot under carrosselPivot with
	/// an identity local transform. It writes isLocked onto the Vehicle object itself, so each
	/// rebuild overwrites the flag set by earlier loads.
	/// </summary>
	PlaneCarrosselSlot BuildSlot(Vehicle plane, bool isLocked = false)
	{
		VehicleModelController modelController = GameObject.Instantiate(plane.prefab) as VehicleModelController;
		modelController.SetHangerContext();
		PlaneCarrosselSlot slot = GameObject.Instantiate(slotPrefab) as PlaneCarrosselSlot;
		slot.transform.parent = carrosselPivot;
		slot.transform.localRotation = Quaternion.identity;
		slot.transform.localScale = Vector3.one;
		slot.transform.localPosition = Vector3.zero;
		slot.Attach(modelController);

		if (isLocked)
		{
            plane.isLocked = true;
		} else
		{
			plane.isLocked = false;
		}

		return slot;
	}

	public void LoadData()
	{
		// Old slot objects are destroyed first, so repeated LoadData calls do not stack models.
		if (slots != null)
		{
			foreach (PlaneCarrosselSlot oldSlot in slots)
			{
				GameObject.Destroy(oldSlot.gameObject);	
			}
		}
		
		slots = new List<PlaneCarrosselSlot>();

		// Classes are built in the order active, locked, old, with each plane's variants after the
		// plane. Front insertion reverses that order, so old-class vehicles end at the lowest
		// indices and variants sit just below their plane.
		foreach (Vehicle plane in PlayState.current.activeVehicleClass.vehicles)
		{
			slots.Insert(0, BuildSlot(plane, false));

			if (plane.variants != null)
			{
				foreach (Vehicle variant in plane.variants)
				{
					slots.Insert(0, BuildSlot(variant, false));
				}
			}
		}

		if (PlayState.current.lockedVehicleClass != null)
		{
			foreach (Vehicle plane in PlayState.current.lockedVehicleClass.vehicles)
			{
			    // Locked-class vehicles are locked unless the class itself is flagged as unlocked.
			    bool locked = true;

                if (PlayState.current.lockedVehicleClass.unlocked)
                {
                    locked = false;
                }

				slots.Insert(0, BuildSlot(plane, locked));

				if (plane.variants != null)
				{
					foreach (Vehicle variant in plane.variants)
					{
						slots.Insert(0, BuildSlot(variant, locked));
					}
				}
			}
		}

		if (PlayState.current.oldVehicleClass != null)
		{
			foreach (Vehicle plane in PlayState.current.oldVehicleClass.vehicles)
			{
				slots.Insert(0, BuildSlot(plane, false));
				
				if (plane.variants != null)
				{
					foreach (Vehicle variant in plane.variants)
					{
						slots.Insert(0, BuildSlot(variant, false));
					}
				}
			}
		}

		Vehicle currVehicle = null;

		if (PlayState.current.activeLeague != null)
		{
			currVehicle = ProfileManager.GetCurrentVehicle(PlayState.current.activeLeague);
		}
		
		// The saved vehicle for the active league is used first. With no league, or a null lookup,
		// the active class's default vehicle is used.
		Vehicle planeDefault = currVehicle ?? PlayState.current.activeVehicleClass.defaultVehicle;
		
		// With show false, the initial vehicle's show tween is not played here; ShowCurrentVehicle
		// can play it later.
		SnapToVehicle(planeDefault, false);

		for (int i = 0; i < slots.Count; i++)
		{
			// Slot i sits at i × 360 / count degrees: with eight slots, that is 0°, 45°, 90° and
			// so on.
			slots[i].transform.localEulerAngles = new Vector3(0, GetRotation(i), 0);
		}
    }

	float GetRotation(int i)
	{
		return i * (360f / slots.Count);
	}

	void SnapToVehicle(Vehicle currVehicle, bool show = true)
	{
		PlayState.current.SetActiveVehicle(currVehicle);
		index = FindIndex(currVehicle);
		// Sets panelSlot's yaw straight to the slot's angle, with no transition.
		panelSlot.transform.localEulerAngles = new Vector3(0, GetRotation(index), 0);

		if (show)
		{
			slots[index].showTween.Show(false);
		}
	}

	void Update()
	{
		if (isTransitioning)
		{
			// realtimeSinceStartup ignores Time.timeScale, so a transition always lasts speed
			// seconds of real time.
			float elapsedTime = Time.realtimeSinceStartup - transitionStartTime.Value;
			float percentual = elapsedTime / speed;

			percentual = Mathf.Clamp01(percentual);
			// Progress is clamped before it goes through the curve, so the transition ends only
			// when the curve's output reaches 1.
			percentual = transitionCurve.Evaluate(percentual);
			
			// rotation handling
			float rotation = Mathf.Lerp(startRotation, targetRotation, percentual);

			// On completion, index takes targetIndex and the arrived slot's show tween is played.
			if (percentual >= 1f)
			{
				transitionStartTime = null;
				index = targetIndex;
				slots[index].showTween.Show(false);
			}
			// The angle may end at 360°. The next transition recomputes its start from
			// GetRotation(index), so no wraparound state carries over.
			panelSlot.transform.localEulerAngles = new Vector3(0, rotation, 0);
		}
	}
}
