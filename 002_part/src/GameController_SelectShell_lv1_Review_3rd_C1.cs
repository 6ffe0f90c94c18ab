/*
 * Runs the shell-picking phase. Start shuffles three question indices, each CreateQuestion shows
 * the next question, and GetGoodAnswerNumber later reports that question's index. HitObject is a
 * coroutine. The first pick must open a shell whose card name equals goodAnswer, and the second
 * must match the first card's name. A matching pair is moved aside, saved in the clam and staged
 * for dragging. A 10-second timer shows a hint when the player stalls.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameController_SelectShell_lv1_Review_3rd_C1 : MonoBehaviour
{
	public Touch_Controller_Multi touchController;
	public GameObject selectShellObject;
	public int[] questionArray; 
	public GameObject[] question;
	public int questionCount;
	public String goodAnswer;
	public GameObject clam;
	public Transform shells;
	public Transform[] selectSuccessPosition; 
	public Transform[] dragStanByPosition; 
	public GameObject switchDragMode;
	public GameObject dialog_Onemore;
	public GameObject[] dialog_Success;
	public GameObject[] dialog_Success_Pie;
	public GameObject[] dialog_Success_Salad;
	public GameObject[] dialog_Success_Spaghetti;
	public GameObject dialog_Waiting_Pie;
	public GameObject dialog_Waiting_Salad;
	public GameObject dialog_Waiting_Spaghetti;
	/// <summary>
	/// Hits are ignored while false; each accepted hit clears it through SetShellEffect("disable").
	/// </summary>
	public bool isTouch;
	
	/// <summary>
	/// 0 while the first pick is expected, 1 after a correct first pick.
	/// </summary>
	private int selectShellCount;
	private int _QUESTIONCOUNT;

	// Use this for initialization
	void Start ()
	{
		// The constructor has already set _QUESTIONCOUNT to 3, so this gives a permutation of
		// 0..2.
		questionArray = Shuffle(this._QUESTIONCOUNT);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	//Designated initializer. Can be used to assign default values
	public GameController_SelectShell_lv1_Review_3rd_C1()
	{
		questionArray = new int[_QUESTIONCOUNT];
		this._QUESTIONCOUNT = 3;
	}
	
	public virtual void SetShellEffect(String s)
	{
		// Every shell under the shells root gets TouchEffect, then isTouch follows the same
		// string; other strings change only the shells.
		shells.gameObject.BroadcastMessage("TouchEffect", s);
		
		String go = s;
		
		if(go == ("enable"))
		{
			SetEnableTouch();
		}
		else if(go == ("disable"))
		{
			SetDisableTouch();
		}
	}
	
	public virtual void EnableShellEffect()
	{
		shells.gameObject.BroadcastMessage("TouchEffect", "enable");
	}
	
	public virtual void CreateQuestion()
	{
		int j = 0;

		// Post-increment: the first call uses questionArray[0] and leaves questionCount at 1, so
		// this works for as many calls as questionArray has entries.
		j = questionArray[questionCount++];
		question[j].SetActive(true);
	}
	
	public virtual void SetGoodAnswer(String s)
	{
		goodAnswer = s;
	}
	
	public virtual String GetGoodAnswer()
	{
		return goodAnswer.ToString();
	}
	
	public virtual int GetGoodAnswerNumber()
	{
		int i;

		// Returns the index used by the latest CreateQuestion, so at least one call must come
		// first.
		i = questionArray[questionCount - 1];
		return i;
	}
	
	public virtual void SetIsTouch(bool b)
	{
		isTouch = b;
	}
	
	public virtual void SetEnableTouch()
	{
		isTouch = true;
	}
	
	public virtual void SetDisableTouch()
	{
		isTouch = false;
	}
	
	public virtual IEnumerator HitObject(Transform t)
	{
		// Every hit, accepted or not, restarts the idle timer.
		WaitingProcess("start");
		
		//이미 카드가 있는 껍질들만 클릭가능
		if(isTouch && ((Shell_lv1_Review_3rd_C1)t.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCard().gameObject.activeSelf && ((Shell_lv1_Review_3rd_C1)t.gameObject.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetIsOpend() == false)
		{
			SetShellEffect("disable");
			switch (selectShellCount)
				{
				case 0:
					if(t.gameObject.name == "shell")
					{
						selectShellObject = t.gameObject;
						t.gameObject.SendMessage("ActionAnimation");
						
						// Waits for the open animation before judging the card.
						yield return new WaitForSeconds(0.6f);
						
						// Card object names are compared with goodAnswer as exact strings.
						if(goodAnswer != ((Shell_lv1_Review_3rd_C1)t.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCardName())
						{
							// A wrong first pick closes the shell again and still expects a first
							// pick.
							selectShellCount = 0;
							t.gameObject.SendMessage("ActionAnimation");
							t.SendMessage("ActionFailDialog");
						}
						else
						{
							ActionSuccessDialog(goodAnswer, selectShellCount);
							dialog_Onemore.SetActive(true);
							selectShellCount++;
						}
					}
					break;
				case 1:
					if(t.gameObject.name == "shell" && ((Shell_lv1_Review_3rd_C1)t.gameObject.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetIsOpend() == false)
					{
						// The second card is judged by the first card's name, which already equals
						// goodAnswer.
						if(((Shell_lv1_Review_3rd_C1)selectShellObject.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCardName() == ((Shell_lv1_Review_3rd_C1)t.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCardName())
						{
							t.gameObject.SendMessage("ActionAnimation");
							ActionSuccessDialog(goodAnswer, selectShellCount);
							
							yield return new WaitForSeconds(0.6f);
							
							GameObject target0 = ((Shell_lv1_Review_3rd_C1)selectShellObject.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCard();
							GameObject target1 = ((Shell_lv1_Review_3rd_C1)t.GetComponent(typeof(Shell_lv1_Review_3rd_C1))).GetFoodCard();
							
							target0.SendMessage("GotoTargetPosition", selectSuccessPosition[0].position);
							target1.SendMessage("GotoTargetPosition", selectSuccessPosition[1].position);
							
							clam.SendMessage("SaveFoodCard", target0);
							clam.SendMessage("SaveFoodCard", target1);
							
							yield return new WaitForSeconds(1);
							
							selectShellCount = 0;
							
							// Cards go to their drag standby slots at scale 0.07, and
							// SetBasePosition records where a failed drop sends them back.
							target0.SendMessage("CopyTransform", dragStanByPosition[0]);
							target0.SendMessage("SetBasePosition", dragStanByPosition[0].position);
							target0.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
							target1.SendMessage("CopyTransform", dragStanByPosition[1]);
							target1.SendMessage("SetBasePosition", dragStanByPosition[1].position);
							target1.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
							switchDragMode.SetActive(true);
						}
						else
						{
							// A mismatched shell opens, shows for 0.6 seconds, then closes;
							// selectShellCount stays 1, so another second pick is expected.
							t.gameObject.SendMessage("ActionAnimation");
							yield return new WaitForSeconds(0.6f);
							t.gameObject.SendMessage("ActionAnimation");
							t.SendMessage("ActionFailDialog");
						}	
					}
					else
					{
						// Reached when the hit object isn't named "shell"; the round restarts at
						// the first pick.
						selectShellCount = 0;
						t.gameObject.SendMessage("ActionAnimation");
						print("OPEND.......");
					}
					break;
				}
		}
	}
	
	public virtual void NULLHitObject()
	{
		
	}
	
	public virtual void TouchPositionFeedback(Vector3 v)
	{
		
	}
	
	public virtual void DragObject(Transform t)
	{
	}
	
	public virtual void ActionObject(Transform t)
	{
		
	}
	
	public virtual void ActionSuccessDialog(String s, int i)
	{
		// Shows the dialog for pick index i of the named food; a string outside the three names
		// shows none.
		String go = s;
		switch (go)
		{
			case "pie":
				dialog_Success_Pie[i].SetActive(true);
				break;
			case "salad":
				dialog_Success_Salad[i].SetActive(true);
				break;
			case "spaghetti":
				dialog_Success_Spaghetti[i].SetActive(true);
				break;
		}
		if(i > 1)
			dialog_Success[UnityEngine.Random.Range(0, dialog_Success.Length)].SetActive(true);
	}
	
	public virtual void WaitingProcess(String s)
	{
		String go = s;
		switch (go)
		{
			case "start":
				if(IsInvoking("WaitingDialog"))
				{
					CancelInvoke("WaitingDialog");	
				}
				// Any pending hint is cancelled first, so at most one is scheduled.
				Invoke("WaitingDialog", 10);
				break;
			case "stop":
				if(IsInvoking("WaitingDialog"))
				{
					CancelInvoke("WaitingDialog");	
				}
				break;
		}
	}
	
	public virtual void WaitingDialog()
	{
		// Before a correct first pick, the hint shows the current answer; after it, the player is
		// prompted for the second shell.
		if(selectShellCount <= 0)
		{
			String go = goodAnswer;
			
			switch (go)
			{
				case "pie":
					dialog_Waiting_Pie.SetActive(true);
					break;
				case "salad":
					dialog_Waiting_Salad.SetActive(true);
					break;
				case "spaghetti":
					dialog_Waiting_Spaghetti.SetActive(true);
					break;
			}
		}
		else
		{
			dialog_Onemore.SetActive(true);	
		}
	}
	
	public virtual int[] Shuffle(int size)
	{
		int[] arr = new int[size];
		int n = 0;
		int i = 0;
		int temp = 0;
		
		for(i = 0;i < size;i++)
		{
			arr[i] = i;
		}
		
		for(i = 0;i<arr.Length;i++)
		{
		    // n lies in 0..i, so the result is a permutation of 0..size-1.
		    n = UnityEngine.Random.Range(0,i+1);
		    temp = arr[n];
		    arr[n] = arr[i];
		    arr[i] = temp;
		}
		
		return arr;
	}
}
