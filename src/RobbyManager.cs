/*
 * Drives the mode-select menu. OnEnable restores the stored visual theme and sound setting, copies
 * them into WState, subscribes to WButtonEx's static click and toggle events, then calls Init to
 * show the matching UI, and OnDisable unsubscribes. Button names routed into WButtonEx_BtnOnClick
 * pick one of three play modes, cycle the three themes or load the game scene. Toggle events and
 * SoundOnOff change sound by updating the sprite, label, isSoundOn, WState and PlayerPrefs
 * together, so the next OnEnable starts in the same state. Releasing Escape quits, and quitting
 * resets the stored game count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class RobbyManager : MonoBehaviour
{
    public GameObject[] BtnToggle; //1P vs Com, 1p vs 2p, 자유모드 버튼들 이미지
    public GameObject[] thema;     //비주얼 테마 선택
    private int indexThema;

    public Color selectedColor;
    public Image[] btnImage;       // 버튼 색갈 조절을 위한 이미지

    public Toggle[] soundToggle;    // 사운드 온/오프 버튼
    public Image spSound;
    public Sprite[] spSoundOnOff;
    public Text textSoundOnOff;

    private bool isSoundOn = true;  // 사운드 On 확인

    void OnEnable()
    {
        // GetInt yields 0 when the key was never saved, so 0 means a first run and falls back to
        // theme 1; stored themes are 1 to 3 and map to thema[0] to thema[2].
        indexThema = PlayerPrefs.GetInt("CurThema");
        if (indexThema == 0)
        {
            WState.Instance.CurThema = indexThema = 1;                      // 쓰레기 테마
        }
        else
        {
            WState.Instance.CurThema = indexThema = PlayerPrefs.GetInt("CurThema"); // 비주얼 테마종류
        }
        // Subscribing here and unsubscribing in OnDisable keeps handlers from stacking when the
        // object is re-enabled; -= with a fresh delegate still removes it because delegates
        // compare by target and method.
        WButtonEx.BtnOnClick += new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);
        WButtonEx.ToggleOnClick += new WButtonEx.ToggleClickHandler(WButtonEx_ToggleOnClick);
        // Init needs indexThema to be set first.
        Init();
    }

    private void WButtonEx_ToggleOnClick(string name, bool value)
    {
        // Toggle names other than these two are ignored.
        if (name == "Sound_On" )
        {
            spSound.sprite = spSoundOnOff[0];
            isSoundOn = true;
            textSoundOnOff.text = "Sound On";
            WState.Instance.SoundOn = true;
            // The stored string is what Init reads on the next enable.
            PlayerPrefs.SetString("Sound", "On");
            Debug.Log("사운드온");
        }
        else if(name == "Sound_Off" )
        {
            spSound.sprite = spSoundOnOff[1];
            isSoundOn = false;
            textSoundOnOff.text = "Sound Off";
            WState.Instance.SoundOn = false;
            PlayerPrefs.SetString("Sound", "Off");
            Debug.Log("사운드오프");
        }
    }

    void Update()
    {
        // 어플리케이션 종료
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnApplicationQuit()
    {
        // 종료 시 게임 카운트를 0으로 초기화
        PlayerPrefs.SetInt("GameCnt", 0);
    }

    void OnDisable()
    {
        WButtonEx.BtnOnClick -= new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);
        WButtonEx.ToggleOnClick -= new WButtonEx.ToggleClickHandler(WButtonEx_ToggleOnClick);
    }

    /// <summary>
    /// Clears every mode button back to white, so only the one recolored afterwards shows
    /// selectedColor.
    /// </summary>
    void ImageReset()
    {
        // 버튼 이미지 흰색으로 초기화
        foreach (Image img in btnImage)
        {
            img.color = Color.white;
        }
    }

    void Init()
    {
        ImageReset();

        // Any other value, such as a stored 4, leaves the theme objects as they are in the scene.
        if(indexThema == 1)
        {
            thema[0].SetActive(true);
            thema[1].SetActive(false);
            thema[2].SetActive(false);
        }
        else if( indexThema == 2)
        {
            thema[0].SetActive(false);
            thema[1].SetActive(true);
            thema[2].SetActive(false);
        }
        else if ( indexThema == 3 )
        {
            thema[0].SetActive(false);
            thema[1].SetActive(false);
            thema[2].SetActive(true);
        }
        else {/* not possible */ }

        // Slots 0, 1 and 2 of BtnToggle and btnImage belong to 1P vs Com, 1P vs 2P and free mode;
        // only the current mode's toggle is shown and tinted.
        if (WState.playMode == WState.EPlayMode.e1PvsCom)
        {
            BtnToggle[0].SetActive(true);
            btnImage[0].color = selectedColor;
            BtnToggle[1].SetActive(false);
            BtnToggle[2].SetActive(false);
        }
        else if (WState.playMode == WState.EPlayMode.e1Pvs2P)
        {
            BtnToggle[0].SetActive(false);
            BtnToggle[1].SetActive(true);
            btnImage[1].color = selectedColor;
            BtnToggle[2].SetActive(false);
        }
        else if (WState.playMode == WState.EPlayMode.eFreeMode)
        {
            BtnToggle[0].SetActive(false);
            BtnToggle[1].SetActive(false);
            BtnToggle[2].SetActive(true);
            btnImage[2].color = selectedColor;
        }
        else { /* not possible */ }


        // Three cases: a saved "On", a saved "Off", or no saved value, which falls through to the
        // default-on branch without writing PlayerPrefs.
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            // Sound On/Off 버튼 조정
            spSound.sprite = spSoundOnOff[0];
            isSoundOn = true;
            textSoundOnOff.text = "Sound On";
            WState.Instance.SoundOn = true;
        }
        else if(PlayerPrefs.GetString("Sound") == "Off" )
        {
            spSound.sprite = spSoundOnOff[1];
            isSoundOn = false;
            textSoundOnOff.text = "Sound Off";
            WState.Instance.SoundOn = false;
        }
        else
        {
            //Sound 토글 버튼 값이 없을 경우 Sound On 상태
            spSound.sprite = spSoundOnOff[0];
            isSoundOn = true;
            textSoundOnOff.text = "Sound On";
            WState.Instance.SoundOn = true;
        }
    }

    /// <summary>
    /// Names not listed do nothing; each mode case repeats the Init highlight logic and also stores
    /// the mode in WState.
    /// </summary>
    void WButtonEx_BtnOnClick(string name)
    {
        switch (name)
        { 
            case "Btn_1PvsCom":
                ImageReset();
                BtnToggle[0].SetActive(true);
                btnImage[0].color = selectedColor;
                BtnToggle[1].SetActive(false);
                BtnToggle[2].SetActive(false);
                WState.Instance.PlayMode = WState.EPlayMode.e1PvsCom;
                break;
            case "Btn_1Pvs2P":
                ImageReset();
                BtnToggle[0].SetActive(false);
                BtnToggle[1].SetActive(true);
                btnImage[1].color = selectedColor;
                BtnToggle[2].SetActive(false);
                WState.Instance.PlayMode = WState.EPlayMode.e1Pvs2P;
                break;
            case "Btn_FreeMode":
                ImageReset();
                BtnToggle[0].SetActive(false);
                BtnToggle[1].SetActive(false);
                BtnToggle[2].SetActive(true);
                btnImage[2].color = selectedColor;
                WState.Instance.PlayMode = WState.EPlayMode.eFreeMode;
                break;
            case "Btn_Start":
                BtnStart();
                break;
            case "Btn_Next":
                // Advances by whichever theme is active, 1 to 2, 2 to 3 and 3 to 1, saving the new
                // index; if none is active nothing changes.
                if (thema[0].activeSelf)
                {
                    thema[0].SetActive(false);
                    thema[1].SetActive(true);
                    thema[2].SetActive(false);
                    WState.Instance.CurThema = 2;
                    PlayerPrefs.SetInt("CurThema", 2);
                }
                else if(thema[1].activeSelf)
                {
                    thema[0].SetActive(false);
                    thema[1].SetActive(false);
                    thema[2].SetActive(true);
                    WState.Instance.CurThema = 3;
                    PlayerPrefs.SetInt("CurThema", 3);
                }
                else if(thema[2].activeSelf)
                {
                    thema[0].SetActive(true);
                    thema[1].SetActive(false);
                    thema[2].SetActive(false);
                    WState.Instance.CurThema = 1;
                    PlayerPrefs.SetInt("CurThema", 1);
                }
                break;
        }
    } 

    public void BtnStart()
    {
        // Loading by name needs the scene in the build settings and replaces the current scene.
        SceneManager.LoadScene("CreateBlock2");
    }

    /// <summary>
    /// Flips the current state, unlike the toggle handler, which sets an explicit value; both keep
    /// sprite, label, WState and PlayerPrefs in step.
    /// </summary>
    public void SoundOnOff()
    {
        if (isSoundOn)
        {
            spSound.sprite = spSoundOnOff[1];
            isSoundOn = false;
            textSoundOnOff.text = "Sound Off";
            WState.Instance.SoundOn = false;
            PlayerPrefs.SetString("Sound", "Off");
        }

        else
        {
            spSound.sprite = spSoundOnOff[0];
            isSoundOn = true;
            textSoundOnOff.text = "Sound On";
            WState.Instance.SoundOn = true;
            PlayerPrefs.SetString("Sound", "On");
        }
    }
}
