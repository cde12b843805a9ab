/*
 * Shows percentage progress while the Game scene loads asynchronously, updating the label once per
 * frame from a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class WLoading : MonoBehaviour
{
    public Text progressLabel;
    // Use this for initialization
    void Start()
    {
        GC.Collect();

        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Game");

        while (!async.isDone)
        {
            //진행상태를 받아서 출력한다. 
            float progress = (async.progress * 100f);
            // Progress runs from 0 to 1, so 0.456 shows as Loading...46%.
            int pRounded = Mathf.RoundToInt(progress);
            progressLabel.text = "Loading..." + pRounded + "%";

            if (async.isDone)
            {
                progressLabel.text = "Loading...100%";
            }
            yield return true;
        }
    }
}
