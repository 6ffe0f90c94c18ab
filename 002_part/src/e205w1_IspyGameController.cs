/*
 * Runs a find-the-objects game. A click on an object tagged "CollisionBox" stores it as the
 * pending target and pauses the idle timer. A click on anything else starts that timer.
 * SetTargetCamera consumes the pending target: it matches the object's name against
 * interactionItems and answerItems by position, moves temp_CamPos to an offset view point and
 * messages the parallel action arrays. When the idle countdown expires, waitActionItem gets the
 * index of a random answer not yet found. Once findCount reaches answerItems.Length, the ending
 * action starts and Update stops reacting.
 */
using UnityEngine;

public class e205w1_IspyGameController : MonoBehaviour
{
    public NavMeshAgent agent;

    // 게임 오브젝트 액션.
    public GameObject actionItem_MoveCam;    // 카메라 무빙 액션
    public GameObject[] actionItem_FindItem; // 미션에 해당하는 오브젝트를 찾을 경우 실행.
    public GameObject[] actionItem_FindInteractionItem; // 상호작용을 하는 오브젝트가 해당될 때 실행.
    public GameObject actionItem_Ending; // 찾을 게임 오브젝트를 모두 찾으면 액션.
    public GameObject waitActionItem; // (Touch)
    public float waitDelayTime;

    // 상호작용을 하는 오브젝트.
    public GameObject[] interactionItems; // 상호작용이 가능한 오브젝트.

    public GameObject[] answerItems; // 찾아야 할 오브젝트의 배열.

    public GameObject temp_CamPos;

    private bool bItemEnd = false;

    private bool bMoveCam = false;
    private GameObject targetObject = null;
    private int findCount = 0;
    /// <summary>
    /// Marks found answers by slot, 1 meaning found; it is sized 4 in Start, and GetRandomIndex
    /// picks among its zero slots.
    /// </summary>
    private int[] findItemIndex;

    private float limitTime;
    private bool bTimerStart = false;

    public void Start () 
    {
        findItemIndex = new int[4];
        findCount = 0;
    }

    public void Update () 
    {
        if( bItemEnd ) return;

        if( Input.GetMouseButtonDown (0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit)) 
            {
                // The raycast has already run, but while the game is paused (timeScale 0) the
                // click changes nothing.
                if (Time.timeScale == 0) return;

                if (hit.transform.gameObject.tag == "CollisionBox")
                {
                    bMoveCam = true;
                    targetObject = hit.transform.gameObject;
                    TimerStop();
                }
                else 
                {
                    // A running countdown is not restarted, so repeated clicks on empty space do
                    // not delay the hint.
                    if( !bTimerStart )
                        TimerStart();

                    bMoveCam = false;
                    targetObject = null;
                }
            }
        }

        // TimerReset leaves bTimerStart true, so the hint repeats every waitDelayTime seconds
        // until a box click or the ending calls TimerStop.
        if( bTimerStart )
        {
            limitTime -= Time.deltaTime;
            if( limitTime < 0 )
            {
                TimerReset();

                waitActionItem.SendMessage("SetIndex", GetRandomIndex(), SendMessageOptions.DontRequireReceiver);
                waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Draws indices 0 to Length-1 (Random.Range's int maximum is exclusive) and redraws on any
    /// slot marked found. For example, with slots 0 and 2 marked, a draw of 0 or 2 is redrawn until
    /// 1 or 3 comes up.
    /// </summary>
    public int GetRandomIndex()
    {
        int temp = 0;
        while(true)
        {
            temp = Random.Range(0, findItemIndex.Length);
            if( findItemIndex[temp] == 0 )
            {
                break;
            }
        }

        return temp;
    }

    /// <summary>
    /// Does nothing unless a CollisionBox click has set bMoveCam since the last call, and clears
    /// the flag so each click is consumed once.
    /// </summary>
    public void SetTargetCamera()
    {
        if( bMoveCam )
        {
            bMoveCam = false;

            if( targetObject != null )
            {
                // The raw object is sent first. A name match below sends temp_CamPos afterwards,
                // so only unmatched targets keep the object itself as the camera target.
                actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
            
                // 상호작용, 찾기 구분
                int findId = 0;
                Vector3 camPos;

                // findId counts positions in interactionItems and indexes
                // actionItem_FindInteractionItem with them, so the two arrays must stay in the
                // same order.
                foreach( GameObject item in interactionItems )
                {
                    if( targetObject.name == item.name )
                    {
                        actionItem_FindInteractionItem[findId].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                        
                        if( findId == 0 )
                        {
                            // The view point sits behind and above the target; a target at
                            // (0,0,10) with findId 0 gives (0,1,7.5).
                            temp_CamPos.transform.position = targetObject.transform.position; 
                            camPos = temp_CamPos.transform.position;
                            camPos.z = camPos.z - 2.5f;
                            camPos.y = camPos.y + 1f;
                            temp_CamPos.transform.position = camPos;
                            actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
                        }
                        else if( findId == 1 )
                        {
                            temp_CamPos.transform.position = targetObject.transform.position; 
                            camPos = temp_CamPos.transform.position;
                            camPos.z = camPos.z - 2.5f;
                            camPos.y = camPos.y + 0.7f;
                            temp_CamPos.transform.position = camPos;
                            actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
                        }
                            
                        break;
                    }

                    findId++;
                }

                // The answer search runs even after an interaction match, so a name present in
                // both arrays triggers both sets of actions.
                findId = 0;
                foreach( GameObject item in answerItems )
                {
                    if( targetObject.name == item.name )
                    {
                        Debug.Log("target id : "+findId);
                        temp_CamPos.transform.position = targetObject.transform.position;
                        camPos = temp_CamPos.transform.position;
                        // Answer 1 gets a farther, higher view; a target at (0,0,10) gives
                        // (0,1.5,5). Answer 3 shifts left; every other answer uses +0.7 up and 2.5
                        // back.
                        if( findId == 1 ) // '칫솔' 아이템.
                        {
                            camPos.y = camPos.y + 1.5f;
                            camPos.z = camPos.z - 5f;
                        }
                        else if( findId == 3 ) // '테이프' 아이템.
                        {
                            camPos.x = camPos.x - 0.2f;
                            camPos.y = camPos.y + 0.5f;
                            camPos.z = camPos.z - 2.5f;
                        }
                        else
                        {
                            camPos.y = camPos.y + 0.7f;
                            camPos.z = camPos.z - 2.5f;
                        }
                        temp_CamPos.transform.position = camPos;
                        
                        actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
                        findCount++;
                        actionItem_FindItem[findId].SendMessage("SetIndex", findId, SendMessageOptions.DontRequireReceiver);
                        actionItem_FindItem[findId].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                        actionItem_FindItem[findId].SendMessage("SetObject", answerItems[findId], SendMessageOptions.DontRequireReceiver);
                        // Raycasts skip disabled colliders, so a found answer cannot be clicked
                        // again, and findCount is not raised twice for it.
                        answerItems[findId].collider.enabled = false;
                        findItemIndex[findId] = 1;
                        break;
                    }
        
                    findId++;
                }
        
                // bItemEnd keeps the ending from starting twice, and Update returns early from
                // then on.
                if( !bItemEnd && findCount == answerItems.Length )
                {
                    TimerStop();

                    bItemEnd = true;
                    actionItem_Ending.SetActive(true);
                    actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
                
                // The camera action starts for every consumed target, matched or not, after any
                // ending message.
                actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                
            }
        }
    }

    public void TimerStart()
    {
        bTimerStart = true;
        // Reloads the countdown from waitDelayTime each time the timer starts.
        TimerReset();
    }

    public void TimerStop()
    {
        bTimerStart = false;
    }

    public void TimerReset()
    {
        limitTime = waitDelayTime;
    }
}
