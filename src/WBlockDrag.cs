using UnityEngine;

/// <summary>
/// A mouse release on a draggable block selects it. A later press on that same block starts
/// dragging it.
/// </summary>
public class WBlockDrag : MonoBehaviour
{
	public GameObject selectedBlock;                            // 선택된 블럭 오브젝트
    public Mesh[] selectedBlockMesh;                            // 선택할 수 있는 블럭 메쉬들

    public bool isSelectPossible = true;                        // 블럭 선택 가능 여부
    public GameObject camTarget;                                // 카메라 타겟 오브젝트

    private GameObject curBlock;                     
    private Vector3 screenPoint;
    private Vector3 offset;                                     // 오브젝트 드래그 중심 위치를 조정하기 위한 벡터
    private float _lockedYPosition;                             // Debug 코드

    private Transform _object;                                  // 오브젝트 Transform 컴포넌트
    private float dist;                                         // 오브젝트 카메라간 거라거
    private GameObject _pickOBJ;                                // 선택된 오브젝트
    private bool dragable;
    private float _orinDistM;
    private float _changeDistM;

    public WTopPanel topPanel;

    void Update()
    {
        // 레이생성
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitObj;

        // 드래그 시작. 블럭에 드래그해야 카메라 움직임 멈춤
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hitObj, Mathf.Infinity) && hitObj.collider.tag == "Draggable" && hitObj.collider.gameObject.layer == 8 )
        {
            if(_pickOBJ == hitObj.collider.transform.gameObject )       // 선택한 오브젝트에 한해서만 드래그 가능하도록
            {
                // Camera navigation and gravity are turned off while holding and restored on
                // release, so the block neither falls nor fights the camera.
                Camera.main.gameObject.GetComponent<CameraNav>().isPossible = false;
                _pickOBJ.GetComponent<Rigidbody>().useGravity = false;
                _object = hitObj.transform;
                // offset keeps the grab point fixed relative to the block so it does not snap to
                // the pointer. dist holds the depth along the ray.
                offset = _object.position - hitObj.point;
                dist = (ray.origin - hitObj.point).magnitude;
                dragable = true;
                // This is distance from the world origin, not from the camera. It is compared
                // against the value taken during the drag.
                _orinDistM = ray.GetPoint(dist).magnitude;

                if (WState.playMode == WState.EPlayMode.eFreeMode)
                {
                    // 자유모드에서는 Rigidbody를 잠그고 드래그 시작
                    _pickOBJ.GetComponent<Rigidbody>().freezeRotation = true;
                }
            }
            else
            {
                dragable = false;
            }
        }

        // 드래그 중
        if (Input.GetMouseButton(0) && _pickOBJ  && dragable )
        {
            _changeDistM = ray.GetPoint(dist).magnitude;

            if (WState.playMode != WState.EPlayMode.eFreeMode ) // 자유모드가 아닌 블럭쌓기 모드
            {
                // 점점 멀어짐 또는 점점 가까워짐 값을 이용해 드래그 중에 플레이어의 블록쌓기 방식을 판단한다.
                // 정해진 값 이상으로 멀어짐 -> 블록생성 방식
                if ((_changeDistM - _orinDistM) > 0.2f)
                {
                    isSelectPossible = false;
                }
                // Stacking modes keep the block's height and follow the pointer only in X and Z.
                // Free mode follows in all three axes.
                _pickOBJ.transform.position = new Vector3((ray.GetPoint(dist) + offset).x, _pickOBJ.transform.position.y, (ray.GetPoint(dist) + offset).z);
            }
            else
            {
                _pickOBJ.transform.position = new Vector3((ray.GetPoint(dist) + offset).x, (ray.GetPoint(dist) + offset).y, (ray.GetPoint(dist) + offset).z);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // 마우스가 오브젝트를 클릭중이 아닐 때 만 동작
            if (Physics.Raycast(ray, out hitObj) && hitObj.collider.transform.gameObject.tag == "Draggable" && hitObj.collider.gameObject.layer == 8 )
            {
                if( _pickOBJ == hitObj.collider.transform.gameObject )
                {
                    // 클릭한 오브젝트가 자기 자신일 경우
                }
                else if( isSelectPossible )
                {
                    // 클릭한 오브젝트가 새로운 오브젝트 일 경우

                    // The dragged block gets its gravity back before the pick moves on.
                    if( _pickOBJ != null )
                        _pickOBJ.GetComponent<Rigidbody>().useGravity = true;

                    // The highlight is detached first so its world position, scale and rotation
                    // are set free of the old parent. It is then reparented so it follows the new
                    // block.
                    _pickOBJ = hitObj.collider.transform.gameObject;
                    selectedBlock.transform.parent = null;

                    if (_pickOBJ.GetComponent<WBlock>().blockType == WBlock.BlockType.eCube)
                    {
                        selectedBlock.GetComponent<MeshFilter>().mesh = selectedBlockMesh[0];
                    }
                    else if(_pickOBJ.GetComponent<WBlock>().blockType == WBlock.BlockType.eCylinder )
                    {
                        selectedBlock.GetComponent<MeshFilter>().mesh = selectedBlockMesh[1];
                    }
                    else {/*not possible*/ }

                    selectedBlock.transform.position = _pickOBJ.transform.position;
                    // Makes the highlight slightly larger than the block so it encloses it, for
                    // example scale 2 becomes 2.1.
                    selectedBlock.transform.localScale = _pickOBJ.transform.localScale * 1.05f;
                    selectedBlock.transform.rotation = _pickOBJ.transform.rotation;
                    selectedBlock.transform.parent = _pickOBJ.transform;

                    // Colour depends on this object's name: "Player1" gets blue and any other name
                    // gets red, both at 0.7 alpha.
                    if (gameObject.name == "Player1")
                    {
                        selectedBlock.GetComponent<MeshRenderer>().material.color = new Color(0.0f, 0.0f, 1.0f, 0.7f);
                    }
                    else
                    {
                        selectedBlock.GetComponent<MeshRenderer>().material.color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 0.7f);
                    }

                    // Eases the camera target onto the newly picked block over 0.5 seconds.
                    LeanTween.move(camTarget, _pickOBJ.transform.position, 0.5f).setEase(LeanTweenType.easeInOutSine);
                    topPanel.SetMessage("Drag");
                }
            }
            else 
            {
                // 아무 장소도 클릭하지 않았을 때
            }

            // Any release restores gravity and camera navigation for the current pick, even when
            // the release is not over it.
            if( _pickOBJ != null)
            {
                _pickOBJ.GetComponent<Rigidbody>().useGravity = true;
                Camera.main.gameObject.GetComponent<CameraNav>().isPossible = true;
                dragable = false;
                topPanel.SetMessage("Drag");
                if (WState.playMode == WState.EPlayMode.eFreeMode)
                    _pickOBJ.GetComponent<Rigidbody>().freezeRotation = false;
            }
        }

    }
}
