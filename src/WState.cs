/*
 * Holds settings shared across scenes. Every value lives in a static field, so the instance
 * properties are views onto the same data. Any WState component, including those other scripts
 * fetch with GetComponent, reads and writes the same values.
 */
using UnityEngine;

public class WState : MonoBehaviour
{
    public enum EPlayMode
    {
        e1PvsCom,
        e1Pvs2P,
        eFreeMode,
    }

    public enum PlayerAutority
    {
        eWait,
        eShot_1p,
        eShot_2p,
        eShot_Com,
    }

    public static PlayerAutority playerAutority;
    public static EPlayMode playMode;

    private static WState state;

    private static Material jengaMat;
    private static int jengaCnt;
    private static int jengaFloorTotalNum;
    private static int curThema;
    private static bool soundOn = false;

    /// <summary>
    /// Default per-floor twist in degrees, used for the theme 2 tower.
    /// </summary>
    private static float twistAngle = 10.0f;

    /// <summary>
    /// Creates a new GameObject with a WState the first time it is read while none is stored;
    /// assigning to Instance has no effect.
    /// </summary>
    public static WState Instance
    {
        get
        {
            if (state == null)
            {
                GameObject go = new GameObject();
                go.AddComponent<WState>();
                state = go.GetComponent<WState>();
            }

            return state;
        }
        set { }
    }

    public EPlayMode PlayMode
    {
        get { return playMode; }
        set { playMode = value; }
    }

    public Material JengaMat
    {
        get { return jengaMat; }
        set { jengaMat = value; }
    }

    public int JengaCnt
    {
        get { return jengaCnt; }
        set { jengaCnt = value; }
    }

    public int JengaFloorTotalNum
    {
        get { return jengaFloorTotalNum; }
        set { jengaFloorTotalNum = value; }
    }

    public int CurThema
    {
        get { return curThema; }
        set { curThema = value; }
    }

    public float TwistAngle
    {
        get { return twistAngle; }
        set { twistAngle = value; }
    }

    public bool SoundOn
    {
        get { return soundOn; }
        set { soundOn = value; }
    }
}
