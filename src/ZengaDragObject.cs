using UnityEngine;

/// <summary>
/// Sits disabled on each block of the tower. While enabled (GameManagerTouch enables it on the picked
/// block), a finger that touched the block and moves carries it in the camera's view, as WBlockDrag
/// does with the mouse. Gravity and rotation around the hold are left to GameManagerTouch.
/// </summary>
public class ZengaDragObject : MonoBehaviour {
	private float dist;
	private Vector3 offset;
	private bool drag;
	
	// Update is called once per frame
	void Update () {
		foreach(Touch touch in Input.touches)
		{
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			
			if(touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
			{
				// The grab point keeps its distance from the camera and its offset from the block.
				offset = transform.position - hit.point;
				dist = (ray.origin - hit.point).magnitude;
				drag = true;
			}
			
			if(touch.phase == TouchPhase.Moved && drag)
			{
				transform.position = ray.GetPoint(dist) + offset;
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				drag = false;
			}
		}
	}
}
