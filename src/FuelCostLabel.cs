/*
 * Holds a reference to an NGUI label; its Start does nothing.
 */
using UnityEngine;

public class FuelCostLabel : MonoBehaviour {
	
	public UILabel value;
	
	void Start()
	{
	
	}
	
}
