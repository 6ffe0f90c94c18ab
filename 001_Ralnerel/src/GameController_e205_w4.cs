/*
 * A rolling-pin game built on myTouchController callbacks. Holding the pin sets the base class's
 * left/right drag blocks, and dragging clamps its z between Limit_Bottom and Limit_Top and rolls
 * it. Every second exit counted by triggerCounter thins the main dough and sends a new small dough
 * along a path into StoredDoughs. The tenth pair shrinks the main dough to nothing, and
 * delayAfterChange hides the pin and shows the end dialog. An idle timer shows the wait dialog
 * after waitTime seconds without a touch on the pin.
 */
using UnityEngine;
using System.Collections;

public class GameController_e205_w4 : myTouchController {

	public TriggerExitCounter triggerCounter;
	public GameObject mainDough;
	public float mainDoughScaleZ;
	public GameObject Origin_Dough;
	public GameObject[] Obj_smallDoughs;
	public GameObject StoredDoughs;
	public GameObject DragGameController;

	public GameObject RollingPin;
	public GameObject Dialog_Start;
	public GameObject Dialog_Wait;
	public GameObject Dialog_End;
	public GameObject Eff_GuideHand;



	public AudioSource Snd_DoughAppear;
	public AudioSource Snd_Clear;

	private bool isClear;

	public Transform Limit_Top;
	public Transform Limit_Bottom;

	/// <summary>
	/// The pair number expected next. It starts at 1 and advances after each handled pair.
	/// </summary>
	private int ActionCount = 1;

	private bool isTouch;
	private float stime;
	public float waitTime;
	private bool isStop = true;
	
	void timerStart() {
		if(isTouch == false) {
			stime = 0;
			isStop = false;
		}
	}
	
	void timerStop() {
		isStop = true;
		stime = 0;
	}

	/// <summary>
	/// The idle count runs only while isStop is false, and it restarts after each wait dialog.
	/// </summary>
	public override void update() {
		if(isStop == false) {
			stime += Time.deltaTime;
			if(stime >= waitTime) {
				
				Dialog_Wait.SetActive(true);
				
				stime = 0;
			}
		}
	}

	// Use this for initialization
	void Start () {
		mainDoughScaleZ = mainDough.transform.localScale.z;
		Dialog_Start.SetActive(true);
	}

	public override void touchBegan(GameObject touchTarget) {

		if(touchTarget != null && touchTarget.name.Equals("RollingPin")) {
			isBlockDragLeft = true;
			isBlockDragRight = true;
			Eff_GuideHand.SetActive(false);

			timerStop();
			
			isTouch = true;
		}
	}

	public override void touchRelease(GameObject touchTarget) {

		if(touchTarget != null && touchTarget.name.Equals("RollingPin")) {
			isBlockDragLeft = false;
			isBlockDragRight = false;


			
			isTouch = false;

			timerStart();
		}
	}

	public override void drag(GameObject dragTarget) {

		if(dragTarget !=  null && dragTarget.name.Equals("RollingPin")) {
			// Past either limit, the pin is snapped onto that limit's position, and the frame does
			// nothing else.
			if(dragTarget.transform.position.z >= Limit_Top.position.z) {
				dragTarget.transform.position = new Vector3(Limit_Top.transform.position.x, Limit_Top.transform.position.y, Limit_Top.position.z);
			 return;
			}

			else if(dragTarget.transform.position.z <= Limit_Bottom.position.z) {
				dragTarget.transform.position = new Vector3(Limit_Bottom.transform.position.x, Limit_Bottom.transform.position.y, Limit_Bottom.position.z);
				return;
			}

			// Fires once per pair. For example, exitCount 4 with ActionCount 2 fires, and
			// ActionCount then becomes 3, so further frames at 4 do nothing.
			if(triggerCounter.exitCount != 0 && triggerCounter.exitCount % 2 == 0 && ActionCount == triggerCounter.exitCount  / 2 && isClear == false) {
				Snd_DoughAppear.Play();

				// Each pair thins the main dough by 0.015 on local z.
				mainDoughScaleZ = mainDoughScaleZ - 0.015f;
				
				iTween.ScaleTo(mainDough, iTween.Hash("z", mainDoughScaleZ, "speed" ,0.3f, "easetype", iTween.EaseType.linear, "isLocal", true));

				Debug.Log(triggerCounter.exitCount / 2);
				Obj_smallDoughs[ActionCount - 1].SetActive(true);
				GameObject inst_SmallDough = Instantiate(Origin_Dough) as GameObject;
				inst_SmallDough.name = "SmallDough_" + (ActionCount - 1).ToString();
				inst_SmallDough.transform.parent = StoredDoughs.transform;
				inst_SmallDough.SetActive(true);
				// The path name is "P_Dough0" plus the pair index, so pair 3 uses "P_Dough02".
				iTween.MoveTo(inst_SmallDough, iTween.Hash("path", iTweenPath.GetPath("P_Dough0" + (ActionCount - 1).ToString()), "speed", 1f, "easetype", iTween.EaseType.linear));


				// After ten pairs the game clears, and ActionCount is no longer advanced.
				if(triggerCounter.exitCount / 2 >= 10) {
					iTween.ScaleTo(mainDough, iTween.Hash("x", 0, "y", 0 , "z", 0 , "speed" ,0.3f, "easetype", iTween.EaseType.linear, "isLocal", true));

					Snd_Clear.Play();

					Debug.Log("Clear");
					isClear = true;
					StartCoroutine(delayAfterChange());
					return;
				}
				else {
					ActionCount ++;
					Debug.Log("hm...");
				}
			}

			// isDirection 3 and 4 roll the pin by -10 and +10 degrees about x each frame.
			if(isDirection == 3) {
				dragTarget.transform.Rotate(-10f, 0,0);
			}
			else if (isDirection == 4) {
				dragTarget.transform.Rotate(10f, 0,0);
			}
		}

	}

	/// <summary>
	/// The pin hides 1 s after the clear, and the end dialog appears 1 s after that.
	/// </summary>
	IEnumerator delayAfterChange () {
		yield return new WaitForSeconds(1f);
		RollingPin.SetActive(false);
		yield return new WaitForSeconds(1f);
		timerStop();

		Dialog_End.SetActive(true);
	}

}
