/*
 * Acts as the trigger that catches blocks falling off the tower and decides, after each catch,
 * whether the game ends or the turn passes. Each caught block is counted, marked with a particle
 * and destroyed. CheckTopBlock then samples the three blocks given to SetTopBlock to see whether
 * they still move. CheckEnd waits and either calls GameOver, waits again while the top is
 * unsettled, or closes the shooter's panel and hands the turn on through ChangePlayer and the
 * static WState.playerAutority.
 */
using UnityEngine;
using System.Collections;

//조각 추가 시 충돌감지
public class WCollisionCheck : MonoBehaviour {
    /// <summary>
    /// Cleared only when CheckEnd hands the turn over, so a count above 1 at CheckEnd's check ends
    /// the game.
    /// </summary>
    int cntCheck = 0;   // 쓰러뜨린 개수
    int dropCnt = 0;
    public GameObject gManager;    //게임매니저
    WState manager; //상황설정
    AudioSource sound;
    public GameObject[] panel_Player;   //승패를 나타냄
    GameObject [] topBlock; //탑 블록
    Vector3[] topBlockPos;  //인덱스 추가
    Vector3[] topNewPos;    //새로운 위치
    int iteratorNum;
    /// <summary>
    /// Set by CheckTopBlock: true while any top block moved more than the tolerance during the last
    /// sample, which makes CheckEnd wait another round.
    /// </summary>
    bool isWaiting;    //true -> 진행 중, false -> 진행 완료
    /// <summary>
    /// Latched true after the first GameOver, so later catches start no new checks and GameOver
    /// runs once.
    /// </summary>
    bool isOver;    //게임종료(돌 떨어짐)

	public GameObject[] effectParticle; //이펙트

	void Awake()
	{
        isOver = false;
        manager = gameObject.GetComponent<WState>();
        topBlock = new GameObject[3];
        topBlockPos = new Vector3[3];
	}

    /// <summary>
    /// Must be called before the first catch, since CheckTopBlock reads these three slots.
    /// </summary>
    public void SetTopBlock(GameObject o1, GameObject o2, GameObject o3)
    {
        topBlock[0] = o1;
        topBlock[1] = o2;
        topBlock[2] = o3;
        topBlockPos[0] = topBlock[0].transform.position;
        topBlockPos[1] = topBlock[1].transform.position;
        topBlockPos[2] = topBlock[2].transform.position;
    }
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Draggable" || other.gameObject.tag == "FixBlock")
		{ 
            cntCheck++;
            // Each catch restarts CheckTopBlock's three-sample count and starts its own pair of
            // coroutines, so several checks can run at once.
            iteratorNum = 0;
            if (!isOver)
            {
                StartCoroutine(CheckTopBlock());
                StartCoroutine(CheckEnd());
            }
			GameObject eParticle = null;

			// Blocks caught within 35 units of the world origin get the second particle prefab,
			// farther ones the first.
			if( (other.gameObject.transform.position - Vector3.zero).magnitude < 35f )
			{
                eParticle = (GameObject) Instantiate( effectParticle[1] );
			}
			else
			{
                eParticle = (GameObject) Instantiate( effectParticle[0] );
			}
				
			eParticle.transform.position = other.gameObject.transform.position;

            dropCnt++;

            //자식 오브젝트가 있으면 멀리 옮긴 뒤 분리
            if (other.gameObject.transform.childCount != 0)
            {
                // WComputer parents its red highlight to the chosen block, so a child is moved out
                // of view and detached before Destroy, which would otherwise remove it with the
                // block.
                other.gameObject.transform.GetChild(0).transform.position = new Vector3(1000, 1000, 1000);
                other.gameObject.transform.GetChild(0).transform.parent = null;

            }
            Destroy(other.gameObject);

            if ( WState.playerAutority == WState.PlayerAutority.eShot_1p) {
                panel_Player[0].GetComponent<WTopPanel>().SetMessage("Wait");
            }
            else if ( WState.playerAutority == WState.PlayerAutority.eShot_2p) {
                panel_Player[1].GetComponent<WTopPanel>().SetMessage("Wait");
            }
		}
	}

    void ClosePanel()
    {

        if (WState.playerAutority == WState.PlayerAutority.eShot_1p)
        {
            panel_Player[0].GetComponent<WTopPanel>().Close();
        }
        else if (WState.playerAutority == WState.PlayerAutority.eShot_2p)
        {
            panel_Player[1].GetComponent<WTopPanel>().Close();
        }
        else if (WState.playerAutority == WState.PlayerAutority.eShot_Com)
        {
            panel_Player[2].GetComponent<WTopPanel>().Close();
        }
    }

    /// <summary>
    /// Snapshots the top positions, waits one second and compares them; with tolerance 0.15, a
    /// block that moved 0.2 sets isWaiting. It reruns itself until three samples are done. If any
    /// top block is gone, the comparison is skipped and isWaiting keeps its last value.
    /// </summary>
    IEnumerator CheckTopBlock()
    {
        if( topBlock[0] != null )
        {
            topBlockPos[0] = topBlock[0].transform.position;
        }
        if ( topBlock[1] != null )
        {
            topBlockPos[1] = topBlock[1].transform.position;
        }
        if ( topBlock[2] != null )
        {
            topBlockPos[2] = topBlock[2].transform.position;
        }

        yield return new WaitForSeconds(1.0f);
        float tolerance = 0.15f;
        if( topBlock[0] != null && topBlock[1] != null && topBlock[2] != null )
        {
            float m1 = (topBlockPos[0] - topBlock[0].transform.position).magnitude;
            float m2 = (topBlockPos[1] - topBlock[1].transform.position).magnitude;
            float m3 = (topBlockPos[2] - topBlock[2].transform.position).magnitude;

            if (m1 > tolerance || m2 > tolerance || m3 > tolerance)
            {
                isWaiting = true;
            }
            else
            {
                isWaiting = false;
            }
        }
        iteratorNum++;
        if (iteratorNum < 3)
        {
            StartCoroutine(CheckTopBlock());
        }
        else
        {
            iteratorNum = 0;
        }
    }

    IEnumerator CheckEnd()
    {
        // 블럭이 다 와장창 무너질 때 까지 대기==============
        yield return new WaitForSeconds(3.50f);
        // Two or more catches end the game; a single catch either waits while isWaiting holds or
        // passes the turn.
        if ( cntCheck > 1)
        {
			if (isOver == false) {
                gManager.GetComponent<WGameManager>().GameOver();
			}
            isOver = true;
		}
        // 블럭의 3개의 신규 위치 주 :: 지정한 값이 멈추면 통통 튀었느냐 안튀었느냐. 그때까지 대기
        else if (isWaiting == true)
        {
            // Reruns both checks, so this repeats every 3.5 seconds until the top blocks hold
            // still.
            StartCoroutine(CheckTopBlock());
            StartCoroutine(CheckEnd());
        }
        else
        {
            if (WState.playMode != WState.EPlayMode.eFreeMode) {
                ClosePanel();

            }

			// Turns alternate 1P and Com or 1P and 2P, with ChangePlayer told the next shooter
			// before the static authority changes. Free mode gives the shot to 1P without changing
			// playerAutority.
			if ( WState.playMode == WState.EPlayMode.e1PvsCom ) {
				if( WState.playerAutority == WState.PlayerAutority.eShot_1p ) {
					gManager.GetComponent<WGameManager>().ChangePlayer( WState.EPlayMode.e1PvsCom, WState.PlayerAutority.eShot_Com );
					WState.playerAutority = WState.PlayerAutority.eShot_Com;
				}
				else if( WState.playerAutority == WState.PlayerAutority.eShot_Com ) {
					gManager.GetComponent<WGameManager>().ChangePlayer( WState.EPlayMode.e1PvsCom, WState.PlayerAutority.eShot_1p );
					WState.playerAutority = WState.PlayerAutority.eShot_1p;
				}
			}
			else if( WState.playMode == WState.EPlayMode.e1Pvs2P ) {
				if( WState.playerAutority == WState.PlayerAutority.eShot_1p ) {
					gManager.GetComponent<WGameManager>().ChangePlayer( WState.EPlayMode.e1Pvs2P, WState.PlayerAutority.eShot_2p );
					WState.playerAutority = WState.PlayerAutority.eShot_2p;
				}
				else if( WState.playerAutority == WState.PlayerAutority.eShot_2p ) {
					gManager.GetComponent<WGameManager>().ChangePlayer( WState.EPlayMode.e1Pvs2P, WState.PlayerAutority.eShot_1p );
					WState.playerAutority = WState.PlayerAutority.eShot_1p;
				}
			}
			else {
				gManager.GetComponent<WGameManager>().ChangePlayer( WState.EPlayMode.eFreeMode, WState.PlayerAutority.eShot_1p );
			}
            
            cntCheck = 0;
		}
	}
}
