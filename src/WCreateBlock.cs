/*
 * Builds the 30-block preview tower for the block-creation screen and lets the player cycle its
 * material style. OnEnable restores the saved style from PlayerPrefs, sets the shared WState
 * material and the label, and subscribes to button clicks. Start then instantiates the blocks
 * through CreateBlock, which lays them out three per floor and applies the current theme's
 * parenting and rotation. The left and right type buttons step the style around the enum in a ring
 * and call ZengaType. ZengaType repaints every block and saves both the style name and its
 * material index, and WGameManager reads that index back as JengaMat when the game scene starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WCreateBlock : MonoBehaviour
{
    public GameObject pJengaSet;

    public int ZengaFloorCnt;
    public int zengaBGNum;

    public GameObject zenga;
    public GameObject[] zengaSet = null;

    public Text zengaNumLabel;
    public Text zengaTypeLabel;

    public Material zengaMat;
    public Material[] zengaMatSet = null;
    public Material[] jengaMat = null;
    public Material[] jengaColorFulMat = null;
    public Material[] jengaWoodMat = null;
    public Material[] jengaBrickMat = null;

    public GameObject jengaSet;
    /// <summary>
    /// Flips after each completed floor; when true, the floor is turned 90 degrees about the
    /// vertical axis and spread along z instead of x.
    /// </summary>
    bool evenNumber = false;
    /// <summary>
    /// Number of blocks built. At three per floor this gives 10 floors, and Start sizes zengaSet to
    /// it, replacing any array assigned in the Inspector.
    /// </summary>
    int curZengaCnt = 30;
    /// <summary>
    /// World y of the floor being built; it grows by 3 per floor, so floor n sits at y = 3n.
    /// </summary>
    int height = 0;
    int curFloorNum;

    /// <summary>
    /// WState on this same GameObject; its material, theme and twist angle are static and shared
    /// with the game scene.
    /// </summary>
    WState manager;

    /// <summary>
    /// Declaration order matches indices 0 to 5 into zengaMatSet, jengaMat and the saved JengaMat
    /// value, and the names match the strings saved under JengaType.
    /// </summary>
    public enum zengaType
    {
        Basic,
        Wood,
        Brick,
        Ice,
        ColorFull,
        Gold
    };

    public zengaType zenType;

    /// <summary>
    /// Running twist for theme 2: each floor root is turned by the current value, and then
    /// rotAddAngle is added, so floor n turns by n times rotAddAngle.
    /// </summary>
    float rot = 0;
    float rotAddAngle;

    int themaIndex;

    /// <summary>
    /// Runs before Start, so manager is assigned here before Start reads TwistAngle and CurThema
    /// from it.
    /// </summary>
    private void OnEnable()
    {
        // BtnOnClick is a static event, so subscribing here and removing in OnDisable stops
        // disabled or destroyed instances from receiving clicks; removal with a new delegate works
        // because delegates compare by target and method.
        WButtonEx.BtnOnClick += new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);

        this.zenType = zengaType.Basic;

        // Saved by ZengaType as the enum name; each known name selects the matching zengaMatSet
        // entry and stores its index under JengaMat.
        string tType = PlayerPrefs.GetString("JengaType");

        manager = this.gameObject.GetComponent<WState>();

        if (tType == "Basic")
        {
            this.zenType = zengaType.Basic;
            manager.JengaMat = zengaMatSet[0];
            zengaTypeLabel.text = "Basic";
            PlayerPrefs.SetInt("JengaMat", 0);
        }
        else if (tType == "Wood")
        {
            this.zenType = zengaType.Wood;
            manager.JengaMat = zengaMatSet[1];
            zengaTypeLabel.text = "Wood";
            PlayerPrefs.SetInt("JengaMat", 1);
        }
        else if (tType == "Brick")
        {
            this.zenType = zengaType.Brick;
            manager.JengaMat = zengaMatSet[2];
            zengaTypeLabel.text = "Brick";
            PlayerPrefs.SetInt("JengaMat", 2);
        }
        else if (tType == "Ice")
        {
            this.zenType = zengaType.Ice;
            manager.JengaMat = zengaMatSet[3];
            zengaTypeLabel.text = "Ice";
            PlayerPrefs.SetInt("JengaMat", 3);
        }
        else if (tType == "ColorFull")
        {
            this.zenType = zengaType.ColorFull;
            manager.JengaMat = zengaMatSet[4];
            zengaTypeLabel.text = "ColorFull";
            PlayerPrefs.SetInt("JengaMat", 4);
        }
        else if (tType == "Gold")
        {
            this.zenType = zengaType.Gold;
            manager.JengaMat = zengaMatSet[5];
            zengaTypeLabel.text = "Gold";
            PlayerPrefs.SetInt("JengaMat", 5);
        }
        else
        {
            // Any unmatched value falls back to Basic, so an unknown name still leaves a valid
            // material and index.
            this.zenType = zengaType.Basic;
            manager.JengaMat = zengaMatSet[0];
            zengaTypeLabel.text = "Basic";
            PlayerPrefs.SetInt("JengaMat", 0);
        }

        // Fixed at 10, the floor count of the 30-block tower.
        zengaNumLabel.text = "10";
    }

    private void OnDisable()
    {
        WButtonEx.BtnOnClick -= new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);
    }

    /// <summary>
    /// Handles the type arrows and the start button by the clicked button's name; names not listed
    /// here are ignored.
    /// </summary>
    void WButtonEx_BtnOnClick(string name)
    {
        // Right steps forward in enum order and wraps from Gold back to Basic; Left below is the
        // reverse and wraps from Basic to Gold.
        if (name == "Btn_Type_Right")
        {
            switch (zenType)
            {
                case zengaType.Basic:
                    zenType = zengaType.Wood;
                    zengaTypeLabel.text = "Wood";
                    break;

                case zengaType.Wood:
                    zenType = zengaType.Brick;
                    zengaTypeLabel.text = "Brick";
                    break;

                case zengaType.Brick:
                    zenType = zengaType.Ice;
                    zengaTypeLabel.text = "Ice";
                    break;

                case zengaType.Ice:
                    zenType = zengaType.ColorFull;
                    zengaTypeLabel.text = "ColorFul";
                    break;

                case zengaType.ColorFull:
                    zenType = zengaType.Gold;
                    zengaTypeLabel.text = "Gold";
                    break;

                case zengaType.Gold:
                    zenType = zengaType.Basic;
                    zengaTypeLabel.text = "Basic";
                    break;

                default:
                    break;
            }

            // Repaints the blocks that are already built and saves the new choice, so Start must
            // have filled zengaSet before any click.
            this.ZengaType();
        }

        if (name == "Btn_Type_Left")
        {
            switch (zenType)
            {
                case zengaType.Basic:
                    zenType = zengaType.Gold;
                    zengaTypeLabel.text = "Gold";
                    break;

                case zengaType.Wood:
                    zenType = zengaType.Basic;
                    zengaTypeLabel.text = "Basic";
                    break;

                case zengaType.Brick:
                    zenType = zengaType.Wood;
                    zengaTypeLabel.text = "Wood";
                    break;

                case zengaType.Ice:
                    zenType = zengaType.Brick;
                    zengaTypeLabel.text = "Brick";
                    break;

                case zengaType.ColorFull:
                    zenType = zengaType.Ice;
                    zengaTypeLabel.text = "Ice";
                    break;

                case zengaType.Gold:
                    zenType = zengaType.ColorFull;
                    zengaTypeLabel.text = "Colorfull";
                    break;

                default:
                    break;
            }
            this.ZengaType();
        }

        if (name == "Btn_Start")
        {
            // Loads the Loading scene, which in turn loads the Game scene asynchronously.
            SceneManager.LoadScene("Loading");
        }

    }

    void Start()
    {
        GC.Collect();

        zengaSet = new GameObject[curZengaCnt];
        rotAddAngle = manager.TwistAngle;
        themaIndex = manager.CurThema;
        // CurThema picks the layout: 2 twists floors progressively, 3 turns alternate floors by 45
        // degrees, and any other value leaves a plain stack.
        CreateBlock(themaIndex);
    }

    /// <summary>
    /// Block index i maps to floor i / 3 and slot i % 3. Slot 0 sits at the floor centre, slot 1 is
    /// offset by -3 and slot 2 by +3 along x, or along z on turned floors. Example: i = 4 is slot 1
    /// of floor 1, and evenNumber was flipped after i = 2, so the block goes to (0, 3, -3) turned
    /// 90 degrees.
    /// </summary>
    void CreateBlock(int tIndex)
    {
        for (int i = 0; i < curZengaCnt; i++)
        {
            zengaSet[i] = GameObject.Instantiate(zenga) as GameObject;
            // A random variant is used only when the shared material is the same object as
            // jengaMat entry 4, 1 or 2. Integer Random.Range excludes its maximum, so
            // jengaColorFulMat needs 11 entries, jengaWoodMat 4 and jengaBrickMat 3.
            if (manager.JengaMat == jengaMat[4])
            {
                int random = UnityEngine.Random.Range(0, 11);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaColorFulMat[random];
            }
            else if(manager.JengaMat == jengaMat[1])
            {
                int random = UnityEngine.Random.Range(0, 4);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaWoodMat[random];
            }
            else if (manager.JengaMat == jengaMat[2])
            {
                int random = UnityEngine.Random.Range(0, 3);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaBrickMat[random];
            }
            else
            {
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = manager.JengaMat;
            }

            // Parented before it is positioned; the positions set below are world positions, so
            // the parent's transform does not offset them.
            zengaSet[i].transform.parent = jengaSet.transform;

            if (i % 3 == 0)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90f, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                }
                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
            }
            else if (i % 3 == 1)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, -3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90f, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(-3, height, 0);
                }
                zengaSet[i].gameObject.name = "Zenga" + i.ToString();

                // For themes 2 and 3, side blocks become children of their floor's centre block,
                // keeping their world pose. This leaves one direct child of jengaSet per floor, so
                // a single rotation turns the whole floor.
                if (tIndex == 2 || tIndex == 3)
                {
                    zengaSet[i].gameObject.transform.parent = zengaSet[i - 1].gameObject.transform;
                }

            }
            else 
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90f, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(3, height, 0);
                }
                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
                // The third block closes the floor: the next floor is 3 units higher and has the
                // other orientation.
                height += 3;
                evenNumber = !evenNumber;

                if (tIndex == 2 || tIndex == 3)
                {
                    zengaSet[i].gameObject.transform.parent = zengaSet[i - 2].gameObject.transform;
                }
            }

        }

        if (tIndex == 2)
        {
            // Only the centre blocks are direct children here, 10 for 30 blocks. Rotate adds to
            // the existing rotation, so with a TwistAngle of 10 the floors get 0, 10, 20 ... 90
            // degrees on top of their 90-degree alternation.
            for (int j = 0; j < jengaSet.transform.childCount; j++)
            {
                jengaSet.transform.GetChild(j).transform.Rotate(Vector3.up, rot);
                rot += rotAddAngle;
            }
        }

        if (tIndex == 3)
        {
            for (int j = 0; j < jengaSet.transform.childCount; j++)
            {
                // Even-indexed children are floors 0, 2, 4 and so on, the unturned ones, so these
                // end at 45 degrees while the odd floors stay at 90.
                if (j % 2 == 0)
                {
                    jengaSet.transform.GetChild(j).transform.Rotate(Vector3.up, 45.0f);
                }
            }
        }

        // 30 / 3 gives 10 floors.
        curFloorNum = curZengaCnt / 3;

    }

  

    /// <summary>
    /// Repaints each block for the current zenType. It writes the matching zengaMatSet entry to the
    /// shared WState and its index to JengaMat, the same values on every pass. Wood, Brick and
    /// ColorFull draw a fresh random variant for each block, while the other styles use the single
    /// jengaMat entry at the style's index.
    /// </summary>
    void ZengaType()
    {
        for (int i = 0; i < curZengaCnt; i++)
        {
            if (zenType == zengaType.Basic)
            {
                manager.JengaMat = zengaMatSet[0];
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[0];
                PlayerPrefs.SetInt("JengaMat", 0);
            }
            else if (zenType == zengaType.Wood)
            {
                manager.JengaMat = zengaMatSet[1];
                int random = UnityEngine.Random.Range(0, 4);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaWoodMat[random];
                PlayerPrefs.SetInt("JengaMat", 1);
            }
            else if (zenType == zengaType.Brick)
            {
                manager.JengaMat = zengaMatSet[2];
                int random = UnityEngine.Random.Range(0, 3);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaBrickMat[random];
                PlayerPrefs.SetInt("JengaMat", 2);
            }
            else if (zenType == zengaType.Ice)
            {
                manager.JengaMat = zengaMatSet[3];
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[3];
                PlayerPrefs.SetInt("JengaMat", 3);
            }
            else if (zenType == zengaType.ColorFull)
            {
                manager.JengaMat = zengaMatSet[4];
                int random = UnityEngine.Random.Range(0, 11);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaColorFulMat[random];
                PlayerPrefs.SetInt("JengaMat", 4);
            }
            else if (zenType == zengaType.Gold)
            {
                manager.JengaMat = zengaMatSet[5];
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[5];
                PlayerPrefs.SetInt("JengaMat", 5);
            }

        }
        // Stores the enum name, which equals the strings OnEnable compares against, so the choice
        // comes back the next time this screen is enabled.
        PlayerPrefs.SetString("JengaType", zenType.ToString());
    }

}
