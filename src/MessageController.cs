/*
 * Plays a single floating text message. The label is set, then the widget's vertical offset and
 * alpha are driven by two animation curves until the longer curve ends, and the object
 * deactivates.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class MessageController : MonoBehaviour {
    public ControlLabel label;

    private UIWidget widget;
    private Vector3 positionOffset;
    private Transform cachedTransform;

    [System.Serializable]
    public class MessageAnimationData {
        public AnimationCurve position;
        public AnimationCurve alpha;
        public Color color;
    }

    private void Awake() {
        widget = GetComponent<UIWidget>();
        cachedTransform = transform;
        // The starting local position is kept as the base that the position curve offsets each
        // frame.
        positionOffset = cachedTransform.localPosition;
    }

    public void DisplayMessage(string text, int fontSize, MessageAnimationData animationData) {
        gameObject.SetActive(true);
        // Stopping running coroutines makes a new message restart the animation instead of
        // overlapping the previous one.
        StopAllCoroutines();

        label.text = text;
        label.fontSize = fontSize;
        label.color = animationData.color;

        StopAllCoroutines();
        StartCoroutine(Animate(animationData));
    }

    private IEnumerator Animate(MessageAnimationData animationData) {
        // Duration is the later of the two curves' last keyframe times. For example, a position
        // curve ending at 1.0 and an alpha curve ending at 1.5 give 1.5 seconds.
        float duration = Mathf.Max(animationData.position.keys.GetLast().time, animationData.alpha.keys.GetLast().time);
        float endTime = Time.time + duration;
        
        while (Time.time < endTime) {
            // The duration is subtracted from the time remaining the evaluate offset time value.
            float t = duration - (endTime - Time.time);
            cachedTransform.localPosition = new Vector3(positionOffset.x, positionOffset.y + animationData.position.Evaluate(t), positionOffset.z);
            widget.alpha = animationData.alpha.Evaluate(t);

            yield return null;
        }

        gameObject.SetActive(false);
    }
}
