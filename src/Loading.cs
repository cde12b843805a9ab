/*
 * Loads the scene for the current theme asynchronously and shows the load percentage on a label
 * until it is done.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	public UILabel progressLabel;
	
	/// <summary>
	/// Only themes 1, 2 and 3 assign a scene name here.
	/// </summary>
	string thema = string.Empty;
	// Use this for initialization
	void Start () {
		if(gameObject.GetComponent<Variable>().CurThema == 1)
		{
			thema = "Scene1";
		}
		else if(gameObject.GetComponent<Variable>().CurThema == 2)
		{
			thema = "Scene2";
		}
		else if(gameObject.GetComponent<Variable>().CurThema == 3)
		{
			thema = "Scene3";
		}
		
		StartCoroutine(Load());
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator Load()
	{	
		AsyncOperation async = Application.LoadLevelAsync(thema);
		
		while (!async.isDone)
		{
			// Progress is shown as a rounded percent, e.g. 0.456 becomes 46 and "Loading...46%";
			// yielding waits one frame before the next update.
			float progress = async.progress * 100;
			int pRounded = Mathf.RoundToInt(progress);
			progressLabel.text = "Loading..." + pRounded.ToString() + "%";
			 if(async.isDone)
             {
				progressLabel.text = "Loading...100%";
             }
            yield return true;
		}
	}
}
