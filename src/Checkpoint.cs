/*
 * Trigger volume that reports each racer entering it to that racer, with its id.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CheckPoint : MonoBehaviour
{
    public int id;

    private void OnTriggerEnter(Collider collider)
    {
        // Searches parents so a collider on any child of the racer counts.
        Racer racer = collider.FindComponentInParents<Racer>();

        if (racer != null)
        {
            racer.PassCheckPoint(this);
        }
    }
}
