/*
 * A time gate with two trigger entry points: driving through the gate, or touching its barrier.
 * Whichever comes first raises the static OnGatePassed with true or false, flashes an overlay,
 * plays a sound and hands the object back to the instance group. After that, passed blocks further
 * reports until OnSpawn clears it. Race end sets passed and recycles the gate without any report.
 */
using UnityEngine;

public class TimeGate : MonoBehaviour
{
    public Gradient overlayGradientHit;
    public Gradient overlayGradientMiss;

    public AudioClip successFx;
    public AudioClip missFx;

    public delegate void OnGatePassedHandler(bool gatePassed);
    public static event OnGatePassedHandler OnGatePassed;

    private bool passed = false;
    public float overlayDuration = 0.5f;

    private void OnSpawn()
    {
        passed = false;
    }

    public void OnGateHit(Collider collider)
    {
        if (!passed)
        {
            passed = true;
            OverlayController.Instance.Flash(overlayGradientHit, overlayDuration);
            if (OnGatePassed != null)
            {
                OnGatePassed(true);
            }
            RaceController.Instance.instanceGroup.Recycle(gameObject, 3);
            GetComponent<AudioSource>().PlayOneShot(successFx);
        }
    }

    public void OnBarrierHit(Collider collider)
    {
        if (!passed)
        {
            OverlayController.Instance.Flash(overlayGradientMiss, overlayDuration);
            passed = true;
            if (OnGatePassed != null)
            {
                OnGatePassed(false);
            }
            RaceController.Instance.instanceGroup.Recycle(gameObject, 1.5f);
            GetComponent<AudioSource>().PlayOneShot(missFx);
        }
    }

    private void OnEnable()
    {
        // Removing the handler first keeps a re-enabled gate from subscribing twice.
        RaceController.OnRaceEnd -= RaceControllerOnRaceEnd;
        RaceController.OnRaceEnd +=RaceControllerOnRaceEnd;
    }

    private void OnDisable()
    {
        RaceController.OnRaceEnd -= RaceControllerOnRaceEnd;
    }

    private void RaceControllerOnRaceEnd(RaceController raceController)
    {
        passed = true;
        raceController.instanceGroup.Recycle(gameObject, 1.5f);
    }
}
