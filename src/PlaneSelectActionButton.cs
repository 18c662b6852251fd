/*
 * Switches one action slot between a race button and a buy button, each a TweenToggle, depending
 * on whether a price is set. SetPrice stores a price and purchase callback, and SetToRace clears
 * them; both then call Refresh. Refresh writes the formatted soft-currency price and shows the
 * matching button, hiding the other one first through HideThenShow when it is visible. Purchase
 * runs the stored callback, except while either button is tweening.
 */
using UnityEngine;
using System;

public class PlaneSelectActionButton : MonoBehaviour
{
    public TweenToggle buyButton;
    public TweenToggle raceButton;
    public ControlLabel price;

    Action purchaseCallback;
    PricingTier currentPrice;

    PlaneSelectController controller;

    /// <summary>
    /// Broadcasts OnClick to this object and its children; a receiver is not required.
    /// </summary>
    public void Activate()
    {
        gameObject.BroadcastMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    void Awake()
    {
        controller = NGUITools.FindInParents<PlaneSelectController>(this.gameObject);
    }

    public void SetToRace()
    {
        purchaseCallback = null;
        currentPrice = null;
        Refresh();
    }

    public void SetPrice(PricingTier price, Action callback)
    {
        purchaseCallback = callback;
        currentPrice = price;
        Refresh();
    }

    public void Purchase()
    {
        // Presses are ignored while either button is tweening, so a buy press cannot land
        // mid-switch.
        if (buyButton.isTweening || raceButton.isTweening)
        {
            return;
        }

        if (purchaseCallback != null)
        {
            purchaseCallback();
        }
    }

	void Start ()
	{
	
	}

	void Update ()
	{

	}

    public void Refresh()
    {
        // A null price means race mode. If the race button is already shown, nothing changes, so
        // repeated Refresh calls do not restart tweens.
        if (currentPrice == null)
        {
            if (!raceButton.isShown)
            {
                if (buyButton.isShown)
                {
                    buyButton.HideThenShow(raceButton);
                }
                else
                {
                    raceButton.Show(false);
                }
            }
        }
        else
        {
            // The label is updated even when the buy button is already showing, so a new price
            // replaces the old one in place.
            price.text = ServiceManager.Instance.settings.formatSoftCurrency(currentPrice.value);

            if (!buyButton.isShown)
            {
                if (raceButton.isShown)
                {
                    raceButton.HideThenShow(buyButton);
                }
                else
                {
                    buyButton.Show(false);
                }
            }
        }
    }

}
