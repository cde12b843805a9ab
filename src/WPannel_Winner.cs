/*
 * End-of-match panel: Show sets the result text, scales the panel in, starts a looping background
 * spin and calls AdmobManager first; its button loads the CreateBlock2 scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WPannel_Winner : MonoBehaviour
{
    public GameObject img_BG_Effect;
    public Text textWinner;

    public void GoCreateScene()
    {
        SceneManager.LoadScene("CreateBlock2");
    }

    public void Show(string winner)
    {
        AdmobManager.Instance.showInterstitailAd();
        LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInOutSine);
        RotateEffect();

        textWinner.text = winner;
    }

    void RotateEffect()
    {
        // Swings between the current angle and 180 degrees on z over 5 seconds each way, looping
        // back and forth.
        LeanTween.rotate(img_BG_Effect, new Vector3(0f, 0f, 180f), 5.0f).setLoopType(LeanTweenType.pingPong);
    }
}
