/*
 * Places the block prefab chosen in MainScene2 on floorObj, or Type3 if none was chosen. After
 * three seconds it starts the floor moving back and forth endlessly with iTween, which carries the
 * block with it.
 */
using UnityEngine;
using System.Collections;

public class Scene2CreateBlock : MonoBehaviour
{
    Variable manager;
    GameObject jenga;
    public GameObject floorObj;
    // Use this for initialization
    void Start()
    {
        manager = GetComponent<Variable>();

        int curJengaType = manager.Scene2JengaType;

        if (curJengaType == 0)
            jenga = (GameObject)Instantiate(Resources.Load("Scene2Block/Type3"));
        else
            jenga = (GameObject)Instantiate(Resources.Load("Scene2Block/Type" + curJengaType.ToString()));

        jenga.transform.parent = floorObj.transform;

        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(3.0f);
        // Each leg takes 3 seconds; the x offset is random in -0.5 to 0.5 and is drawn once.
        iTween.MoveAdd(floorObj, iTween.Hash("amount", new Vector3(Random.Range(-0.5f, 0.5f), 0.5f, 0), "easeType", iTween.EaseType.spring, "time", 3.0f, "loopType", iTween.LoopType.pingPong));
    }
}
