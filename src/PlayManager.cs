/*
 * Runs a turn-based match for one to three players. Start creates one "Player" prefab per player,
 * leaves only the first active, and with more than one player starts a once-a-second countdown on
 * the time label. The turn-change button resets the countdown and hands control to the next
 * player, wrapping back to the first. The power sliders and the vibration checkbox start from the
 * shared Variable values.
 */
using UnityEngine;
using System.Collections;

public class PlayManager : MonoBehaviour
{
    public int playerNum;
    public GameObject[] player;
    public GameObject playerLabel;
    public GameObject timeLabel;
    private int curPlayerIndex;
    private int time;
    private bool timer;

    public GameObject tabPowerSliderObj;
    public GameObject dragPowerSliderObj;

    public GameObject exitPanel;

    public GameObject rulePanel;

    public GameObject vibrateCheckObj;

    public GameObject turnChangePanel;

    Variable manager;

    // Use this for initialization
    void Start()
    {
        manager = GetComponent<Variable>();

        // A PlayerNum of 0, the static default when no menu has set it, is played as one player.
        if (GetComponent<Variable>().PlayerNum == 0)
            playerNum = 1;
        else
        {
            playerNum = GetComponent<Variable>().PlayerNum;
            if (GetComponent<Variable>().PlayerNum == 1)
            {
                turnChangePanel.SetActive(false);
            }
        }

        timer = true;
        time = 60;

        curPlayerIndex = 0;
        // One entry per player; TurnChange indexes it with curPlayerIndex.
        player = new GameObject[playerNum];
        for (int i = 0; i < playerNum; i++)
        {
            player[i] = (GameObject)Instantiate(Resources.Load("Player"));
            player[i].transform.name = "Player" + (i + 1).ToString();

            if (i != 0)
            {
                player[i].SetActive(false);
            }
        }

        if (playerNum != 1)
            StartCoroutine(TimeCnt());
        else
            turnChangePanel.SetActive(false);

        tabPowerSliderObj.transform.GetComponent<UISlider>().value = manager.TabPower;
        dragPowerSliderObj.transform.GetComponent<UISlider>().value = manager.DragPower;

        if (manager.VibrateOn)
        {
            vibrateCheckObj.GetComponent<UISprite>().spriteName = "CheckBox_Check";
        }
        else
        {
            vibrateCheckObj.GetComponent<UISprite>().spriteName = "CheckBox_BG";
        }
    }

    public void TimeCheck()
    {
    }

    public void TimeOff()
    {
        timer = false;
    }

    public void TimeReset()
    {
        time = 60;
    }

    /// <summary>
    /// Waits a second, shows the value, then counts down; after showing 0 it goes back to 60 rather
    /// than changing turn, so the label reads 60, 59, ... 0, 60.
    /// </summary>
    IEnumerator TimeCnt()
    {
        yield return new WaitForSeconds(1.0f);

        timeLabel.GetComponent<UILabel>().text = time.ToString();

        if (time == 0)
            time = 60;
        else
            time--;

        // Each pass starts the next one, and TimeOff ends the chain only here, so a pass already
        // waiting still shows one more value.
        if(timer)
            StartCoroutine(TimeCnt());
    }

    /// <summary>
    /// Hides every player object, then shows the next one. With three players the index goes 0, 1,
    /// 2, 0; player 2's label turns red, player 3's orange, and wrapping resets it to "Player1" in
    /// blue.
    /// </summary>
    public void TurnChange()
    {
        foreach (GameObject obj in player)
        {
            obj.SetActive(false);
        }

        if (curPlayerIndex == playerNum - 1)
        {
            playerLabel.GetComponent<UILabel>().text = "Player1";
            playerLabel.GetComponent<UILabel>().color = Color.blue;
            curPlayerIndex = 0;
            player[curPlayerIndex].SetActive(true);
        }
        else
        {
            curPlayerIndex++;
            
            playerLabel.GetComponent<UILabel>().text = "Player" + (curPlayerIndex + 1).ToString();

            if(curPlayerIndex + 1 == 2)
                playerLabel.GetComponent<UILabel>().color = Color.red;
            if (curPlayerIndex + 1 == 3)
                playerLabel.GetComponent<UILabel>().color = new Color(0.98f, 0.6f, 0);

            player[curPlayerIndex].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitPanel.SetActive(true);
            exitPanel.GetComponent<TweenScale>().Play(true);
        } 
    }

    private void BtnClicked(GameObject clickUI)
    {
        if (clickUI.name == "Btn_GoHome")
        {
            Application.LoadLevel("Lobby");
        }
        if (clickUI.name == "Btn_ReGame")
        {
            // CurThema picks which play scene to restart; a value other than 1, 2 or 3 does
            // nothing.
            if (manager.CurThema == 1)
                Application.LoadLevel("Scene1");
            if (manager.CurThema == 2)
                Application.LoadLevel("Scene2");
            if (manager.CurThema == 3)
                Application.LoadLevel("Scene3");
        }
        if (clickUI.name == "S_Exit_OK")
        {
            Application.Quit();
        }
        if (clickUI.name == "S_Exit_No")
        {
            exitPanel.GetComponent<TweenScale>().Play(false);
            exitPanel.SetActive(false);
        }
        if (clickUI.name == "S_Rule")
        {
            rulePanel.SetActive(false);
        }

        if (clickUI.name == "Btn_TurnChange")
        {
            TimeReset();
            TurnChange();
        }
    }
}
