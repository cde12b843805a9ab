/*
 * Sets the attached Text once in Awake, to m_strKR when the system language is Korean and to
 * m_strEN for any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    public string m_strKR;
    public string m_strEN;

    // Use this for initialization
    void Awake()
    {
        // An object without a Text component is left unchanged.
        if (gameObject.GetComponent<Text>())
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                gameObject.GetComponent<Text>().text = m_strKR;
            }
            else
            {
                gameObject.GetComponent<Text>().text = m_strEN;
            }
        }
    }
}
