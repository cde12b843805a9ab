/*
 * Keeps settings that survive scene loads: every field is static, so any Variable component in any
 * scene reads and writes the same values. Menu scenes write the player count, block count,
 * material and prefab choice, and play scenes read them back. Slider and checkbox callbacks update
 * tap power, drag power and vibration.
 */
using UnityEngine;

public class Variable : MonoBehaviour 
{
    /// <summary>
    /// These defaults apply until a slider changes them; because the fields are static, the values
    /// last for the whole run of the app.
    /// </summary>
    static float tabPower = 0.5f;
    static float dragPower = 0.5f;

    static bool proVersion;

    static int zengaCnt;

    static Material zengaMat;

    static int zengaZone;
    static int scene2JengaType;

    static int curThema;   

    static int playerNum;

    static bool vibrateOn = true;

    static int gameCnt;

    /// <summary>
    /// Set only by the Instance getter.
    /// </summary>
    static Variable variable;

    /// <summary>
    /// Returns the cached component, creating a new GameObject with a Variable on first use; the
    /// setter ignores its value.
    /// </summary>
    public static Variable Instance
    {
        get
        {
            if (variable == null)
            {
                GameObject go = new GameObject();

                go.AddComponent<Variable>();

                variable = go.GetComponent<Variable>();
            }

            return variable;
        }
        set
        {
        }
    }

    public int GameCnt
    {
        get
        {
            return gameCnt;
        }
        set
        {
            gameCnt = value;
        }
    }

    public int CurThema
    {
        get
        {
            return curThema;
        }
        set
        {
            curThema = value;
        }
    }

    public int ZengaCnt
    {
        get
        {
            return zengaCnt;
        }
        set
        {
            zengaCnt = value;
        }
    }

    public Material ZengaMat
    {
        get
        {
            return zengaMat;
        }
        set
        {
            zengaMat = value;
        }
    }

    public int ZengaZone
    {
        get
        {
            return zengaZone;
        }
        set
        {
            zengaZone = value;
        }
    }

    public int PlayerNum
    {
        get
        {
            return playerNum;
        }
        set
        {
            playerNum = value;
        }
    }

    public float TabPower
    {
        get
        {
            return tabPower;
        }

        set
        {
            tabPower = value;
        }
    }

    public float DragPower
    {
        get
        {
            return dragPower;
        }

        set
        {
            dragPower = value;
        }
    }

    public bool ProVersion
    {
        get
        {
            return proVersion;
        }

        set
        {
            proVersion = value;
        }
    }

    public int Scene2JengaType
    {
        get
        {
            return scene2JengaType;
        }

        set
        {
            scene2JengaType = value;
        }
    }

    public bool VibrateOn
    {
        get
        {
            return vibrateOn;
        }

        set
        {
            vibrateOn = value;
        }
    }

    /// <summary>
    /// Reads NGUI's UIProgressBar.current, so this is meant to be hooked to a slider's change
    /// event; DragPowerChange works the same way.
    /// </summary>
    public void TabPowerChange()
    {
        tabPower = UIProgressBar.current.value;
    }

    public void DragPowerChange()
    {
        dragPower = UIProgressBar.current.value;
    }

    /// <summary>
    /// Flips vibration, then updates the sprite of the object named "S_OnCheck", which must exist
    /// in the active scene and carry a UISprite.
    /// </summary>
    public void VibrateCheck()
    {
        vibrateOn = !vibrateOn;

        if (vibrateOn)
        {
            GameObject.Find("S_OnCheck").gameObject.GetComponent<UISprite>().spriteName = "CheckBox_Check";
        }
        else
        {
            GameObject.Find("S_OnCheck").gameObject.GetComponent<UISprite>().spriteName = "CheckBox_BG";
        }
    }
}
