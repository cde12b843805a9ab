/*
 * Runs the computer opponent as a coroutine state machine. Wait idles, Search picks a block,
 * Select highlights it and moves the camera, Push shoves it, and End returns to Wait. ComputerFSM
 * keeps starting the coroutine named by comState, and each state loops until SetState raises
 * _isNewState. Nothing here leaves Wait, so that takes an outside SetState call. SetBlockInfo
 * supplies the tower parent, whose children are named JengaBlock plus a number, three per floor.
 */
using UnityEngine;
using System.Collections;

public class WComputer : MonoBehaviour {
	GameObject selectedBlock;
	WState manager;
	public GameObject camTarget;
	public GameObject pBlock;
	public GameObject redBlock;
	Color redColor = new Color( 1f, 0f, 0f, 0.7f );
	public Mesh[] selectedBlockMesh;
		
	public enum ComputerState
	{
		Wait,   //0
		Search, //1
		Select, //2
		Push,   //3
		End     //4
	}
	
	/// <summary>
	/// Static, so every instance shares it; its ToString() is also the name of the coroutine
	/// ComputerFSM starts.
	/// </summary>
	public static ComputerState comState;
    

	public int floorNum;
    public GameObject gManager;
    public WTopPanel topPanel;
	int _shotPower;
	int selectedFloor;
    /// <summary>
    /// Cleared when each state starts and set by SetState, which ends the running state's loop so
    /// ComputerFSM moves on.
    /// </summary>
    bool _isNewState;

	void Awake()
	{
		manager = gameObject.GetComponent<WState>();
		floorNum = manager.JengaFloorTotalNum;

        SetState(ComputerState.Wait);
	}

   public void SetBlockInfo( GameObject parents, int _floorNum )
    {
		pBlock = parents;
		floorNum = _floorNum;

		SetShotPower();
    }

	/// <summary>
	/// Floors 7 to 15 give 4400 plus 200 per floor above 7, so 10 floors gives 5000; any other
	/// count gets 4000.
	/// </summary>
	void SetShotPower()
	{
		switch( floorNum )
		{
			case 7:
				_shotPower = 4400;
				break;
			case 8:
				_shotPower = 4600;
				break;
			case 9:
				_shotPower = 4800;
				break;
			case 10:
				_shotPower = 5000;
				break;
			case 11:
				_shotPower = 5200;
				break;
			case 12:
				_shotPower = 5400;
				break;
			case 13:
				_shotPower = 5600;
				break;
			case 14:
				_shotPower = 5800;
				break;
			case 15:
				_shotPower = 6000;
				break;
			default:
				_shotPower = 4000;
				break;
		}
	}

	void OnEnable()
	{
		StartCoroutine( ComputerFSM() );
	}

	public void SetState(ComputerState newState)
	{
        _isNewState = true;
        comState = newState;
		
	}

	
	IEnumerator ComputerFSM()
	{
		while(true)
		{
			_isNewState = false;
			yield return StartCoroutine( comState.ToString() );
		}
	}
    
	IEnumerator Wait()
	{
		topPanel.SetMessage( "Wait" );	//AI가 상태가 변화하는 시점에 메시지 바꿔줌 
        do
        {
	        yield return null;
    		if (_isNewState) {
                break;
            }
        } while (!_isNewState);
	}

	
	/// <summary>
	/// Counts the floor's surviving blocks: floor n holds JengaBlock(3n-2) to JengaBlock(3n), so
	/// floor 4 checks 10, 11 and 12.
	/// </summary>
	int SearchFloorInBlock( int randSelect ) {
		int result = 0;
		for( int j = randSelect * 3 - 2; j <= randSelect * 3; j++ ) {
			if( pBlock.transform.Find( "JengaBlock" + j.ToString() ) ) {
				result++;
			}
		}
			
		return result;
	}

	/// <summary>
	/// True when any floor from 2 to floorNum-1 still has all three blocks; the bottom and top
	/// floors are ignored.
	/// </summary>
	bool SearchFloorInBlockCnt( int floorNum ) {

		int[] floorInBlockCnt = new int[floorNum];
		for( int i = 2; i <= floorNum-1; i++ ) {
			for(int j = 0; j<3 ; j++) {
				if( pBlock.transform.Find( "JengaBlock" + (i*3-2+j).ToString() ) ) {
					floorInBlockCnt[i-2]++;
				}
			}
		}

		for(int i=0 ; i<floorInBlockCnt.Length;i++) {
			if(floorInBlockCnt[i] == 3) {
				return true;
			}
		}

		return false;
	}

	IEnumerator Search()
	{
		WState.playerAutority = WState.PlayerAutority.eShot_Com;

		topPanel.SetMessage( "Search" ); //"블록을 조사하는 중입니다..." ); 

        do {	// 조건에 맞는 경우에 수행하는 로직
            yield return null;

            bool burnoutFloor = SearchFloorInBlockCnt( floorNum );
			// The integer Random.Range excludes its upper bound, so the floor is 2 to floorNum-1.
			selectedFloor = Random.Range( 2, floorNum );
		    int floorPack = SearchFloorInBlock( selectedFloor );
            
			// While some middle floor is full, only a block on a full floor is taken. Otherwise a
			// random child at index 1 or higher is kept unless it sits on floor 1 or floorNum.
			if( burnoutFloor ) {

				if( floorPack == 3 ) {	
                    // 몇층의 내용을 검사한다.
                    int j = Random.Range( selectedFloor*3-2, selectedFloor*3+1 );
                    selectedBlock = pBlock.transform.Find( "JengaBlock" + j.ToString() ).gameObject;
                    SetState( ComputerState.Select );

				}
			}
			else {
				int cnt = Random.Range( 1, pBlock.transform.childCount );
                selectedBlock = pBlock.transform.GetChild(cnt).gameObject;

                if (selectedBlock.GetComponent<WBlock>().floor != 1 && 
                    selectedBlock.GetComponent<WBlock>().floor != floorNum)
                {
                    selectedFloor = selectedBlock.GetComponent<WBlock>().floor;
                    SetState(ComputerState.Select);
                }
			}
            if (_isNewState) {
                break;
            }
		} while (!_isNewState);
	}

	IEnumerator Select()
	{
		topPanel.SetMessage( "Select" );  //"선택했습니다..." );
	
		yield return new WaitForSeconds( 1.0f );
	
		Transform pickedCube = selectedBlock.transform;
			
		// distance, x축 회전, y축 회전, 타격 좌표, 고정 여부, (아직 모름), 사용안함, 타격좌표로 애니메이션 시간(0으로 처리시 자동 조절)
		Camera.main.gameObject.GetComponent<CameraNav>().Cam_event( Camera.main.gameObject.GetComponent<CameraNav>().distance, pickedCube.localRotation.eulerAngles.y, 0, pickedCube.position, true, 0f, 0f, 2f );

		do {
	        yield return null;
	        
        	//선택한 블럭에 redBlock 표시
			redBlock.transform.parent = null;
			//블럭 원형, 일자 구분
			if( selectedBlock.GetComponent<WBlock>().blockType == WBlock.BlockType.eCube ) {
				redBlock.GetComponent<MeshFilter>().mesh = selectedBlockMesh[0];
	        }
			else if( selectedBlock.GetComponent<WBlock>().blockType == WBlock.BlockType.eCylinder) {
				redBlock.GetComponent<MeshFilter>().mesh = selectedBlockMesh[1];
	        }
            // The red mesh copies the block's pose at 1.02 scale so it encloses the block, then is
            // parented so it follows it.
            redBlock.transform.position = selectedBlock.transform.position;
            redBlock.transform.localScale = selectedBlock.transform.localScale*1.02f;
            redBlock.transform.rotation = selectedBlock.transform.rotation;
            redBlock.transform.parent = selectedBlock.transform;
            redBlock.GetComponent<MeshRenderer>().material.color = redColor;

            yield return new WaitForSeconds( 3.0f );

			SetState( ComputerState.Push );
			if (_isNewState)
            {
                break;
            }
        } while (!_isNewState);
	}

	IEnumerator Push()
	{
        topPanel.SetMessage( "Push" );	//"타격하고 있습니다..." );

        do {
            yield return null;
            
			// Higher floors get less force: with 10 floors (5000), a floor-4 block is pushed along
			// its forward axis with 5000 - 400 = 4600.
			int power = _shotPower - selectedBlock.GetComponent<WBlock>().floor * 100;
            selectedBlock.GetComponent<Rigidbody>().AddForce(selectedBlock.transform.forward * power);          
			
			yield return new WaitForSeconds( 1.0f );

            SetState(ComputerState.End);
            if (_isNewState) {
                break;
            }
        } while (!_isNewState);		
	}

	IEnumerator End()
	{

        // After one second End switches to Wait, which shows Wait until an outside SetState.
        do {
            yield return null;
            yield return new WaitForSeconds(1.0f);
            SetState(ComputerState.Wait);
		} while (!_isNewState);
	}
}
