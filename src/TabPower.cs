using UnityEngine;

public class TabPower : MonoBehaviour
{
    /// <summary>
    /// Only a delegate type is declared. This component adds no behaviour of its own.
    /// </summary>
    public delegate void OnValueChange(float val);


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    
}
