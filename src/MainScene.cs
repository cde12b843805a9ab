/*
 * Builds a tower of blocks in floors of three, lets the player set its height and block material,
 * then passes those choices on. Start lays out 30 blocks. AddZenga and RemoveZenga grow or shrink
 * the tower a floor at a time, and both rely on curZengaCnt, height and evenNumber describing the
 * next free floor. Each block is named "Zenga" plus its array index, so RemoveZenga can find the
 * top blocks by name. ZengaType repaints every standing block and copies the choice into the
 * shared Variable, and the Start button stores the block count there before loading the next
 * scene.
 */
using UnityEngine;

public class MainScene : MonoBehaviour
{
    public enum zengaType
    {
        Basic, Wood, DarkWood, Brick, Ice, ColorFull, Gold
    }

    public GameObject zenga;
    /// <summary>
    /// Slots are indexed by block number; Start replaces this array with 60 slots, enough for the
    /// 45 blocks AddZenga allows.
    /// </summary>
    public GameObject[] zengaSet;
    public GameObject zengaNumLabel;
    public GameObject zengaTypeLabel;
    public Material zengaMat;
    public Material[] zengaMatSet;
    public Material[] jengaMat;
    public Material[] jengaColorFulMat;
    public GameObject jengaSet;

    public int ZengaFloorCnt;
    public int zengaBGNum;
    /// <summary>
    /// True while laying a floor whose blocks sit at z = -3, 0, 3 turned 90 degrees about Y, false
    /// for a floor at x = -3, 0, 3 with no rotation; it flips after each floor's third block so
    /// floors cross.
    /// </summary>
    private bool evenNumber;
    /// <summary>
    /// Y of the next floor to lay; it grows by 3 per finished floor, so 30 blocks leave it at 30.
    /// </summary>
    private int height;
    Variable manager;

    /// <summary>
    /// Blocks currently standing; adding and removing whole floors keeps it a multiple of three,
    /// and the label shows it divided by three as the floor count.
    /// </summary>
    private int curZengaCnt = 30;

    public zengaType zenType;

    void Start()
    {
        // Variable keeps its values in static fields, so what is written here stays readable after
        // the scene changes.
        manager = gameObject.GetComponent<Variable>();

        evenNumber = false;
        zengaSet = new GameObject[60];

        manager.PlayerNum = 1;

        manager.ZengaMat = zengaMatSet[0];

        // Block i goes to floor i / 3, slot i % 3; e.g. i = 4 is floor 1 (evenNumber true), middle
        // slot, so it lands at (0, 3, 0) turned 90 degrees.
        for (int i = 0; i < curZengaCnt; i++)
        {
            zengaSet[i] = (GameObject)Instantiate(zenga);

            zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[0];
            zengaSet[i].transform.parent = jengaSet.transform;

            if (i % 3 == 0)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, -3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(-3, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
            }
            if (i % 3 == 1)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
            }
            if (i % 3 == 2)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(3, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();

                // Only a floor's third block raises height and flips orientation, so the next
                // block starts a new floor.
                height += 3;
                evenNumber = !evenNumber;

            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("Lobby");
        
        // Keyboard shortcuts: S reapplies the current material, and A removes one floor like the
        // Minus button but does not refresh the floor label.
        if (Input.GetKeyUp(KeyCode.S))
        {
            ZengaType();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            RemoveZenga(1);
        }
    }

    /// <summary>
    /// Applies zenType to blocks 0 to curZengaCnt - 1 and stores the zengaMatSet entry at the
    /// enum's position in the shared Variable; each pass writes the same ZengaMat, and only the
    /// block's renderer differs per block.
    /// </summary>
    private void ZengaType()
    {
        for (int i = 0; i < curZengaCnt; i++)
        {
            if (zenType == zengaType.Basic)
            {
                manager.ZengaMat = zengaMatSet[0];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[0];
            }
            else if (zenType == zengaType.Wood)
            {
                manager.ZengaMat = zengaMatSet[1];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[1];
            }
            else if (zenType == zengaType.DarkWood)
            {
                manager.ZengaMat = zengaMatSet[2];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[2];
            }
            else if (zenType == zengaType.Brick)
            {
                manager.ZengaMat = zengaMatSet[3];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[3];
            }
            else if (zenType == zengaType.Ice)
            {
                manager.ZengaMat = zengaMatSet[4];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[4];
            }
            else if (zenType == zengaType.ColorFull)
            {
                manager.ZengaMat = zengaMatSet[5];

                // Integer Random.Range excludes its upper bound, so num is 0 to 7 and
                // jengaColorFulMat needs at least eight entries; each block gets its own draw.
                int num = Random.Range(0, 8);

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaColorFulMat[num];
            }
            else if (zenType == zengaType.Gold)
            {
                manager.ZengaMat = zengaMatSet[6];

                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[6];
            }
        }
    }

    /// <summary>
    /// Adds floorNum floors on top; at 45 or more blocks it does nothing, so one floor at a time
    /// the tower stops at 15 floors (42 + 3 = 45).
    /// </summary>
    private void AddZenga(int floorNum)
    {
        if (manager.ProVersion)
        {
            if (curZengaCnt > 44) 
                return;
        }
        else
        {
            if (curZengaCnt > 44) 
                return;
        }
        
        // i freezes the starting count as the loop bound, while curZengaCnt rises once per block
        // and so equals j each time, keeping each name and array index in step.
        for (int i = curZengaCnt, j = curZengaCnt; j < i + (floorNum * 3); j++)
        {
            zengaSet[j] = (GameObject)Instantiate(zenga);

            // Same enum-to-material mapping as ZengaType, applied only to the new blocks; a value
            // outside the enum falls back to jengaMat[0].
            if (zenType == zengaType.Basic)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[0];
            }
            else if (zenType == zengaType.Wood)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[1];
            }
            else if (zenType == zengaType.DarkWood)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[2];
            }
            else if (zenType == zengaType.Brick)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[3];

                Material brick = (Material)Instantiate(Resources.Load("ZengaMat/BrickMat"));
            }
            else if (zenType == zengaType.Ice)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[4];
            }
            else if (zenType == zengaType.ColorFull)
            {
                int num = Random.Range(0, 8);

                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaColorFulMat[num];
            }
            else if (zenType == zengaType.Gold)
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[6];
            }
            else
            {
                zengaSet[j].transform.gameObject.GetComponent<MeshRenderer>().material = jengaMat[0];
            }

            // Layout repeats Start: slot j % 3 picks -3, 0 or 3, and evenNumber picks the axis and
            // rotation.
            if (j % 3 == 0)
            {
                if (evenNumber)
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(0, height, -3);
                    zengaSet[j].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(-3, height, 0);
                }

                zengaSet[j].gameObject.name = "Zenga" + curZengaCnt.ToString();
                curZengaCnt++;
            }
            if (j % 3 == 1)
            {
                if (evenNumber)
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(0, height, 0);
                    zengaSet[j].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(0, height, 0);
                }

                zengaSet[j].gameObject.name = "Zenga" + curZengaCnt.ToString();
                curZengaCnt++;
            }
            if (j % 3 == 2)
            {
                if (evenNumber)
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(0, height, 3);
                    zengaSet[j].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[j].gameObject.transform.position = new Vector3(3, height, 0);
                }

                zengaSet[j].gameObject.name = "Zenga" + curZengaCnt.ToString();
                curZengaCnt++;

                // height and evenNumber now describe the floor above this one, which RemoveZenga
                // steps back.
                height += 3;
                evenNumber = !evenNumber;
            }
        }
    }

    /// <summary>
    /// Removes floorNum floors from the top, destroying blocks by name from index curZengaCnt - 1
    /// downward. Below 24 blocks it does nothing, so from 24 one call leaves 21 blocks, 7 floors.
    /// </summary>
    private void RemoveZenga(int floorNum)
    {
        if (curZengaCnt < 24) 
            return;

        for (int i = 0; i < floorNum * 3; i++)
        {
            // If Find returns null, Destroy is skipped, yet the count still drops so the layout
            // state points at the freed slots.
            if (GameObject.Find("Zenga" + (curZengaCnt - 1).ToString()))
            {
                Destroy(GameObject.Find("Zenga" + (curZengaCnt - 1).ToString()));
            }
            curZengaCnt--;
        }

        // Steps height and orientation back one floor, matching the single floor each caller
        // removes, so the next AddZenga refills that level the right way.
        height -= 3;
        evenNumber = !evenNumber;
    }

    /// <summary>
    /// Acts on the touched UI object's name; since an object has one name, only one branch runs per
    /// call.
    /// </summary>
    private void MainBtnClicked(GameObject touchUI)
    {
        if (touchUI.gameObject.name == "Plus_Btn")
        {
            AddZenga(1);
            // The label shows floors, e.g. 33 blocks gives 11.
            zengaNumLabel.GetComponent<UILabel>().text = (curZengaCnt / 3).ToString();
        }
        if (touchUI.gameObject.name == "Minus_Btn")
        {
            RemoveZenga(1);
            zengaNumLabel.GetComponent<UILabel>().text = (curZengaCnt / 3).ToString();
        }
        // Cycles Basic, Wood, DarkWood, Brick, Ice, ColorFull, Gold and back to Basic, updates the
        // type label, then repaints every block.
        if (touchUI.gameObject.name == "Next_Btn")
        {
            switch (zenType)
            {
                case zengaType.Basic:
                    zenType = zengaType.Wood;
                    zengaTypeLabel.GetComponent<UILabel>().text = "Wood";
                    break;
                case zengaType.Wood:
                    zenType = zengaType.DarkWood;
                    zengaTypeLabel.GetComponent<UILabel>().text = "DarkWood";
                    break;
                case zengaType.DarkWood:
                    zenType = zengaType.Brick;
                    zengaTypeLabel.GetComponent<UILabel>().text = "Brick";
                    break;
                case zengaType.Brick:
                    zenType = zengaType.Ice;
                    zengaTypeLabel.GetComponent<UILabel>().text = "Ice";
                    break;
                case zengaType.Ice:
                    zenType = zengaType.ColorFull;
                    zengaTypeLabel.GetComponent<UILabel>().text = "ColorFul";
                    break;
                case zengaType.ColorFull:
                    zenType = zengaType.Gold;
                    zengaTypeLabel.GetComponent<UILabel>().text = "Gold";
                    break;
                case zengaType.Gold:
                    zenType = zengaType.Basic;
                    zengaTypeLabel.GetComponent<UILabel>().text = "Basic";
                    break;
            }

            ZengaType();

            zengaNumLabel.GetComponent<UILabel>().text = (curZengaCnt / 3).ToString();
        }

        // These write Variable's static PlayerNum, which the play scene reads at start.
        if (touchUI.gameObject.name == "PlayersNum1")
        {
            manager.PlayerNum = 1;
        }
        if (touchUI.gameObject.name == "PlayersNum2")
        {
            manager.PlayerNum = 2;
        }
        if (touchUI.gameObject.name == "PlayersNum3")
        {
            manager.PlayerNum = 3;
        }

        if (touchUI.gameObject.name == "Start_Btn")
        {
            // The block count goes into Variable before the scene named "Loading" replaces this
            // one.
            manager.ZengaCnt = curZengaCnt;

            Application.LoadLevel("Loading");
        }
    }
}
