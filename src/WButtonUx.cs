using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/* Desc - WButtonUx
 * 버튼 인터랙션을 추가해주는 컴포넌트
 * 
 * WButtonEx의 static 이벤트 BtnOnClick으로 버튼 클릭을 인식해 상황에 맞는 버튼 인터랙션을 발생
 */ 
public class WButtonUx : MonoBehaviour {
	// 버튼의 상태
	public enum ButtonState
	{
		eRollOver,
		eExit,
		eClicked
	}
	/// <summary>
	/// Static, so every WButtonUx instance shares a single state; a click on one button sets the
	/// state that the others read.
	/// </summary>
	static ButtonState btnState;
	
	// 위치 이동
	public float effectTime;	// 동작 시간
	public bool isMove;			// 위치 이동 여부
	public Vector2 moveOffset;	// 위치 오프셋
	private bool isMoving;

	// 스케일
	public bool isScale;	// 스케일 여부
	public float scaleSize;	// 스케일 양
	private bool isScaling;
	
	// 회전
	public bool isRotate;	// 회전 여부
	public float rotateAngle;	// 회전 양
	private bool isRotating;
	
	// 투명도
	public bool isTransparent;	// 투명도 여부
	public float transparentValue;	// 투명도 정도
	private bool isTransparenting;

	// 색상변경
	public bool isColorChange;	// 색상 변경 여부
	public Color colorValue;	// 색상 정도
	private bool isColorChanging;
	
	private Vector2 basicPos = new Vector2();
	private Vector3 localScale = new Vector3();
	private Color basicColor = new Color();
	
	/// <summary>
	/// This placeholder is replaced in OnEnable; tweens rely on that assignment having run.
	/// </summary>
	RectTransform rectTransform = new RectTransform();

	/// <summary>
	/// Subscribes here and unsubscribes in OnDisable so that disabled buttons stop reacting and no
	/// handler is added twice.
	/// </summary>
	void OnEnable()
	{
        //delegate 추가
		WButtonEx.BtnOnClick += WButtonEx_BtnOnClick;
		
        //기본 값 설정
		basicPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
		localScale = gameObject.GetComponent<RectTransform>().localScale;
        // Requires a Button on the same object; the normal color is the target that ColorChange
        // returns to.
        basicColor = gameObject.GetComponent<Button>().colors.normalColor;

		rectTransform = gameObject.GetComponent<RectTransform>();
	}

	void OnDisable()
	{
        //delegate 제거
		WButtonEx.BtnOnClick	-= WButtonEx_BtnOnClick;
	}

    //버튼 클릭에 대한 effect
	void UxExcute()
	{
        // 이동
		if( isMove && !isMoving )
		{
			Move( btnState );
		}

        // 스케일
        if (isScale && !isScaling)
		{
			Scale( btnState );
		}

        // 회전
        if (isRotate && !isRotating )
		{
			Rotate( btnState );
		}

        // 투명도
        if (isTransparent && !isTransparenting )
		{
			Transparent( btnState );
		}

        // 색상변경
        if (isColorChange && !isColorChanging )
		{
			ColorChange( btnState );
		}
	}
    //delegate Event Handler
	void WButtonEx_BtnOnClick(string name) 
	{
        // 버튼이 클릭됐을 때
		if( name == gameObject.name )
		{
			btnState = ButtonState.eClicked;
			UxExcute();
		}
	}
	
	/// <summary>
	/// Roll-over and exit handlers are not subscribed to any event in this class.
	/// </summary>
	void WButtonEx_BtnOnRollOver(string name) 
	{
        // 버튼에 롤오버됐을 때
		if( name == gameObject.name )
		{
			btnState = ButtonState.eRollOver;
			UxExcute();
		}
	}
	
	void WButtonEx_BtnOnExit(string name)
	{
        // 버튼에 롤오버에서 벗어났을 때
		if( name == gameObject.name )
		{
            btnState = ButtonState.eExit;
            //버튼의 선택상태 해제 
            EventSystem.current.SetSelectedGameObject(null);
			// Waits for running tweens before tweening back to the rest state; starting the exit
			// tweens early would be blocked by the busy flags.
			StartCoroutine( "GetBack" );
		}
	}
	
	//버튼 동작이 끝나면 원래 상태로 복귀
	IEnumerator GetBack()
	{
        // 상황에 맞는 버튼 UX 효과가 진행됐을 때
		if( isScaling || isColorChanging || isMoving || isRotating || isTransparenting )
		{
			yield return new WaitForSeconds( 0.01f );
			StartCoroutine( GetBack() );
		}
		else 
		{
			btnState = ButtonState.eExit;
			UxExcute();
        }     
	}
	
	// 버튼에 대한 UX 로직  Start  ---------------------------------------------------------------------
	public void Move( ButtonState bState )
	{
        //중간에 다른 UX요소가 끼어들지 않도록 true값 부여
		isMoving = true;

        // 롤오버일 때
		if( bState == ButtonState.eRollOver )
		{
            //위치 이동
            LeanTween.move(rectTransform, (basicPos + moveOffset), effectTime).setOnComplete(MoveEnd);
		}
        // 롤오버 해제
        else if (bState == ButtonState.eExit)
		{
			LeanTween.move( rectTransform, basicPos, effectTime).setOnComplete(MoveEnd);
		}
        // 클릭됐을 때
        else if (bState == ButtonState.eClicked)
		{
            //Ping-Pong으로 이동 후 다시 원래 위치로 복귀
			LeanTween.move( 
				rectTransform, 
				(basicPos + moveOffset - new Vector2(moveOffset.x * 0.4f, moveOffset.y * 0.4f )), 
				effectTime ).setLoopPingPong( 1 ).setOnComplete(MoveEnd);
		}
	}
	void MoveEnd()
	{
		isMoving = false;
	}
	
	public void Scale( ButtonState bState )
	{
		isScaling = true;

		if( bState == ButtonState.eRollOver )
		{
			LeanTween.scale( rectTransform, localScale * scaleSize, effectTime ).setOnComplete(ScaleEnd);
		}
		else if( bState == ButtonState.eExit )
		{
			LeanTween.scale( rectTransform, localScale, effectTime ).setOnComplete(ScaleEnd);
		}
		else if( bState == ButtonState.eClicked )
		{
			// The click pulse peaks at 90% of the roll-over scale, then returns.
			LeanTween.scale( rectTransform, localScale * scaleSize *0.9f, effectTime ).setLoopPingPong( 1 ).setOnComplete(ScaleEnd);
		}
	}
	void ScaleEnd()
	{
		isScaling = false;
	}
	
	void Rotate( ButtonState bState )
	{
		isRotating = true;

		if( bState == ButtonState.eRollOver )
		{
			LeanTween.rotate( rectTransform, new Vector3(10, 0, 0), effectTime ).setOnComplete(RotateEnd);
		}
		else if( bState == ButtonState.eExit )
		{
			LeanTween.rotate( rectTransform, new Vector3(-10, 0, 0), effectTime ).setOnComplete(RotateEnd);
		}
		else if( bState == ButtonState.eClicked )
		{
			LeanTween.rotate( rectTransform, rotateAngle, effectTime ).setLoopPingPong( 1 ).setOnComplete(RotateEnd);
		}
	}
	void RotateEnd()
	{
		isRotating = false;
	}
	
	void Transparent( ButtonState bState )
	{
		isTransparenting = true;

		if( bState == ButtonState.eRollOver )
		{
			LeanTween.alpha( rectTransform, transparentValue, effectTime ).setOnComplete(TransparentEnd);
		}
		else if( bState == ButtonState.eExit )
		{
			LeanTween.alpha( rectTransform, 1.0f, effectTime ).setOnComplete(TransparentEnd);
		}
		else if( bState == ButtonState.eClicked )
		{
			LeanTween.alpha( rectTransform, transparentValue, effectTime ).setLoopPingPong( 1 ).setOnComplete(TransparentEnd);
		}
	}
	void TransparentEnd()
	{
		isTransparenting = false;
	}

	void ColorChange( ButtonState bState )
	{
		isColorChanging = true;

		if( bState == ButtonState.eRollOver )
		{
			LeanTween.color( rectTransform, colorValue, effectTime ).setOnComplete(ColorChangeEnd);
		}
		else if( bState == ButtonState.eExit )
		{
			LeanTween.color( rectTransform, basicColor, effectTime ).setOnComplete(ColorChangeEnd);
		}
		else if( bState == ButtonState.eClicked ) 
		{
			// On click the tween runs toward the normal color, not colorValue, and back.
			LeanTween.color( rectTransform, basicColor, effectTime ).setLoopPingPong( 1 ).setOnComplete(ColorChangeEnd);
		}
	}
	void ColorChangeEnd()
	{
		isColorChanging = false;
	}
	//  -------------------------------------------------------------------------------
}
