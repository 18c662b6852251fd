/*
 * Plays a TweenToggle when its menu opens or closes. Once the hide tween completes, it releases
 * the menu's UIMenuController from its root, so the release waits for the closing animation.
 */
using UnityEngine;

public class MenuTweenBinding : MonoBehaviour
{
    public TweenToggle tween;

    UIMenuController controller;

    void Start()
    {
        
    }

    void Awake()
    {
        controller = GetComponent<UIMenuController>();

        // Subscribed in Awake; of the two completion handlers, only the hide handler does any
        // work.
        tween.OnHideComplete += new TweenToggle.OnToggleCompleteHandler(tween_OnHideComplete);
        tween.OnShowComplete += new TweenToggle.OnToggleCompleteHandler(tween_OnShowComplete);
    }

    void tween_OnShowComplete(TweenToggle sender)
    {

    }

    void tween_OnHideComplete(TweenToggle sender)
    {
        controller.root.Release(controller);
    }

    void OnMenuClose()
    {
        tween.Hide(false);
    }

    void OnMenuOpen()
    {
        tween.Show(false);
    }
}
