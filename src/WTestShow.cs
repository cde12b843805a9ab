/*
 * Pushes preset blocks with the number keys: releasing a key applies a force along that block's
 * forward direction, scaled by its power entry, through Rigidbody.AddForce in its default force
 * mode.
 */
using UnityEngine;

public class WTestShow : MonoBehaviour 
{
    public GameObject[] selectedBlock;

    public int[] power;

    int floor = 8;
    int center = 4;

    // Use this for initialization
	void Start () 
    {


	}
	
	// Update is called once per frame
	void Update () 
    {
        // Keys 1 to 9 map to indices 0 to 8 and key 0 to index 9, so both arrays need ten entries
        // for every key to work, and each block needs a Rigidbody. The checks are independent, so
        // keys released in the same frame each push their block.
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            selectedBlock[0].GetComponent<Rigidbody>().AddForce(selectedBlock[0].transform.forward * power[0]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            selectedBlock[1].GetComponent<Rigidbody>().AddForce(selectedBlock[1].transform.forward * power[1]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            selectedBlock[2].GetComponent<Rigidbody>().AddForce(selectedBlock[2].transform.forward * power[2]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            selectedBlock[3].GetComponent<Rigidbody>().AddForce(selectedBlock[3].transform.forward * power[3]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            selectedBlock[4].GetComponent<Rigidbody>().AddForce(selectedBlock[4].transform.forward * power[4]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha6))
        {
            selectedBlock[5].GetComponent<Rigidbody>().AddForce(selectedBlock[5].transform.forward * power[5]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha7))
        {
            selectedBlock[6].GetComponent<Rigidbody>().AddForce(selectedBlock[6].transform.forward * power[6]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            selectedBlock[7].GetComponent<Rigidbody>().AddForce(selectedBlock[7].transform.forward * power[7]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha9))
        {
            selectedBlock[8].GetComponent<Rigidbody>().AddForce(selectedBlock[8].transform.forward * power[8]);
        }

        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            selectedBlock[9].GetComponent<Rigidbody>().AddForce(selectedBlock[9].transform.forward * power[9]);
        }
    }
}
