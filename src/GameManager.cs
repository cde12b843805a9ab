/*
 * Drives mouse picking and handling of blocks tagged "Zenga". A first click on a block selects it,
 * highlights it and eases the CamTarget object above it. A later press on the same block becomes a
 * drag once the button has been held past 0.1 seconds. If it is released sooner, it is a tap that
 * pushes the block along the axis the camera faces. Press, drag and selection state persist in
 * fields across Update calls, and Start must first find the camera, its CameraNav and the Variable
 * component whose CurThema picks one of two highlight styles.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GameObject cam;
	private CameraNav camScript;
	
	private GameObject _pickOBJ;
	private Color _pickColor;
	/// <summary>
	/// Half-transparent red that the selection overlay pulses toward in themes other than 2.
	/// </summary>
	private Color redColor = new Color(1f, 0f, 0f, 0.6f);
	public float dragPower;
	public float tabPower;
	private Vector3 v3LocalPoint;
	
	private Variable manager;
	public Material mat;
	
	public GameObject cameraTarget;
	private Vector3 _pickObjPos;
	/// <summary>
	/// True only between a press on the already-selected block and the next release.
	/// </summary>
	private bool drag;
	
	/// <summary>
	/// Set on that same press and cleared as soon as dragging actually begins; a release while it
	/// is still true counts as a tap.
	/// </summary>
	private bool touchPossible;
	private float clicktime;
	
	/// <summary>
	/// Rotation captured at press time and reapplied every drag frame, so the block keeps its
	/// orientation while moved by hand.
	/// </summary>
	private Quaternion pickObjRot;	
	
	public GameObject selectedBlock;
	
	void Awake(){		
	}
	
	// Use this for initialization
	void Start () {
		clicktime = 0;
		
		drag = false;
		touchPossible= false;		

		cam = GameObject.Find("Main Camera");
		cameraTarget = GameObject.Find("CamTarget");
		camScript = cam.GetComponent<CameraNav>();
		
		manager = GetComponent<Variable>();
		mat = manager.ZengaMat;
		
		_pickColor = Color.white;
		
		// One shared highlight object is loaded from Resources and parked at 1000,1000,1000 until
		// the first selection moves it onto a block.
		selectedBlock = (GameObject)Instantiate(Resources.Load("SelectedBlock"));
		selectedBlock.transform.position = new Vector3(1000,1000,1000);
		
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Only a press on the block already in _pickOBJ arms dragging and clears
		// camScript.isPossible; a press on any other Zenga leaves selection to the release handler
		// below.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
			{
			if (hit.collider.transform.gameObject.tag == "Zenga")
			{
 				if(_pickOBJ == hit.collider.transform.gameObject)
				{
					camScript.isPossible = false;
					
					drag = true;
					touchPossible = true;
					
					pickObjRot = _pickOBJ.transform.localRotation;
				}
				else
				{
					camScript.isPossible = true;
					drag = false;	
				}
			}
		}
		
		if(Input.GetMouseButton(0))
		{
			// Holding the button accumulates clicktime; dragging starts only once it passes 0.1
			// and a block is selected, which also clears touchPossible so the release is not
			// treated as a tap.
			clicktime += Time.deltaTime;
			
			if(clicktime > 0.1f && _pickOBJ)
			{
				if(drag == true)
				{
					// Gravity stays off while dragging so the block holds where the mouse puts it;
					// the release branch turns it back on.
					_pickOBJ.GetComponent<Rigidbody>().useGravity = false;
					touchPossible = false;
		
					clicktime += Time.deltaTime;
					_pickOBJ.transform.localRotation = pickObjRot;
					
					// Move zenga with mouse
					if(cam.transform.localRotation.eulerAngles.y >= 0 &&
						cam.transform.localRotation.eulerAngles.y <= 45)
					{
						// This band and the four below map mouse deltas onto world axes by camera
						// yaw: at yaw 270 (the 225 to 315 band) Mouse X moves the block along z
						// and Mouse Y along y, while at yaw 180 Mouse X is negated along x.
						_pickOBJ.transform.localPosition += new Vector3(Input.GetAxis("Mouse X") , Input.GetAxis("Mouse Y"), 0); 
					}
					if(cam.transform.localRotation.eulerAngles.y >= 315 &&
					cam.transform.localRotation.eulerAngles.y < 360)
					{
						_pickOBJ.transform.localPosition += new Vector3(Input.GetAxis("Mouse X") , Input.GetAxis("Mouse Y"), 0); 
					}
					
					if(cam.transform.localRotation.eulerAngles.y >= 225 &&
					cam.transform.localRotation.eulerAngles.y < 315)
					{
						_pickOBJ.transform.localPosition += new Vector3( 0 , Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X") ) ; 
					}
					
					if(cam.transform.localRotation.eulerAngles.y >= 135 &&
					cam.transform.localRotation.eulerAngles.y < 225)
					{
						_pickOBJ.transform.localPosition += new Vector3(-Input.GetAxis("Mouse X") , Input.GetAxis("Mouse Y"), 0);
					}
					
					if(cam.transform.localRotation.eulerAngles.y > 45 &&
					cam.transform.localRotation.eulerAngles.y < 135)
					{
						_pickOBJ.transform.localPosition += new Vector3(0, Input.GetAxis("Mouse Y"), -Input.GetAxis("Mouse X")); 
					}

				}
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// On release, clicktime resets and gravity returns to the selected block whether or
			// not anything was dragged.
			clicktime = 0;
			
			if(_pickOBJ)
			{
				_pickOBJ.GetComponent<Rigidbody>().useGravity = true;
				drag = false;
			}
			
			// A release over a Zenga either selects a different block or, when it is the selected
			// one and touchPossible survived the press, taps it.
			if(Physics.Raycast(ray, out hit) && hit.collider.transform.gameObject.tag == "Zenga")
			{	
				if(_pickOBJ != hit.collider.transform.gameObject)
				{
					if(_pickOBJ != null)
					{
						// In theme 2 blocks are recoloured directly, so the previous block is
						// eased back to the colour saved when it was picked.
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
					
					// Outside theme 2 the shared overlay is scaled to 102 percent of the block and
					// parented to it, so it follows the block as it moves.
					if(manager.CurThema != 2)
					{
						selectedBlock.transform.position = _pickOBJ.transform.position;
						selectedBlock.transform.localScale = _pickOBJ.transform.localScale * 1.02f;
						selectedBlock.transform.rotation = _pickOBJ.transform.rotation;
						selectedBlock.transform.parent = _pickOBJ.transform;

						iTween.ColorTo(selectedBlock, iTween.Hash("color", redColor, "time", 1f, "looptype", iTween.LoopType.pingPong));
					}
					
					if(manager.CurThema == 2)
					{
					iTween.ColorTo(_pickOBJ, iTween.Hash("color",Color.red,"time", 1f, "looptype", iTween.LoopType.pingPong));
					}
					
					// Subtracting (0,-10,0) puts CamTarget 10 units above the block, e.g. a block
					// at (2,5,0) gives (2,15,0), reached over 0.5 seconds.
					iTween.MoveTo(cameraTarget, iTween.Hash("position", _pickOBJ.transform.position - new Vector3(0, -10, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
				}
				else
				{
					if(touchPossible == true)
					{
						touchPossible = false;
						// The Touch effect appears at the hit point and is destroyed after one
						// second.
						GameObject mouseEffect = (GameObject)Instantiate(Resources.Load("Explosion/Touch"));
						mouseEffect.transform.position = hit.point;
						Destroy(mouseEffect, 1);
						// Zenga touched to tab direction
						if(cam.transform.localRotation.eulerAngles.y >= 0 &&
						cam.transform.localRotation.eulerAngles.y <= 45)
						{
							// Tap force uses the same yaw bands as dragging: 0 to 45 or 315 to 360
							// pushes along +z, 225 to 315 along -x, 135 to 225 along -z, and 45 to
							// 135 along +x.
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
						
					}
					else
					{
						touchPossible = false;
					}
				}
			}			
			// Set back to true on every release, even when the ray hit nothing.
			camScript.isPossible = true;
		}
	}
}
