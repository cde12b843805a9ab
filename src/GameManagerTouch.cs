/*
 * Touch-screen block picking: every frame it walks all active touches. A touch that begins on the
 * already-selected Zenga arms a drag and freezes that block's gravity and rotation. When a touch
 * ends, it either selects a newly hit block or taps the selected one. Moving the block is left to
 * the ZengaDragObject component enabled on the selection. This class only holds physics and, once
 * a drag passes 0.1 seconds, starts CamMove so CamTarget follows the block. All touches share the
 * same fields, so a second finger reads and changes the same selection and timing state.
 */
using UnityEngine;
using System.Collections;

public class GameManagerTouch : MonoBehaviour {
	public GameObject cam;
	private CameraNav camScript;
	
	private GameObject _pickOBJ;
	private Color _pickColor;
	private Color redColor = new Color(1f, 0f, 0f, 0.6f);
	public GameObject selectedBlock;
	
	public float tabPower;
	private Vector3 v3LocalPoint;
	
	private Variable manager;
	public Material mat;
	
	public GameObject cameraTarget;
	private Vector3 _pickObjPos;
	private bool drag;
	AudioSource sound;
	
	private float clicktime;
	private bool touchPossible;
	
	private Quaternion pickObjRot;
	/// <summary>
	/// Guards CamMove: set when a drag first starts it and cleared on touch end, which stops its
	/// self-rescheduling.
	/// </summary>
	private bool camLookAt;
		
	// Use this for initialization
	void Start () {
		clicktime = 0;
		
		// An AudioSource is added at runtime with the push2 clip, played after each tap.
		sound = gameObject.AddComponent<AudioSource>();
		sound.clip = (AudioClip)Resources.Load("push2");
		
		drag = false;

		cam = GameObject.Find("Main Camera");
		cameraTarget = GameObject.Find("CamTarget");
	
		drag = false;
		camScript = cam.GetComponent<CameraNav>();
		
		manager = GetComponent<Variable>();
		
		camLookAt = false;
		
		selectedBlock = (GameObject)Instantiate(Resources.Load("SelectedBlock"));
		selectedBlock.transform.position = new Vector3(1000,1000,1000);
		
		// mat is set only in theme 1 and _pickColor only in theme 2, the one theme that recolours
		// blocks directly.
		if(manager.CurThema == 1)
		{
			mat = manager.ZengaMat;
		}
		
		if(manager.CurThema == 2)
		{
			_pickColor = Color.white;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame from manager.TabPower and doubled in theme 2: a TabPower of 0.5
		// gives 3000 in themes 1 and 3 and 6000 in theme 2; any other theme keeps the previous
		// value.
		if(manager.CurThema == 1 || manager.CurThema == 3)
		{
			tabPower= 6000f * manager.TabPower;
		}

		if(manager.CurThema == 2)
		{
			tabPower = 12000f * manager.TabPower;
		}

		foreach(Touch touch in Input.touches)
		{
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			
		if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
			{
			if (hit.collider.transform.gameObject.tag == "Zenga")
			{
 				if(_pickOBJ == hit.collider.transform.gameObject)
				{
					// Pressing the selected block freezes its gravity and rotation and stores the
					// rotation for the move phase to reapply.
					_pickOBJ.GetComponent<Rigidbody>().useGravity = false;
					_pickOBJ.GetComponent<Rigidbody>().freezeRotation = true;
					camScript.isPossible = false;
					
						touchPossible = true;
						drag = true;
						
						pickObjRot = _pickOBJ.transform.localRotation;
				}
				else
				{
					camScript.isPossible = true;
					drag = false;	
				}
			}
		}
		
		if(touch.phase == TouchPhase.Moved)
			{
			clicktime += Time.deltaTime;
			
			// After 0.1 seconds of accumulated move time the touch counts as a drag, which cancels
			// the tap and starts CamMove once.
			if(clicktime > 0.1f && _pickOBJ)
			{
				if(drag == true)
				{
					_pickOBJ.GetComponent<Rigidbody>().useGravity = false;
					if(camLookAt == false)
					{
						camLookAt = true;
						StartCoroutine("CamMove");
					}
					touchPossible = false;
		
					clicktime += Time.deltaTime;
					_pickOBJ.transform.localRotation = pickObjRot;

					
				}
			}
		}
		
		if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			clicktime = 0;
			
			if(_pickOBJ)
			{
				_pickOBJ.GetComponent<Rigidbody>().useGravity = true;
				_pickOBJ.GetComponent<Rigidbody>().freezeRotation = false;
				drag = false;
				camLookAt = false;
				// On end or cancel physics is restored, camLookAt is cleared to stop CamMove, and
				// ZengaDragObject stays enabled on the held block.
				_pickOBJ.GetComponent<ZengaDragObject>().enabled = true;
			}
			
			// Selecting and tapping happen only on Ended; a Canceled touch only restores physics.
			if(touch.phase == TouchPhase.Ended && Physics.Raycast(ray, out hit) && hit.collider.transform.gameObject.tag == "Zenga")
			{	
				if(_pickOBJ != hit.collider.transform.gameObject)
				{
					if(_pickOBJ != null)
					{
						// The previous block loses ZengaDragObject so only the current selection
						// can be dragged; the new block gets it below.
						_pickOBJ.GetComponent<ZengaDragObject>().enabled = false;
						if(manager.CurThema == 2)
						{
						iTween.ColorTo(_pickOBJ, iTween.Hash("color",_pickColor,"time", 0.1f,"looptype", iTween.LoopType.none));
						}
					}
					
					_pickOBJ = hit.collider.transform.gameObject;

 					if(manager.CurThema == 2)
					{
						_pickColor = hit.collider.transform.gameObject.GetComponent<MeshRenderer>().material.color;
					}
					
					_pickObjPos = _pickOBJ.transform.position;

					if(manager.CurThema != 2)
					{
						
						selectedBlock.transform.position = _pickOBJ.transform.position;
						// Here the overlay is 104 percent of the block.
						selectedBlock.transform.localScale = _pickOBJ.transform.localScale * 1.04f;
						selectedBlock.transform.rotation = _pickOBJ.transform.rotation;
						selectedBlock.transform.parent = _pickOBJ.transform;
		
						iTween.ColorTo(selectedBlock, iTween.Hash("color", redColor, "time", 1f, "looptype", iTween.LoopType.pingPong));
					}

					if(manager.CurThema == 2)
					{
					iTween.ColorTo(_pickOBJ, iTween.Hash("color",Color.red,"time", 1f, "looptype", iTween.LoopType.pingPong));
					}

					iTween.MoveTo(cameraTarget, iTween.Hash("position", _pickOBJ.transform.position - new Vector3(0, -10, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));


					hit.collider.transform.gameObject.GetComponent<ZengaDragObject>().enabled = true;
				}
				else
				{
					if(touchPossible == true)
					{
						touchPossible = false;
						GameObject mouseEffect = (GameObject)Instantiate(Resources.Load("Explosion/Touch"));
						mouseEffect.transform.position = hit.point;
						Destroy(mouseEffect, 1);
						
						// Zenga touched to tab direction
						if(cam.transform.localRotation.eulerAngles.y >= 0 &&
						cam.transform.localRotation.eulerAngles.y <= 45)
						{
							// Same yaw bands as the mouse handler: 0 to 45 or 315 to 360 pushes
							// +z, 225 to 315 -x, 135 to 225 -z, 45 to 135 +x.
							_pickOBJ.rigidbody.AddForce(0 , 0, tabPower); 
						}
						if(cam.transform.localRotation.eulerAngles.y >= 315 &&
						cam.transform.localRotation.eulerAngles.y < 360)
						{
							_pickOBJ.rigidbody.AddForce(0, 0, tabPower); 
						}
						
						if(cam.transform.localRotation.eulerAngles.y >= 225 &&
						cam.transform.localRotation.eulerAngles.y < 315)
						{
							_pickOBJ.rigidbody.AddForce(-tabPower, 0, 0); 
						}
						
						if(cam.transform.localRotation.eulerAngles.y >= 135 &&
						cam.transform.localRotation.eulerAngles.y < 225)
						{
							_pickOBJ.rigidbody.AddForce(0, 0, -tabPower); 
						}
						
						if(cam.transform.localRotation.eulerAngles.y > 45 &&
						cam.transform.localRotation.eulerAngles.y < 135)
						{
							_pickOBJ.rigidbody.AddForce(tabPower, 0, 0); 
						}
						
						sound.audio.Play();
					}
					else
					{
						touchPossible = false;
					}

				}
			}			
			camScript.isPossible = true;
		}
		
		}
	}
	
	/// <summary>
	/// Waits 0.5 seconds, eases CamTarget to the block's current position without the 10 unit lift
	/// used on selection, then starts a fresh copy of itself while camLookAt is still true, so
	/// CamTarget follows the dragged block every half second; a copy already waiting still moves it
	/// once after the touch ends.
	/// </summary>
	IEnumerator CamMove()
	{
		yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(cameraTarget,iTween.Hash("position",_pickOBJ.transform.position,"time",0.5f,"easetype",iTween.EaseType.easeInOutSine));
			if(camLookAt == true)
			{
			StartCoroutine("CamMove");
			}
	}
}
