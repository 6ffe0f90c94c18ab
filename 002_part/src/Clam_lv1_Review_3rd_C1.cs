/*
 * Collects the matched food cards, shows the food that answers the current question, and hands
 * control back to the game controller. ShowFood hides the saved cards and sends the food along the
 * "pathClam" path; when that tween ends, ActiveDialogSuccess shows that food's dialog. ShowFoodEnd
 * then sends NextStage. TriggerObject sets the trigger and target fields that the drag controller
 * reads.
 */
using UnityEngine;
using System.Collections;

public class Clam_lv1_Review_3rd_C1 : MonoBehaviour
{
	public GameObject gameController;
	public GameController_SelectShell_lv1_Review_3rd_C1 gameControllerSelectShellCard;
	public GameObject[] food;
	public float moveTime;
	public GameObject action_Open;
	public GameObject action_Close;
	public GameObject action_Working;
	public GameObject targetObject;
	public GameObject activeFood;
	public GameObject[] foodCard;
	public GameObject[] dialog_Success;
	public GameObject sound_Success;
	
	private int inputCount;
	/// <summary>
	/// True while some collider is inside the clam's trigger area.
	/// </summary>
	private bool isTrigger;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void ActionComplete()
	{
		action_Working.SetActive(true);	
	}
	
	public virtual void SetTargetObject(GameObject go)
	{
		targetObject = go;
	}
	
	public virtual GameObject GetTargetObject()
	{
		return targetObject;
	}
	
	public virtual void SetTrigger(bool b)
	{
		isTrigger = b;
	}
	
	public virtual bool GetTrigger()
	{
		return isTrigger;
	}
	
	public virtual void SaveFoodCard(GameObject go)
	{
		// Fills slots in call order until DestroyFoodCard resets the count to zero, so each call
		// before a reset needs a free slot.
		foodCard[inputCount++] = go;
	}
	
	public virtual void DestroyFoodCard()
	{
		// Every slot must hold an object, because each entry is deactivated.
		for(int i = 0; i < foodCard.Length; i++)
		{
			foodCard[i].SetActive(false);
		}
		inputCount = 0;
	}
	
	public virtual void ShowFood()
	{
		// The index that chose question[i] in CreateQuestion also picks food[i] here.
		int i = gameControllerSelectShellCard.GetGoodAnswerNumber();
		activeFood = food[i].gameObject;
		DestroyFoodCard();
		activeFood.SetActive(true);
		sound_Success.SetActive(true);
		
		//Animation
		iTween.MoveTo(activeFood.gameObject, iTween.Hash("name", "jump", "path", iTweenPath.GetPath("pathClam"),"time", moveTime, "delay", 0.15f, "easeType", iTween.EaseType.easeInOutCubic, "orienttopath", false, "islocal", true, "oncomplete", "ActiveDialogSuccess", "oncompletetarget", gameObject));
	}
	
	public virtual IEnumerator ActiveDialogSuccess()
	{
		yield return new WaitForSeconds(1);
		string foodName = activeFood.name.ToString();
		
		// Dialog slots are ordered pie, salad, spaghetti; any other food name shows none.
		if(foodName == ("pie"))
		{
			dialog_Success[0].SetActive(true);
		}
		else if(foodName == ("salad"))
		{
			dialog_Success[1].SetActive(true);
		}
		else if(foodName == ("spaghetti"))
		{
			dialog_Success[2].SetActive(true);
		}
	}
	
	public virtual void ShowFoodEnd()
	{
		gameController.SendMessage("NextStage");
		activeFood.SetActive(false);
	}
}
