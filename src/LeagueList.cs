/*
 * Keeps the ordered league buttons, tracks which one is selected, and moves focus between
 * neighbours. When the menu opens, focus goes to the profile's current league, or to the default
 * league if none is set. Select records the button's index, leaves colliders enabled only around
 * it, and notifies the parent LeagueSelectUIController. Next and Prev move focus to a neighbouring
 * button rather than setting the selection themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueList : MonoBehaviour
{

    /// <summary>
    /// Index of selected within leagueButtons; it is 0 before any button has been selected.
    /// </summary>
    private int selectedIndex = 0;
    private LeagueSelectUIController controller;
    public LeagueButton selected { get; private set; }
    public List<LeagueButton> leagueButtons;

    public UIScrollView scrollView;

    public bool hasNext
    {
        get { return selectedIndex < leagueButtons.Count - 1; }
    }

    public bool hasPrev
    {
        get { return selectedIndex > 0; }
    }

    void Awake()
    {
        // Looked up once from the parent objects. Select calls into it, so the list must sit under
        // a LeagueSelectUIController.
        controller = NGUITools.FindInParents<LeagueSelectUIController>(this.gameObject);
    }

    void SetDefault()
    {
        selected = null;
        League currentLeague = ProfileManager.GetCurrentLeague();

        LeagueButton defaultButton = null;

        // With no current league, the first button whose league is marked default is chosen;
        // otherwise the button holding the current league is chosen. The first match ends the
        // scan.
        foreach (LeagueButton btn in leagueButtons)
        {
            if (currentLeague == null && btn.league.isDefault)
            {
                defaultButton = btn;
                break;
            }
            else
            {
                if (currentLeague != null && btn.league == currentLeague)
                {
                    defaultButton = btn;
                    break;
                }
            }
        }

        if (defaultButton == null)
        {
            // In this case nothing is focused and selected stays null.
            Debug.LogError("No default league found");
        }
        else
        {
            defaultButton.Focus();
        }
    }

    public void Select(LeagueButton button)
    {
        // Selecting the button that is already selected confirms it through controller.Select
        // instead of reporting a change.
        if (selected != button)
        {
            selected = button;
            selectedIndex = leagueButtons.IndexOf(selected);

            for (int i = 0; i < leagueButtons.Count; i++)
            {
                // Only the selected button and one neighbour on each side stay clickable: with
                // selectedIndex 3, buttons 2, 3 and 4 keep their colliders enabled.
                leagueButtons[i].collider.enabled = i >= selectedIndex - 1 && i <= selectedIndex + 1;
            }

            controller.OnChange(selected.league);
        }
        else
        {
            controller.Select();
        }
    }

    public void Next()
    {
        if (selectedIndex < leagueButtons.Count - 1)
        {
            leagueButtons[selectedIndex + 1].Focus();
        }
    }

    public void Prev()
    {
        if (selectedIndex > 0)
        {
            leagueButtons[selectedIndex - 1].Focus();
        }
    }

    public void Refresh()
    {
        foreach (LeagueButton btn in leagueButtons)
        {
            btn.Refresh();
        }
    }


    /// <summary>
    /// On every open, focus is reset to the current or default league.
    /// </summary>
    void OnMenuOpen()
    {
        SetDefault();
    }

    void Start()
    {

    }

}
