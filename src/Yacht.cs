using UnityEngine;

public class Yacht : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the camera's rotation each frame so the object always faces the same way as the
        // view, like a billboard.
        Quaternion targetRotation = Camera.main.transform.rotation;

        gameObject.transform.rotation = targetRotation;
    }
}
