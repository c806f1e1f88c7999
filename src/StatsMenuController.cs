/*
 * Draws the statistics menu with Unity's immediate-mode GUI. On each OnGUI pass it reads the
 * current figures from StatsController.Instance and shows a single-run block and an all-time block
 * as label/value pairs through MenuScreen.DisplayListPair, followed by a Back button. The rects,
 * paddings and skins come from the public fields, and each header and button rect goes through
 * Tools.ScaleRect before drawing. Pressing Back returns SelectModeSceneController to the main
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;


public class StatsMenuController : MonoBehaviour
{

    public GUISkin menuSkin;
    public GUISkin inGameSkin;

    public Rect singleHeaderRect;
    public Rect singleHeaderRect1;
    public Rect singleHeaderRect2;
    public Rect singleTextRect;
    public Vector2 singleTextPadding;

    public Rect totalHeaderRect;
    public Rect totalTextRect;
    public Vector2 totalTextPadding;

    public Rect buttonBackRect;

    // Use this for initialization

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnGUI()
    {
        // Because GUI.skin now refers to menuSkin, the fontSize assignments below change
        // menuSkin's own button and label styles.
        GUI.skin = menuSkin;

        // This style is rebuilt on every OnGUI call, and 255f / 255f gives a colour of (1, 1, 1),
        // which is white.
        GUIStyle title = new GUIStyle()
        {
            font = menuSkin.font,
            fontSize = 65,
            alignment = TextAnchor.MiddleCenter,
            normal =
            {
                textColor = new Color(255f / 255f, 255f / 255f, 255f / 255f)
            }
        };

        GUIStyle titleRepoit = new GUIStyle()
        {
            font = menuSkin.font,
            fontSize = 50,
            alignment = TextAnchor.MiddleCenter,
            normal =
            {
                textColor = new Color(255f / 255f, 255f / 255f, 255f / 255f)
            }
        };

        GUI.Label(Tools.ScaleRect(singleHeaderRect, true, false), "Single Run", title);

        // The N0 format adds digit grouping without decimals, so 12345 shows as 12,345 under an
        // English culture, and LongestFly gets an " m" suffix.
        var singleData = new Dictionary<string, string>
        {
            { "Highest Score:", string.Format("{0:N0}", StatsController.Instance.HighestScore) },
            { "Longest Run:", string.Format("{0} m", StatsController.Instance.LongestFly) },
            { "Max Footballs:", string.Format("{0}", StatsController.Instance.MaxBottles) },
        };

        // Heights up to 1999, including 1201 to 1999 through the else branch, get size 25, and
        // only heights of 2000 or more get 50; the size is set before DisplayListPair draws.
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        MenuScreen.DisplayListPair(singleData, menuSkin, inGameSkin.font, menuSkin.font, singleTextRect, singleTextPadding);

        //texts
        GUI.Label(Tools.ScaleRect(totalHeaderRect, true, false), "All Time", title);

        var totalData = new Dictionary<string, string>
        {
            { "Total Games:", string.Format("{0}", StatsController.Instance.TotalGames) },
            { "Total Distance:", string.Format("{0:N0}", StatsController.Instance.TotalDistance) },
            { "Total Footballs:", string.Format("{0:N0}", StatsController.Instance.TotalBottles) },
        };


        // These are the same thresholds as the single-run block, applied again before the all-time
        // list is drawn.
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        MenuScreen.DisplayListPair(totalData, menuSkin, inGameSkin.font, menuSkin.font, totalTextRect, totalTextPadding);

        // On a press, the UI type switches to MainMenu first; Unity's null check on
        // Characterselection.instance skips reactivating the button when no instance exists.
        if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect, true, false), "Back"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
            if (Characterselection.instance)
            {
                Characterselection.instance.selectbutton.SetActive(true);
            }
            Debug.Log("back button is pressed");
        }
    }
}
