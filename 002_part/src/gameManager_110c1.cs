/*
 * Runs a tap-to-match round in which col holds two halves, so col[i] and col[i + n] are partners
 * tied to touchGuide[i], with n being the number of guides. While bStart is set, each frame starts
 * a ClickCheck coroutine. On a mouse press it raycasts, disables both partners, hides the guide,
 * spawns check and touch effects and counts the match. When the count reaches n, SuccessAction is
 * sent ActionStart. TimeCheck counts down waitTime between matches and, when it runs out, shows
 * the wait dialog and replays every guide's hint.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class gameManager_110c1 : MonoBehaviour{
    Ray ray;
    RaycastHit hit;
    public Camera cam;
    public GameObject[] col;
    public GameObject StartAction;
    public GameObject SuccessAction;
    public GameObject FailAction;

    public bool bStart;
    public bool bTime;

    float limitTime;
    public float waitTime;

    public GameObject waitDialog;
    public GameObject touchEff;
    public GameObject checkEff;
    public GameObject[] touchGuide;

    Vector3 pos;
    GameObject clone;

    Vector3 pos2;
    GameObject clone2;

    Vector3 pos3;
    GameObject clone3;
    
    public GameObject parentObject;
    public AudioSource touchSE;
    public AudioSource gamebgm;

    /// <summary>
    /// Matches made so far; each pair counts once because both its colliders are disabled on the
    /// first tap.
    /// </summary>
    private int cnt;

    public virtual void Start(){
        // DontRequireReceiver avoids an error when the target has no ActionStart method.
        StartAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

        // Template positions serve only as the spawn point; each clone is moved onto its target
        // right after it is created.
        pos = touchEff.transform.position;
        pos2 = checkEff.transform.position;
        pos3 = checkEff.transform.position;
        // The first hint comes waitTime seconds after start.
        limitTime = waitTime;
    }
	public virtual void Update(){
        // A new coroutine starts every frame; it only does work on the frame the button goes down
        // and outlives that frame only while waiting before success.
        if(bStart) StartCoroutine(ClickCheck());

        if(bTime) TimeCheck();
    }

    public virtual IEnumerator ClickCheck (){
        if(Input.GetMouseButtonDown(0)){
            ray = cam.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out hit, 100)){
                for(var i=0; i<touchGuide.Length; i++){
                    // A tapped first-half spot also disables its partner col[i + n] and puts a
                    // check effect on the partner; for example, with n = 3, tapping col[1]
                    // disables col[1] and col[4] and hides touchGuide[1].
                    if(hit.transform.gameObject == col[i]){
                        hit.transform.gameObject.collider.enabled = false;
                        col[i+touchGuide.Length].collider.enabled = false;
                        touchGuide[i].SetActive(false);

                        // check Effect instance
                        clone3 = (GameObject) Instantiate(checkEff, pos3, Quaternion.Euler(new Vector3(90, 180, 0)));
                        clone3.transform.position = col[i+touchGuide.Length].transform.position;
                        // The effect is offset 2 units along negative z from the spot it marks.
                        var zPos3 = clone3.transform.position.z - 2;
                        clone3.transform.position = new Vector3(clone3.transform.position.x, clone3.transform.position.y, zPos3);
                        clone3.gameObject.transform.parent = parentObject.gameObject.transform;

                        if(clone3 != null)
                        clone3.SetActive(true);
                    }
                }
                // Mirror of the loop above for second-half spots; with n = 3, tapping col[4]
                // disables col[1] as well and hides touchGuide[1].
                for(var i=touchGuide.Length; i<col.Length; i++){
                    
                    if(hit.transform.gameObject == col[i]){
                        hit.transform.gameObject.collider.enabled = false;
                        col[i-touchGuide.Length].collider.enabled = false;
                        touchGuide[i-touchGuide.Length].SetActive(false);
                        
                        // check Effect instance
                        clone3 = (GameObject) Instantiate(checkEff, pos3, Quaternion.Euler(new Vector3(90, 180, 0)));
                        clone3.transform.position = col[i-touchGuide.Length].transform.position;
                        var zPos3 = clone3.transform.position.z - 2;
                        clone3.transform.position = new Vector3(clone3.transform.position.x, clone3.transform.position.y, zPos3);
                        clone3.gameObject.transform.parent = parentObject.gameObject.transform;

                        if(clone3 != null)
                        clone3.SetActive(true);

                    }
                }

                // Runs for any tapped spot in col: resets the hint countdown, plays the tap sound
                // and puts touch and check effects on the tapped spot itself.
                var matched = false;
                for(var i=0; i<col.Length; i++){

                    if(hit.transform.gameObject == col[i]){
                        cnt++;
                        matched = true;
                        limitTime = waitTime;
                        touchSE.Play();

                        //touch effect instance
                        clone = (GameObject) Instantiate(touchEff, pos, Quaternion.identity);
                        clone.transform.position = hit.transform.position;
                        var zPos = clone.transform.position.z - 2;
                        clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, zPos);
                        if(clone != null)
                        clone.SetActive(true);

                        // check Effect instance
                        clone2 = (GameObject) Instantiate(checkEff, pos2, Quaternion.Euler(new Vector3(90, 180, 0)));
                        clone2.transform.position = hit.transform.position;
                        var zPos2 = clone2.transform.position.z - 2;
                        clone2.transform.position = new Vector3(clone2.transform.position.x, clone2.transform.position.y, zPos2);
                        clone2.gameObject.transform.parent = parentObject.gameObject.transform;

                        if(clone2 != null)
                        clone2.SetActive(true);

                        // With all n pairs matched, tapping stops and Update starts no new checks;
                        // success follows half a second later.
                        if(cnt == touchGuide.Length){
                            bStart = false;
                            yield return new WaitForSeconds(0.5f);
                            SuccessAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }

                // Sent after a tap that hits a collider within 100 units that is not a spot in
                // col.
                if(!matched)
                FailAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void ClickEnable(){
        bStart = true;
        gamebgm.Play();
    }

    public virtual void EnableTimeCheck(){
        bTime = true;
    }

    /// <summary>
    /// Example with waitTime 5: five seconds without a match show the dialog and replay every hint,
    /// then the countdown restarts and repeats every five seconds until a match or until bStart is
    /// cleared.
    /// </summary>
    public virtual void TimeCheck(){
        limitTime -= Time.deltaTime;
        if(limitTime < 0 && bStart){
            limitTime = waitTime;
            waitDialog.SetActive(true);
            for(var i=0; i<touchGuide.Length; i++){
                touchGuide[i].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

	public virtual void Main(){}
}
