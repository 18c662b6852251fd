/*
 * Empty marker component; the league map moves its transform to mark the point it centres on.
 */
using UnityEngine;

public class FocusTargetController : MonoBehaviour
{
	void Start(){
	
	}
}
