/*
 * Holds one question's scene objects, answer data and dialogs, and prepares them when the main
 * controller asks. SetQAResource shows the main resource, takes AnswerIndex from mySelection.index
 * and sets up the front and base objects by question type. EndQuestion hides the main resource
 * again. The main controller and the pool read and write fields such as Buttons, SelectedIndex and
 * isHeadQuestion directly.
 */
using UnityEngine;

public class EngQuiz_Question : MonoBehaviour {

	public int QuestionID;

	public EngQuiz_Categorize.Type myCategory;
	public int myMedalIndex;

	/// <summary>
	/// Only the first three types have setup branches here and in the controller's SetResource.
	/// </summary>
	public enum Type{OX_Type, Select_type_OwnerSelect, Select_type_BlinkFill, Select_type_Three};
	public Type myType;
	private int typeIndex;

	public EngQuiz_Selection mySelection;

	public bool isAnotorSelection;
	/// <summary>
	/// Set by the pool for the first question of each group; the controller shows group dialogs and
	/// Dialog_GameStart only for heads.
	/// </summary>
	public bool isHeadQuestion;

	/// <summary>
	/// For BlinkFill: when true every front object stays hidden, and when false all but the
	/// answer's are shown.
	/// </summary>
	public bool isAllBlank = true;
	public GameObject Resource_Main;

	//Flower,Tree, BlueBall ......

	//******************************************
	//Question_Main_Elements
	public GameObject [] Front_Objects;
	public GameObject [] Base_Objects;

	//Main Selection Buttons
	public GameObject [] Buttons;

	//Set Currect Answer Index
	public int AnswerIndex;
	/// <summary>
	/// Set only for OX questions, to the one randomly shown front object; the controller compares
	/// it with AnswerIndex to choose the correct button.
	/// </summary>
	public int SelectedIndex;

	public bool isActionType;
	public bool isAutoAction;

	//Action Controller
	public GameObject [] Dialog_StartAction;
	public GameObject [] Dialog_EndAction;

	//Game start announce
	public GameObject Dialog_GameStart;

	//If choose currect answer
	public GameObject [] Dialog_Currect;
	public GameObject [] Dialog_CurrectReaction;

	//If choose incurrect answer
	public GameObject [] Dialog_InCurrect;
	public GameObject [] Dialog_InCurrectReaction;

	void Start () {
		switch(myType){
			case Type.OX_Type : typeIndex = 0;
			break;
			case Type.Select_type_OwnerSelect: typeIndex = 1;
			break;
			case Type.Select_type_BlinkFill: typeIndex = 2;
			break;
			case Type.Select_type_Three: typeIndex = 3;
			break;
		}
	}

	//call Pool

	public void SetQAResource(){

		Resource_Main.SetActive(true);
		// The answer is taken from the linked selection each time the question starts.
		AnswerIndex = mySelection.index;
		if(myType == Type.OX_Type){
			// Example with two front objects: SelectedIndex is 0 or 1 and only that object stays
			// active.
			SelectedIndex = Random.Range(0, Front_Objects.Length);


			for(int i=0; i<Front_Objects.Length; i++){
				Front_Objects[i].SetActive(false);
			

				if(i == SelectedIndex){
					Front_Objects[SelectedIndex].SetActive(true);
				}
			}

		}else if(myType == Type.Select_type_OwnerSelect){

		}else if(myType == Type.Select_type_BlinkFill){
			//Entire Hide Backdrop
			for(int i=0; i<Base_Objects.Length; i++){
				// Every base object is hidden except the one at AnswerIndex.
				Base_Objects[i].SetActive(false);

				//and except Base Object
				if(i == AnswerIndex){
					Base_Objects[i].SetActive(true);
				}
			}

			//Entire Hide Front Object
			for(int i=0; i<Front_Objects.Length; i++){
				Front_Objects[i].SetActive(false);
			}

			//Blink check
			if(!isAllBlank){
				//Except Blink Object
				for(int j=0; j<Front_Objects.Length; j++){
					// Shows every front object except the answer's, leaving that one as the blank
					// the player fills.
					Front_Objects[j].SetActive(true);

					//except Answer Index
					if(j == AnswerIndex){
						Front_Objects[j].SetActive(false);
					}
				}
			}
		}

		// Only auto-action questions start their action here.
		if(isActionType && isAutoAction){
			PlayAction();
		}
	
	}

	//call by Success

	public void EndQuestion(){
		// Called by the main controller's resetQuiz before it moves to the next question.
		Resource_Main.SetActive(false);
	}

	//*******************************************************
	// Action Method
	private void PlayAction(){
		// With several start actions the one at SelectedIndex is used, an index that SetQAResource
		// sets only for OX questions.
		if(Dialog_StartAction.Length != 0){
			if(Dialog_StartAction.Length > 1){
				Dialog_StartAction[SelectedIndex].SetActive(true);
			}else{
				Dialog_StartAction[0].SetActive(true);
			}
			
		}
	}

	void Update () {
	
	}
}
