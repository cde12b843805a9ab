/*
 * Lobby: a theme button sets CurThema on the Variable component, starts that theme's rotation
 * tween and loads its scene 1.6 seconds later; Escape quits.
 */
using UnityEngine;

public class LobbyManager : MonoBehaviour 
{
	Variable manager;
	public GameObject thema1;
	public GameObject thema2;
	public GameObject thema3;
	
	// Use this for initialization
	void Start () 
	{
		manager = GetComponent<Variable>();
		
		thema1.SetActive(true);
		thema2.SetActive(true);
	}

	/// <summary>
	/// Buttons are told apart by object name; theme 3 also sets PlayerNum to 1 and goes through the
	/// Loading scene, while themes 1 and 2 open their menu scenes directly.
	/// </summary>
	void BtnClicked(GameObject btn)
	{
		
		if(btn.transform.name == "Btn_Thema1")
		{
			manager.CurThema = 1;
			thema1.GetComponent<MyTweenRotation>().enabled = true;
			Invoke("StartScene1", 1.6f);
		}		
		if(btn.transform.name == "Btn_Thema2")
		{
			manager.CurThema = 2;
			thema2.GetComponent<MyTweenRotation>().enabled = true;
			Invoke("StartScene2", 1.6f);
		}
		if(btn.transform.name == "Btn_Thema3")
		{
			manager.CurThema = 3;
			manager.PlayerNum = 1;
			thema3.GetComponent<MyTweenRotation>().enabled = true;
			Invoke("StartScene3", 1.6f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	void StartScene1()
	{
		Application.LoadLevel("MainMenu");
	}

	void StartScene2()
	{
		Application.LoadLevel("MainMenu2");
	}
	
	void StartScene3()
	{
		Application.LoadLevel("Loading");
	}
}
