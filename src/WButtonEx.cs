/*
 * Gives its GameObject a Button, Toggle or Slider chosen by bType, then relays that control's
 * clicks or value changes through static events that carry the GameObject's name. Because the
 * events are static, one subscription hears every instance, so handlers can tell controls apart
 * only by comparing that name. eNone adds no component and relays nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WButtonEx : MonoBehaviour {
    // 버튼 타입
    public enum ButtonType
    {
        eNone,
        eButton,
        eToggle,
        eSlider,
    }
    /// <summary>
    /// Read once in Start, so changing it later does not rebuild the control or its listener.
    /// </summary>
    public ButtonType bType;

    // 버튼 클릭 이벤트 핸들러
    public static event ButtonClickHandler BtnOnClick;
    /// <summary>
    /// Two controls whose GameObjects share a name cannot be told apart by a handler.
    /// </summary>
    public delegate void ButtonClickHandler(string name);
   
    // 토글 이벤트 핸들러
    public static event ToggleClickHandler ToggleOnClick;
    public delegate void ToggleClickHandler(string name, bool value);
    
    // 슬라이더 이벤트 핸들러
    public static event SliderChangeHandler SliderOnChange;
    public delegate void SliderChangeHandler(string name, float value);


    void Start () {
        InitButton();
	}

    private void InitButton()
    {
        // Each case keeps an existing component of that kind or adds one, then fetches it again so
        // the listener attaches to whichever one is present.
        switch(bType)
        {
            case ButtonType.eButton:
                if(!gameObject.GetComponent<Button>())
                {
                    gameObject.AddComponent<Button>();
                }
                Button btn = gameObject.GetComponent<Button>();
                btn.onClick.AddListener(OnButtonClick);
                break;
            case ButtonType.eToggle:
                if(!gameObject.GetComponent<Toggle>())
                {
                    gameObject.AddComponent<Toggle>();
                }
                Toggle toggle = gameObject.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(OnToggleValueChange);
                break;
            case ButtonType.eSlider:
                if(!gameObject.GetComponent<Slider>())
                {
                    gameObject.AddComponent<Slider>();
                }
                Slider slider = gameObject.GetComponent<Slider>();
                slider.onValueChanged.AddListener(OnSliderValueChange);
                break;
        }
    }

    void OnButtonClick()
    {
        // 버튼 클릭 이벤트
        BtnOnClick(gameObject.name);
    }

    void OnToggleValueChange(bool value)
    {
        // 토글 value 변경 이벤트
        ToggleOnClick(gameObject.name, value);
    }

    void OnSliderValueChange(float value)
    {
        // 슬라이더 value 변경 이벤트
        SliderOnChange(gameObject.name, value);
    }
}
