/*
 * Runs the pause-screen list of player names and scores. The first hide, from Start, fills each
 * player's texts, deactivates the unused slots and moves the whole list down. The first show sizes
 * the transparent background to the player count. The shown and hidden flags make repeated Show or
 * Hide calls do nothing until the other one runs.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class PlayerNamesScript : MonoBehaviour {

    public GameObject playerNames;
    public GameObject playerScores;

    public GameManager gameManager;

    private const float frameAssetHeight = 1.4f;
    private bool _adjusted;
    private bool _childrenShown;
    private bool _childrenHidden;
    
    //Pause
    public SpriteManager playerNamesSpriteManager;    
    public PauseScript pauseScript;
    private PackedSprite _transparentBGPackedSprite;    
    private bool _pauseBGPositioned;
    public GameObject hudPauseTransparentBG;    

    private List<Vector3> _playerNamesPositions;
    private List<Vector3> _playerScoresPositions;

    private Vector3 _originalFramesTextPosition;
    private Vector3 _originalScoreTotalPosition;

    void Start () {
        _adjusted = false;
        _pauseBGPositioned = false;
        HidePlayerNames();
	}

    public void ShowPlayerNames()
    {
        // Both flags start false; Start's hide sets _childrenHidden, so the first Show here
        // proceeds.
        if (!_childrenShown)
        {
            if (!_pauseBGPositioned)
            {
                _transparentBGPackedSprite = hudPauseTransparentBG.transform.GetComponent<PackedSprite>();

                AutoAdjustPauseTransparentBG();
                _pauseBGPositioned = true;
            }
            
            ToggleChildren(true, transform);
            // The slots past the player count, hidden at the first hide, stay hidden.
            for (int i = Globals.Instance().thePlayerGroup.TotalPlayers; i < GameManager.MaxPlayers; i++)
            {
                ToggleChildren(false, playerNames.transform.Find("p" + (i + 1)));
                ToggleChildren(false, playerScores.transform.Find("Player" + (i + 1) + "Score"));
            }
            _childrenShown = true;
            _childrenHidden = false;
        }
    }

    public void HidePlayerNames()
    {
        if (!_childrenHidden)
        {
            if (!_adjusted)
            {
                AdjustPlayerNamesPositions();
                _adjusted = true;
            }

            ToggleChildren(false, transform);
            _childrenShown = false;
            _childrenHidden = true;
        }
    }

    /// <summary>
    /// Sets the whole subtree under pParent, including pParent itself, to the given active state by
    /// recursing into every child that has children.
    /// </summary>
    private void ToggleChildren(bool pValue, Transform pParent)
    {
        pParent.gameObject.active = pValue;
        foreach (Transform child in pParent)
        {
            child.gameObject.active = pValue;
            if (child.GetChildCount() > 0)
            {
                ToggleChildren(pValue, child);
            }
        }
    }

    /// <summary>
    /// Names are looked up across the scene by GameObject.Find, not under pParent; pParent itself
    /// is also set.
    /// </summary>
    private void ToggleSpecificChildren(bool pValue, Transform pParent, List<string> pNames)
    {
        pParent.gameObject.active = pValue;

        foreach (var name in pNames)
        {
            GameObject.Find(name).gameObject.active = pValue;
        }
    }

    /// <summary>
    /// Texts are written only on the first hide, so the scores shown are the ones at that moment.
    /// Example: with 2 players and 4 slots, p3, p4, Player3Score and Player4Score are deactivated.
    /// The list moves down 1.4 × (4 − 1) = 4.2.
    /// </summary>
    private void AdjustPlayerNamesPositions()
    {
        int i = 0;
        for (i = 0; i < Globals.Instance().thePlayerGroup.TotalPlayers; i++)
        {
            Transform foundHudChild = playerNames.transform.Find("p" + (i + 1));
            foundHudChild.GetComponentInChildren<SpriteText>().Text = Globals.Instance().thePlayerGroup.GetPlayerName(i);

            foundHudChild = playerScores.transform.Find("Player" + (i + 1) + "Score");
            foundHudChild.GetComponentInChildren<SpriteText>().Text =
                Globals.Instance().thePlayerGroup.GetPlayerScore(i).ToString();
        }


        // The loop continues from the player count, so these lists hold only the unused slots.
        List<string> emptyNameSlots = new List<string>();
        List<string> emptyScoreSlots = new List<string>();
        for (; i < GameManager.MaxPlayers; i++)
        {
            emptyNameSlots.Add("p" + (i+1));
            emptyScoreSlots.Add("Player" + (i + 1) + "Score");
        }
            
        if (emptyNameSlots.Count > 0)
        {
            ToggleSpecificChildren(false, playerNames.transform, emptyNameSlots);
            ToggleSpecificChildren(false, playerScores.transform, emptyScoreSlots);
        }

        transform.position -= new Vector3(0, frameAssetHeight * ((GameManager.MaxPlayers - (Globals.Instance().thePlayerGroup.TotalPlayers - 1))), 0);
    }

    void AutoAdjustPauseTransparentBG()
    {
        // Height grows by 1.45 per player on a 4.5 base (2 players give 7.4), and the offset moves
        // the sprite down by half its height.
        _transparentBGPackedSprite.SetSize(_transparentBGPackedSprite.width, 4.5f + 1.45f * Globals.Instance().thePlayerGroup.TotalPlayers);
        _transparentBGPackedSprite.SetOffset(new Vector3(0, -0.5f * _transparentBGPackedSprite.height, 0));
    }
}
