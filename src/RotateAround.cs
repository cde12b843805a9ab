using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public GameObject target;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Orbits the target about world Y at 10 degrees per second, clockwise when viewed from
        // above.
        gameObject.transform.RotateAround(target.transform.position, Vector3.up, -10 * Time.deltaTime);

    }
}
