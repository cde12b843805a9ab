/*
 * Slides a player's turn panel on and off screen and counts down a 40-second turn. Show restarts
 * the timer coroutine, and each tick lowers the count by one and reschedules itself. The ticking
 * stops once the panel is closed or the count reaches 0, which calls WGameManager.TimeOver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WTopPanel : MonoBehaviour 
{
    public WGameManager gManager;

    private RectTransform rectTransform;

    int time;

    public Text text_Timer;
    public Text text_Message;

    bool isClosed;

	// Use this for initialization
	void Awake () 
    {
        if (rectTransform == null)
        {
            rectTransform = gameObject.GetComponent<RectTransform>();
        }

        time = 40;
	}

    public void Show()
    {
        LeanTween.move(rectTransform, new Vector3(0f, 0f, 0f), 1.0f).setEase(LeanTweenType.easeInOutSine);
        isClosed = false;
        // Stops any running countdown by name first so two chains never tick at once. Only Close
        // resets time, so showing again without closing continues from the current count.
        StopCoroutine("StartTimer");
        StartCoroutine("StartTimer");
    }

    public void Close()
    {
        LeanTween.move(rectTransform, new Vector3(0f, 120f, 0f), 1.0f).setEase(LeanTweenType.easeInOutSine);
        isClosed = true;
        time = 40;
    }

    IEnumerator StartTimer()
    {

        // The value shown after the first second is 39; after 40 ticks it reaches 0.
        yield return new WaitForSeconds(1f);

        if (!isClosed)
        {
            time--;

            text_Timer.text = time.ToString();

            if (time <= 0)
            {
                gManager.TimeOver();
            }
            else
            {
                StartCoroutine("StartTimer");
            }
        }

       
    }

    public void SetMessage(string text)
    {
        text_Message.text = text;
    }
}
