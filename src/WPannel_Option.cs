/*
 * Pause menu for the game scene, opened by WGameManager on Escape. It scales itself in and out
 * with LeanTween instead of being deactivated, so its click handler stays subscribed while hidden.
 * Its buttons return to the Robby scene, resume or quit, and Start fetches a promotion image and
 * link target in the background.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WPannel_Option : MonoBehaviour 
{
    public RawImage m_imgPromotion;

    public WGameManager gManager;

    string m_strPromationURL = "https://play.google.com/store/apps/details?id=com.example.promoapp";


	// Use this for initialization
	void Start () 
    {
        StartCoroutine("GetPromotionImage");
        StartCoroutine("GetPromationURL");
	}

    void OnEnable()
    {
        WButtonEx.BtnOnClick += new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);
    }

    void OnDisable()
    {
        WButtonEx.BtnOnClick -= new WButtonEx.ButtonClickHandler(WButtonEx_BtnOnClick);
    }

    void WButtonEx_BtnOnClick(string name)
    {
        if (name == "Btn_Option_Home")
        {
            SceneManager.LoadScene("Robby");
        }

        if (name == "Btn_Option_Continue")
        {
            Close();
        }

        if (name == "Btn_Option_Exit")
        {
            Application.Quit();
        }
    }

    public void Show()
    {
        LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInOutSine);
    }

    public void Close()
    {
        LeanTween.scale(this.gameObject, new Vector3(0f, 0f, 0f), 0.5f).setEase(LeanTweenType.easeInOutSine);
        // Clears the owner's flag so the next Escape press can open the menu again.
        gManager.isOptionShow = false;
    }

    IEnumerator GetPromationURL()
    {
        yield return null;

        m_strPromationURL = "https://play.google.com/store/apps/details?id=com.example.promoapp";
    }

    IEnumerator GetPromotionImage()
    {
        WWW www = new WWW("www.promo-host.example/DropDownBlock3D/Promotion.png");

        yield return www;

        // The image is applied only if the download succeeded; SetNativeSize then sizes the
        // RawImage to the texture.
        if (www.isDone && www.error == null)
        {
            m_imgPromotion.texture = www.texture;
            m_imgPromotion.SetNativeSize();
        }
    }

    public void GoPromationPage()
    {
        Application.OpenURL(m_strPromationURL);
    }
}
