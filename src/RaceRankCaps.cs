/*
 * Orders a row of cap sprites by the current race ranking and marks the player's cap with an icon.
 * Start gets the RaceManager from "horses" and, if found, initialize places the goal sprite, the
 * cap holder and the caps for the normal or inverse direction. Each Update copies
 * raceManager.ranking. The caps are laid out again on the seventh Update and every sixth after
 * that, and the player icon follows the player's cap.
 */
using UnityEngine;

public class RaceRankCaps : MonoBehaviour
{

	private const string OBJECT_NAME_CAPS = "Sprite (cap{0})";
	private const float SPACE = 35f;

    /// <summary>
    /// Starts at -1 and is only set during a relayout, so the player icon stays hidden until the
    /// first relayout.
    /// </summary>
    public int horseNumber = -1;
    public RaceManager raceManager;
    private int[] ranking;
    private Transform[] capsTransform;
    private GameObject playerIcon;
    private GameObject caps;
    private int switchCapsCount;


    private void Start()
    {
        GameObject raceManagerHorses = GameObject.Find("horses");
        if (raceManagerHorses != null)
        {
            raceManager = raceManagerHorses.GetComponent<RaceManager>();
        }
         
        if (raceManager != null)
        {
            initialize();
        }
    }

    private void Update()
    {
        if (raceManager != null)
        {
            ranking = raceManager.ranking;
            updateCaps();
            updatePlayerIcon();
        }
    }


    public void initialize()
    {
        caps = GameObject.Find("raceCaps");
        caps.transform.position = new Vector3(0, 0, 0);
        caps.transform.localPosition = new Vector3(0, 0, 0);
        // Slot i holds the sprite named cap{i+1}. A missing sprite leaves its slot null.
        capsTransform = new Transform[RaceUtility.HORSE_AMOUNT];
        //goal post
        Transform goalPost = caps.transform.FindChild("Sprite (goal)");
        if (goalPost != null)
        {
            if (!raceManager.inverse)
            {
                goalPost.transform.localPosition = new Vector3(210f, goalPost.transform.localPosition.y, 0);
            }
            else
            {
                goalPost.transform.localPosition = new Vector3(-233f, goalPost.transform.localPosition.y, 0);
            }
        }

        //capsHolders
        Transform capsHolderr = caps.transform.FindChild("capsHolder");
        if (capsHolderr != null)
        {
            if (!raceManager.inverse)
            {
                capsHolderr.transform.localPosition = new Vector3(-250f, capsHolderr.transform.localPosition.y, 0);
            }
            else
            {
                capsHolderr.transform.localPosition = new Vector3(-160f, capsHolderr.transform.localPosition.y, 0);
            }
        }

        //caps
        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
        {
            GameObject c = GameObject.Find(string.Format(OBJECT_NAME_CAPS, i + 1));
			if (c)
			{
                capsTransform[i] = c.transform;
                if (!raceManager.inverse)
                {
                    // Slot 0 goes to x = SPACE × (HORSE_AMOUNT - 1) and the last slot to 0.
                    // Inverse mode leaves the caps where they are until the first relayout.
                    capsTransform[i].transform.localPosition = new Vector3(SPACE * RaceUtility.HORSE_AMOUNT - (float)i * SPACE - SPACE, capsTransform[i].transform.position.y, capsTransform[i].transform.position.z);
                }
			}
        }

        //player icon
        playerIcon = GameObject.Find("Sprite (race_icon_player)");
        if (playerIcon != null)
        {
            playerIcon.transform.localScale = new Vector3(68f, 30f, 0f);
        }
    }

    private void updateCaps()
    {
        // The counter reaches 6 after six increments and is then reset, which gives the
        // every-sixth-frame timing.
        if (switchCapsCount >= 6f)
        {
            switchCapsCount = 0;
            horseNumber = raceManager.playerHorseNumber;

            // ranking[i] is used as the cap slot of the horse in position i. With 8 entries in
            // normal mode, first place sits at x 245 and last place at 0. Inverse mode puts first
            // place at 0.
            for (int i = 0; i < ranking.Length; i++)
            {
                if (!raceManager.inverse)
                {
                    capsTransform[ranking[i]].transform.localPosition = new Vector3(SPACE * ranking.Length - (float)i * SPACE - SPACE, capsTransform[ranking[i]].transform.position.y, capsTransform[ranking[i]].transform.position.z);
                }
                else
                {
                    capsTransform[ranking[i]].transform.localPosition = new Vector3((float)i * SPACE, capsTransform[ranking[i]].transform.position.y, capsTransform[ranking[i]].transform.position.z);                    
                }
            }
        }
        switchCapsCount++;
    }

    private void updatePlayerIcon()
    {
        if (horseNumber == -1)
        {
            if (playerIcon != null)
            {
                playerIcon.SetActive(false);
            }
            return;
        }
        if (playerIcon != null)
        {
            playerIcon.SetActive(true);
            // The icon sits 5 units left of the player's cap, which must be a non-null slot.
            playerIcon.transform.localPosition = new Vector3(capsTransform[horseNumber].localPosition.x - 5f, playerIcon.transform.localPosition.y, playerIcon.transform.localPosition.z);
        }
        if (playerIcon == null)
        {
            Debug.Log("NULL PLAYERICON");
        }
    }
}
