/*
 * Spins its object about its local forward axis at speed degrees per second, only while the
 * parent's own active flag is set.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public float speed;                                  // UI 오브젝트 회전 속도

    void Start()
    {

    }

    void Update()
    {

        if( gameObject.transform.parent.gameObject.activeSelf )
        { 
            transform.Rotate(Vector3.forward, speed * Time.deltaTime);
        }
    }
}
