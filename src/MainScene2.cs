/*
 * Lets the player browse six block prefabs, "Scene2Block/Type1" to "Type6", one instance at a
 * time. The chosen index and the player count are stored in the shared Variable before the next
 * scene loads.
 */
using UnityEngine;

public class MainScene2 : MonoBehaviour
{
    GameObject jenga;
    /// <summary>
    /// Index of the shown prefab, 1 to 6; it starts at 3 to match the prefab that Start creates.
    /// </summary>
    public int curIndex;
    private Variable manager;
    // Use this for initialization
    void Start()
    {
        curIndex = 3;
        manager = GetComponent<Variable>();

        jenga = (GameObject)Instantiate(Resources.Load("Scene2Block/Type3"));

        manager.PlayerNum = 1;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("Lobby");
    }

    private void MainBtnClicked(GameObject touchUI)
    {
        // Acts only while an instance exists; the old one is destroyed before its replacement is
        // made.
        if (touchUI.gameObject.name == "Left" && jenga)
        {
            Destroy(jenga);

            // Mirrors Right: at 1 it becomes 7, and the decrement lands on 6.
            if (curIndex <= 1)
                curIndex = 7;

            curIndex--;

            jenga = (GameObject)Instantiate(Resources.Load("Scene2Block/Type" + curIndex.ToString()));
        }
        if (touchUI.gameObject.name == "Right" && jenga)
        {
            Destroy(jenga);

            // Resetting to 0 before the increment wraps 6 round to 1, mirroring Left, so the index
            // stays within 1..6.
            if (curIndex >= 6)
                curIndex = 0;

            curIndex++;

            jenga = (GameObject)Instantiate(Resources.Load("Scene2Block/Type" + curIndex.ToString()));
        }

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
            // Scene2CreateBlock reads this back in the play scene.
            manager.Scene2JengaType = curIndex;

            Application.LoadLevel("Loading");
        }
    }
}
