/*
 * Runs a two-round drag game in which each stored dough slides to a cutting spot and the player
 * drags one of five cutters onto it. touchBegan takes the cutter index from the cutter's name.
 * dragAndDropAction then either runs CuttingAction or sends the cutter back, and CuttingAction
 * ends in reStart, which brings the next dough, ends the large round or ends the game. DoughAmount
 * counts down through StoredDoughs' children and is shared by all these steps, while selectedIndex
 * and curTarget carry a cutter's state from touch to drop.
 */
using UnityEngine;
using System.Collections;

public class DragGameController_e205_w4 : myTouchController
{
	public GameObject StoredDoughs;
	public GameObject DoughCuttingPos;
	public GameObject Obj_UI;
	public Transform Pos_UI;
	public GameObject[] Cutter_Large;
	public GameObject[] Cutter_Small;
	public Transform[] Pos_OriginCutters;
	public GameObject[] Dough_Large;
	public GameObject[] Dough_Small;
	public Transform[] Pos_CompleteDough;
	public Transform Pos_DoughExit;
	public GameObject Dialog_Large_Start;
	public GameObject Dialog_Large_End;
	public GameObject[] Dialog_Large_Wait;
	public GameObject[] Dialogs_LargeTouch;
	public GameObject Dialog_Small_Start;
	public GameObject Dialog_Small_End;
	public GameObject[] Dialog_Small_Wait;
	public GameObject[] Dialogs_SmallTouch;
	public GameObject Eff_currectEff;
	public AudioSource Snd_SuccessCutting;
	public AudioSource Snd_GetCutting;
	public AudioSource Snd_Fail;
	public AudioSource Snd_DoughDown;
	public AudioSource Snd_FlyingDough;
	public GameObject Dialog_Bridge;
	public GameObject Eff_GuideHand;

	
	/// <summary>
	/// One flag per cutter index 0 to 4, set when that cutter cuts a dough; delayAfterreStart
	/// re-shows markers only for cutters still false, and NextPlay clears them all.
	/// </summary>
	private bool[] isComplete;
	
	private int selectedIndex;
	private GameObject curTarget;
	/// <summary>
	/// Index of the stored dough on the cutting spot; dough_ReadyToCutting lowers it before each
	/// new dough, so the last child comes first.
	/// </summary>
	private int DoughAmount;
	private bool isLarge;
	
	/// <summary>
	/// True while a cutter is held or after the large round ends; timerStart does nothing while it
	/// is set.
	/// </summary>
	private bool isTouch;
	
	private float stime;
	private bool isStop = true;
	
	public float waitTime;
	
	/// <summary>
	/// Alternates 0, 1, 0, … so successive idle prompts switch between the first two wait dialogs.
	/// </summary>
	private int dialogCount = 0;
	
	void timerStart()
	{
		if(!isTouch)
		{
			stime = 0;
			isStop = false;  //start!!
		}
	}
	
	void timerStop()
	{
		isStop = true;
		stime = 0;
	}
	
	public override void update ()
	{
		// Each time stime reaches waitTime, a wait dialog for the current round appears and the
		// count restarts, so prompts repeat until timerStop.
		if(!isStop)
		{
			stime += Time.deltaTime;
			
			if(stime >= waitTime)
			{
				if(isLarge)
				{
					Dialog_Large_Wait[dialogCount].SetActive(true);
				}
				else
				{
					Dialog_Small_Wait[dialogCount].SetActive(true);
				}
				
				if(dialogCount >= 1)
				{
					dialogCount = 0;
				}
				else
				{
					dialogCount++;
				}
				stime = 0;
			}
		}
	}
	
	void Start()
	{
		Dialog_Large_Start.SetActive(true);
		DoughAmount = StoredDoughs.transform.childCount;
		dough_ReadyToCutting();
		isLarge = true;
		PopUIPanal(isLarge);
		StartCoroutine(delayAfterActiveHand());
		isComplete = new bool[5];
		isComleteInit();
	}
	
	void isComleteInit()
	{
		for(int i = 0; i<isComplete.Length;i++)
		{
			isComplete[i] = false;
		}
	}
	
	IEnumerator delayAfterActiveHand()
	{
		yield return new WaitForSeconds(2.0f);
		Eff_GuideHand.SetActive(true);
	}
	
	/// <summary>
	/// Activates the cutter set of the given size, then slides the panel to Pos_UI over one second
	/// after a one-second delay; PopUIPanalComplete shows all five origin markers when the slide
	/// ends.
	/// </summary>
	private void PopUIPanal(bool isLarge)
	{
		if(isLarge)
		{
			foreach (GameObject cutter in Cutter_Large)
			{
				cutter.SetActive(true);
			}
		}
		else
		{
			foreach (GameObject cutter in Cutter_Small)
			{
				cutter.SetActive(true);
			}
		}
		
		iTween.MoveTo(Obj_UI, iTween.Hash("position",Pos_UI,"time",1.0f,"delay",1.0f, "looptype",iTween.LoopType.none, "easeType", iTween.EaseType.easeOutBack,"oncomplete","PopUIPanalComplete","oncompletetarget",gameObject));
	}
	
	void PopUIPanalComplete()
	{
		for(int i = 0; i<5; i++)
		{
			Pos_OriginCutters[i].GetChild(0).gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides the guide hand, stops the idle timer and maps the second '_'-separated part of the
	/// name to an index; for example, 'S' or 'ss' gives 2. An unmatched name leaves selectedIndex
	/// at its previous value.
	/// </summary>
	public override void touchBegan (GameObject touchTarget)
	{
		if(touchTarget != null)
		{
			if(Eff_GuideHand.activeSelf)
			{
				Eff_GuideHand.SetActive(false);
			}
			
			Snd_GetCutting.Play();
			
			isTouch = true;
			timerStop();
			
			curTarget = touchTarget;
			
			string[] buff = touchTarget.name.Split('_');
			if(buff[1] == "Q" || buff[1] == "qq")
			{
				selectedIndex = 0;
			}
			else if(buff[1] == "R" || buff[1] == "rr")
			{
				selectedIndex = 1;
			}
			else if(buff[1] == "S" || buff[1] == "ss")
			{
				selectedIndex = 2;
			}
			else if(buff[1] == "T" || buff[1] == "tt")
			{
				selectedIndex = 3;
			}
			else if(buff[1] == "U" || buff[1] == "uu")
			{
				selectedIndex = 4;
			}
			if(isLarge)
			{
				Dialogs_LargeTouch[selectedIndex].SetActive(true);
			}
			else
			{
				Dialogs_SmallTouch[selectedIndex].SetActive(true);
			}
			
			
			iTween.ScaleTo( curTarget, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 0.5f, "delay", 0.0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutElastic));
			Pos_OriginCutters[selectedIndex].GetChild(0).gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// The drop counts only when the first '_'-part of the target's name is 'SmallDough'; anything
	/// else is a miss.
	/// </summary>
	public override void dragAndDropAction (GameObject selectedTarget)
	{
		if(selectedTarget != null)
		{
			isTouch = false;
			
			string[] buff = selectedTarget.name.Split('_');
			
			iTween.Stop(curTarget);
			curTarget.transform.localScale  = new Vector3(1.5f, 1.5f, 1.5f);
			if( buff[0].Equals("SmallDough"))
			{
				selectedTarget.GetComponent<TriggerScaler>().SendMessage("ActionStop");
				
				Snd_SuccessCutting.Play();
				
				// Touch goes off and all markers are hidden until delayAfterreStart restores them
				// after the next dough arrives.
				touchEnable = false;
				
				for(int i = 0; i<5; i++)
				{
					Pos_OriginCutters[i].GetChild(0).gameObject.SetActive(false);
				}
				
				isComplete[selectedIndex] = true;
				
				selectedTarget.collider.enabled = false;
				
				StartCoroutine(CuttingAction(curTarget));
				
				GameObject itemObj = (GameObject)Instantiate(Eff_currectEff);
				itemObj.SetActive(true);
			}
			else
			{
				// On a miss, this cutter's marker returns, and returnObjAction moves the cutter
				// home and restarts the idle timer.
				Pos_OriginCutters[selectedIndex].GetChild(0).gameObject.SetActive(true);
				returnObjAction();
			}
			
			// DoughAmount still points at the dough on the cutting spot, so its TriggerScaler
			// effect stops whichever way the drop went.
			if(StoredDoughs.transform.GetChild(DoughAmount).gameObject.GetComponent<TriggerScaler>() != null)
			{
				StoredDoughs.transform.GetChild(DoughAmount).gameObject.GetComponent<TriggerScaler>().SendMessage("ActionStop");
			}
			
			
			if( touchTarget != null)
			{
				curTarget = null;
			}
		}
	}
	
	/// <summary>
	/// Lowers DoughAmount first, then moves that child to the cutting spot; touch stays off until
	/// dough_ReadSnd runs at the end of the move.
	/// </summary>
	void dough_ReadyToCutting()
	{
		touchEnable = false;
		
		DoughAmount--;
		iTween.MoveTo( StoredDoughs.transform.GetChild(DoughAmount).gameObject, iTween.Hash("position", DoughCuttingPos.transform.position, "time", 1.0f, "delay", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeInBack, "oncomplete", "dough_ReadSnd", "oncompletetarget", gameObject));
		StoredDoughs.transform.GetChild(DoughAmount).gameObject.collider.enabled = true;
	}
	
	void dough_ReadSnd()
	{
		touchEnable = true;
		Snd_DoughDown.Play();
	}
	
	/// <summary>
	/// Waits total 5.5 seconds: the cutter slides over the spot (0.5 s), drops onto the placed
	/// letter dough (2 s) and rises 0.3 to be hidden by deactivator (2 s). Then the dough leaves
	/// and the letter dough follows its path (1 s) before reStart.
	/// </summary>
	IEnumerator CuttingAction(GameObject target)
	{
		GameObject alphabetDough;
		if(isLarge)
		{
			alphabetDough = Dough_Large[selectedIndex];
		}
		else
		{
			alphabetDough = Dough_Small[selectedIndex];
		}
		
		for(int i = 0; i<5; i++)
		{
			Pos_OriginCutters[i].GetChild(0).gameObject.SetActive(false);
		}
		
		iTween.MoveTo( target, iTween.Hash("x", DoughCuttingPos.transform.position.x, "z", DoughCuttingPos.transform.position.z, "time", 0.5f, "delay", 0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		alphabetDough.transform.position = DoughCuttingPos.transform.position;
		iTween.MoveTo( target, iTween.Hash("y", DoughCuttingPos.transform.position.y, "time", 0.5f, "delay", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
		iTween.MoveTo( alphabetDough, iTween.Hash("y", alphabetDough.transform.position.y + 0.02f , "time", 2.5f, "delay", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(2);
		
		iTween.MoveTo( target, iTween.Hash("y", DoughCuttingPos.transform.position.y + 0.3 , "time", 1.5f, "delay", 0, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "deactivator", "oncompletetarget", gameObject, "oncompleteparams", target));
		yield return new WaitForSeconds(2);
		Snd_FlyingDough.Play();
		iTween.MoveTo( StoredDoughs.transform.GetChild(DoughAmount).gameObject, iTween.Hash("position", Pos_DoughExit.position, "time", 0.7f, "delay", 0, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
		// The path name joins a fixed prefix with the index, so cutter 3 follows
		// 'P_CuttingDough03'.
		iTween.MoveTo( alphabetDough, iTween.Hash("path", iTweenPath.GetPath( "P_CuttingDough0" + selectedIndex.ToString() ), "time", 0.7f, "delay", 0f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);
		reStart();
		
	}
	
	void deactivator(GameObject target)
	{
		StartCoroutine(delayAfterDeactivate(target));
	}
	
	IEnumerator delayAfterDeactivate(GameObject target)
	{
		yield return new WaitForSeconds(0.5f);
		target.SetActive(false);
	}
	
	/// <summary>
	/// With ten stored doughs, the large round cuts children 9 down to 5; after the fifth cut
	/// DoughAmount is 5, not above 5, so the last branch ends that round. The small round then cuts
	/// 4 down to 0 and reaches the zero branch.
	/// </summary>
	void reStart()
	{
		if(DoughAmount == 0)
		{
			Debug.Log("GameOver!");
			
			Dialog_Small_End.SetActive(true);
		}
		else if(DoughAmount > 5 && isLarge)
		{
			timerStart();
			StartCoroutine(delayAfterreStart());
		}
		else if(DoughAmount > 0 &&  DoughAmount <= 5 && !isLarge)
		{
			timerStart();
			StartCoroutine(delayAfterreStart());
		}
		else
		{
			Dialog_Large_End.SetActive(true);
			// Setting isTouch keeps timerStart from reviving idle prompts between rounds; reset
			// later hides the large letter doughs.
			isTouch = true;
			iTween.MoveTo(Obj_UI, iTween.Hash("z",Pos_UI.position.z - 0.5f,"time",1.0f,"delay",1.0f, "looptype",iTween.LoopType.none, "easeType", iTween.EaseType.easeOutBack,"oncomplete","reset","oncompletetarget",gameObject));
		}
	}
	
	/// <summary>
	/// Brings the next dough after the cut clears, then 1.5 seconds later enables touch and shows
	/// markers only for unused cutters.
	/// </summary>
	IEnumerator delayAfterreStart()
	{
		yield return new WaitForSeconds(0.5f);
		dough_ReadyToCutting();
		yield return new WaitForSeconds(1.5f);
		touchEnable = true;
		
		for(int i = 0; i< 5 ;i++)
		{
			if(!isComplete[i])
			{
				Pos_OriginCutters[i].GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	
	void reset()
	{
		StartCoroutine(delayAfterReset());
	}
	
	IEnumerator delayAfterReset()
	{
		yield return new WaitForSeconds(1.0f);
		foreach (GameObject dough in Dough_Large)
		{
			dough.SetActive(false);
		}
	}
	
	void NextPlay()
	{
		touchEnable = true;
		isTouch = false;
		isComleteInit();
		dough_ReadyToCutting();
		Dialog_Small_Start.SetActive(true);
	}
	
	/// <summary>
	/// Switches to the small round; from here on, isLarge picks the small dialogs, letter doughs
	/// and reStart branch.
	/// </summary>
	void popUpSmallUI()
	{
		isLarge = false;
		PopUIPanal(isLarge);
	}
	
	private void returnObjAction()
	{
		Snd_Fail.Play();
		curTarget.transform.localScale  = new Vector3(1.5f, 1.5f, 1.5f);
		iTween.MoveTo(curTarget, iTween.Hash("position", Pos_OriginCutters[selectedIndex], "speed", 1.5f, "delay", 0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
		
		timerStart();
	}
}
