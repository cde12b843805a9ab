/*
 * Sets up and referees a match in the game scene. Awake reads the saved block count, the material
 * index and the shared WState values, and gives the first turn to player 1. Start instantiates the
 * saved block-set prefab and paints it. It passes the tower to the computer player and the
 * collision checker, starts player 1's panel timer and plays music if sound is on. ChangePlayer
 * enables the side whose turn it is, while TimeOver, called by the panel timers, and GameOver pick
 * the result message from the play mode and the current turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class WGameManager : MonoBehaviour {

    WState manager;

    public GameObject jenga;

    public GameObject pJenga;

    [HideInInspector]
    public Material[] jengaAllMat = null;
    [HideInInspector]
    public Material[] jengaColorFulMat = null;
    [HideInInspector]
    public Material[] jengaWoodMat = null;
    [HideInInspector]
    public Material[] jengaBrickMat = null;
    int height = -20;
    bool evenNumber;
    int curJengaCnt;
    Material jengaMat;

    public GameObject player1;
    public GameObject player2;
    public GameObject player_com;

    float rot = 0;
    float rotAddAngle;

    int themaIndex;

    public GameObject[] zengaSet = null;

    public GameObject[] panel_Player;

    public WCollisionCheck collCheck;

    public WPannel_Winner pWinner;

    public WPannel_Option pOption;

    public bool isOptionShow = false;

    public AudioClip aC;
    public AudioSource aS;

    void Awake()
    {
        manager = GetComponent<WState>();

        curJengaCnt = PlayerPrefs.GetInt("curJengaCnt");

        // Index written by the block-creation screen, 0 to 5 by style; jengaAllMat must have an
        // entry for it.
        jengaMat = jengaAllMat[PlayerPrefs.GetInt("JengaMat")];

        evenNumber = false;

        rotAddAngle = manager.TwistAngle;

        themaIndex = manager.CurThema;
        
        // Static turn state shared with other scripts; every match starts on player 1.
        WState.playerAutority = WState.PlayerAutority.eShot_1p;
    }

	// Use this for initialization
	void Start ()
    {

        zengaSet = new GameObject[curJengaCnt];
        CreateBlock();

        // Showing the first panel also starts its 40-second turn timer; free mode gets no timer.
        if (WState.playMode != WState.EPlayMode.eFreeMode)
        {
            panel_Player[0].GetComponent<WTopPanel>().Show();
        }

        // Counts match starts in PlayerPrefs: each Start adds one, and OnApplicationQuit sets it
        // back to 0.
        int mCount = PlayerPrefs.GetInt("GameCnt");

        mCount++;

        if (mCount == 4 || mCount == 8)
        {
            PlayerPrefs.SetInt("GameCnt", mCount);
           
        }
        else
        {
            PlayerPrefs.SetInt("GameCnt", mCount);
        }


        if (manager.SoundOn)
        {
            aS.clip = aC;
            aS.Play();
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("GameCnt",0);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The flag keeps repeated Escape presses from replaying the open tween;
            // WPannel_Option.Close clears it.
            if (isOptionShow == false)
            {
                pOption.Show();
                isOptionShow = true;
            }
        }
	}

    /// <summary>
    /// Loads prefab JengaBlockSet_N from Resources, where N is the saved CurBlockNum, so a prefab
    /// must exist for every value that can be saved.
    /// </summary>
    void CreateBlock()
    {
        int curBlockNum = PlayerPrefs.GetInt("CurBlockNum");
        pJenga = (GameObject)Instantiate(Resources.Load("JengaBlockSet/JengaBlockSet_" + curBlockNum.ToString()));
        WBlockSet tBlockSet = pJenga.GetComponent<WBlockSet>();

        // Iterating a Transform visits only direct children, so nested objects keep their own
        // material.
        foreach (Transform block in pJenga.transform)
        {
            block.GetComponent<MeshRenderer>().material = jengaMat;
        }

        if (WState.playMode == WState.EPlayMode.e1PvsCom)
        {
            player_com.GetComponent<WComputer>().SetBlockInfo(pJenga,tBlockSet.m_nFloorNum);
        }

        // The prefab's WBlockSet must list at least three top blocks.
        collCheck.SetTopBlock(tBlockSet.m_objTopBlocks[0], tBlockSet.m_objTopBlocks[1], tBlockSet.m_objTopBlocks[2]);
    }

    /// <summary>
    /// The side whose timer ran out loses, and that side's panel is closed: index 0 for player 1, 1
    /// for player 2, 2 for the computer. Free mode has no branch here.
    /// </summary>
    public void TimeOver()
    {
        if (WState.playMode == WState.EPlayMode.e1Pvs2P)
        {

            if (WState.playerAutority == WState.PlayerAutority.eShot_1p)
            {
                pWinner.Show("TimeOver! You lose");
                panel_Player[0].GetComponent<WTopPanel>().Close();
            }
            else
            {
                pWinner.Show("TimeOver! You lose");
                panel_Player[1].GetComponent<WTopPanel>().Close();
            }
        }
        else if (WState.playMode == WState.EPlayMode.e1PvsCom)
        {
            if (WState.playerAutority == WState.PlayerAutority.eShot_1p)
            {
                pWinner.Show("TimeOver! Com Win");
                panel_Player[0].GetComponent<WTopPanel>().Close();
            }
            else
            {
                pWinner.Show("TimeOver! Com lose");
                panel_Player[2].GetComponent<WTopPanel>().Close();
            }
        }
    }

    /// <summary>
    /// Called when a move ends the match; the side whose turn it is loses, so a failure on player
    /// 1's turn names player 2 or the computer as winner.
    /// </summary>
    public void GameOver()
    {
        if (WState.playMode == WState.EPlayMode.e1Pvs2P)
        {

            if (WState.playerAutority == WState.PlayerAutority.eShot_1p)
            {
                pWinner.Show("Winner : Player2");
                panel_Player[0].GetComponent<WTopPanel>().Close();
            }
            else
            {
                pWinner.Show("Winner : Player1");
                panel_Player[1].GetComponent<WTopPanel>().Close();
            }
        }
        else if (WState.playMode == WState.EPlayMode.e1PvsCom)
        {
            if (WState.playerAutority == WState.PlayerAutority.eShot_1p)
            {
                pWinner.Show("Winner : Computer");
                panel_Player[0].GetComponent<WTopPanel>().Close();
            }
            else
            {
                pWinner.Show("Winner : Player");
                panel_Player[2].GetComponent<WTopPanel>().Close();
            }
        }
        else
        {
            pWinner.Show("You lose the game");
        }
    }


    /// <summary>
    /// Random.Range(0, 10) yields 0 to 9. That gives 2 jewels for 0-3 (40%), 3 for 4-6 (30%), 4 for
    /// 7-8 (20%) and 5 for 9 (10%); no value in that range reaches the final 1.
    /// </summary>
    int CaculateWinJewels()
    {
        int random = UnityEngine.Random.Range(0, 10);

        if (0 <= random && random < 4)
        {
            return 2;
        }
        else if (4 <= random && random < 7)
        {
            return 3;
        }
        else if (7 <= random && random < 9)
        {
            return 4;
        }
        else if(random == 9)
        {
            return 5;
        }
        else
        {
            return 1;
        }
        
    }


    /// <summary>
    /// Hands the turn to the given side. A human side gets selection enabled on its WBlockDrag and
    /// its panel shown with a Select prompt, which restarts that panel's timer. The computer side
    /// is put into its Search state instead. Any other mode only re-enables player 1's selection,
    /// with no panel or timer.
    /// </summary>
    public void ChangePlayer(WState.EPlayMode pMode, WState.PlayerAutority pAutority)
    {
        if (pMode == WState.EPlayMode.e1Pvs2P)
        {
            if (pAutority == WState.PlayerAutority.eShot_1p)
            {
                player1.GetComponent<WBlockDrag>().isSelectPossible = true;
                panel_Player[0].GetComponent<WTopPanel>().Show();
                panel_Player[0].GetComponent<WTopPanel>().SetMessage("Select");
            }
            else
            {
                player2.GetComponent<WBlockDrag>().isSelectPossible = true;
                panel_Player[1].GetComponent<WTopPanel>().Show();
                panel_Player[1].GetComponent<WTopPanel>().SetMessage("Select");
            }
        }
        else if (pMode == WState.EPlayMode.e1PvsCom)
        {
            if (pAutority == WState.PlayerAutority.eShot_1p)
            {
                player1.GetComponent<WBlockDrag>().isSelectPossible = true;
                panel_Player[0].GetComponent<WTopPanel>().Show();
                panel_Player[0].GetComponent<WTopPanel>().SetMessage("Select");
            }
            else
            {
                player_com.GetComponent<WComputer>().SetState(WComputer.ComputerState.Search);
                panel_Player[2].GetComponent<WTopPanel>().Show();
            }
        }
        else
        {
            player1.GetComponent<WBlockDrag>().isSelectPossible = true;
        }
    }
}
