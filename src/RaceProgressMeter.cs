/*
 * Drives a race progress bar whose horse icon and fill track how far the leading horse has run.
 * Start finds the background, fill and icon child sprites and derives the usable bar width and
 * left edge from their scales. It then reparents the meter under the first race HUD anchor it
 * finds and mirrors the layout when the RaceManager's inverse flag is set. Update turns the
 * leader's distance over horses[0].lengthToRun into a percentage capped at 100, then places the
 * icon and sizes the fill from it.
 */
using UnityEngine;

public class RaceProgressMeter : MonoBehaviour
{
    public float percent;
    private Transform bg; 
    private Transform fill;
    private Transform horseIcon;
    private RaceManager raceManager;
    private float barWidth;
    private float barStartX;
    private bool inverse;

    void Start()
    {
        bg = transform.gameObject.transform.FindChild("Sprite (raceProgressBG)");
        fill = transform.gameObject.transform.FindChild("Sprite (raceProgressFill)");
        horseIcon = transform.gameObject.transform.FindChild("Sprite (raceProgressHorseIcon)");

        // The icon's width is removed so the icon stays inside the bar. For example, a background
        // scale of 400 and an icon scale of 30 give barWidth 370 and barStartX -200, so at 100%
        // the icon's x is 170.
        barWidth = bg.transform.localScale.x - horseIcon.transform.localScale.x;
        barStartX = -bg.transform.localScale.x * 0.5f;
        // The fill starts as wide as the icon. Update overwrites this from the first frame on.
        fill.transform.localScale = new Vector3(horseIcon.transform.localScale.x, fill.transform.localScale.y, 1f);

        // Tries three HUD anchors in order. If none exists, the meter keeps its current parent and
        // position.
        GameObject anchorUp = GameObject.Find("layerRaceRace(Clone)/Anchor(Up)");
        if (!anchorUp)
        {
            anchorUp = GameObject.Find("layerOnlineRaceSceneRace(Clone)/Anchor(Up)");
        }
        if (!anchorUp)
        {
            anchorUp = GameObject.Find("layerOnlineRaceSceneEntry(Clone)/Anchor(Up)");
        }

        if (anchorUp != null)
        {
            transform.parent = anchorUp.transform;
            transform.localScale = Vector3.one;
            transform.localPosition = new Vector3(0f, 310f, 0f);
        }

        gameObject.transform.name = "ProgressMeter";

        GameObject raceManagerHorses = GameObject.Find("horses");
        if (raceManagerHorses != null)
        {
            raceManager = raceManagerHorses.GetComponent<RaceManager>();
            if (raceManager != null)
            {
                inverse = raceManager.inverse;
            }

            // The layout is only adjusted when "horses" exists. Without a RaceManager, inverse
            // stays false and Update does nothing.
            if (!inverse)
            {
                transform.localPosition = new Vector3(-58f, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(35f, transform.localPosition.y, transform.localPosition.z);
                if (horseIcon != null)
                {
                    // A negative x scale mirrors the icon. Later offsets that read this scale
                    // therefore get a negative value.
                    horseIcon.transform.localScale = new Vector3(-horseIcon.transform.localScale.x, horseIcon.transform.localScale.y, horseIcon.transform.localScale.z);
                }
                // A right pivot makes the fill grow leftward from its right edge.
                fill.GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;
                fill.transform.localPosition = new Vector3(barWidth * 0.5f - horseIcon.transform.localScale.x * 0.5f, fill.transform.localPosition.y, fill.transform.localPosition.z);
            }
        }
    }

    private void Update()
    {
        if (raceManager != null)
        {
            float runDistance = raceManager.raceHorses.leadingHorse.distanceTravelled;
            float goalDistance = raceManager.raceHorses.horses[0].lengthToRun;
            // For example, 1200 run of 2400 gives 50. A zero lengthToRun with a positive distance
            // gives infinity, which is capped to 100.
            percent = runDistance / goalDistance * 100f;
            if (percent > 100f)
            {
                percent = 100f;
            }
            if (fill != null && horseIcon != null)
            {
                float width;
                if (!inverse)
                {
                    horseIcon.transform.localPosition = new Vector3(barStartX + (barWidth * percent / 100f), horseIcon.transform.localPosition.y, 1f);
                    fill.transform.localScale = new Vector3(barWidth * percent / 100f, fill.transform.localScale.y, 1f);
                }
                else
                {
                    // In inverse mode the fill's x position moves from 212.5 at 0% to 216 at 100%.
                    width = 212.5f + (percent * 3.5f / 100f);
                    // The icon starts at the bar's right edge and moves left by the covered share
                    // of barWidth.
                    horseIcon.transform.localPosition = new Vector3(-barStartX - horseIcon.transform.localScale.x * 0.5f - barWidth * percent / 100f, horseIcon.transform.localPosition.y, 1f);
                    fill.transform.localPosition = new Vector3(width, fill.transform.localPosition.y, fill.transform.localPosition.z);
                    fill.transform.localScale = new Vector3(barWidth * percent / 100f, fill.transform.localScale.y, 1f);
                }
            }
        }
    }
}
