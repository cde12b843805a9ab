using UnityEngine;


public class WRotateCamera : MonoBehaviour
{
    public GameObject target;
    public float speed;

	// Use this for initialization
	void Start () 
    {

	}

	// Update is called once per frame
	void Update () 
    {
        // Orbits the camera around the target's world up axis at speed degrees per second,
        // independent of frame rate.
        gameObject.transform.RotateAround(target.transform.position,Vector3.up,Time.deltaTime * -speed);

	}
}
