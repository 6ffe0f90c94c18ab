/*
 * Builds the flat play order for the quiz. CreatePool optionally shuffles the category order, the
 * group order inside each category and the question order inside each group, then SetQuestionPool
 * walks the result in that order to fill Question_Pool. While flattening it marks the first
 * question of each group as a head question and counts the heads in GroupCount, which the main
 * controller uses to choose its group dialogs. MaxGameCount and GroupCount are only ever added to,
 * so a second CreatePool call would inflate them.
 */
using UnityEngine;

public class EngQuiz_Pool : MonoBehaviour {

	public EngQuiz_Categorize[] Categorys;
	private int[] CategoryIndex;

	public EngQuiz_Question[] Question_Pool; 
	private bool isStop;
	private float stime;
	public float waitTime;

	/// <summary>
	/// After SetQuestionPool this equals the number of head questions in the pool.
	/// </summary>
	public int GroupCount;
	public int MaxGameCount;

	public bool Enable_Suffle_Category = true;
	public bool Enable_Suffle_Group = true;
	public bool Enable_Suffle_Question = true;


	void Start () {
	
	}

	/// <summary>
	/// The shuffles must run before SetQuestionPool, because the pool copies whatever order they
	/// leave.
	/// </summary>
	public void CreatePool(){
		if(Enable_Suffle_Category)
			Suffle_Category();
		if(Enable_Suffle_Group)
			Suffle_Group();
		if(Enable_Suffle_Question)
			Suffle_Question_InGroup();
		
		SetQuestionPool();
	}

	//*******************************************************
	// Question Pool Arrange
	private void SetQuestionPool(){
		// First pass only counts the questions so the array can be sized exactly.
		int QuizCount = 0;
		for(int i=0; i<Categorys.Length;i++){
			for(int j=0; j<Categorys[i].Questions.Length; j++){
				for(int k=0; k<Categorys[i].Questions[j].Obj.Length; k++){
					QuizCount++;
					MaxGameCount++;
				}
			}
		}

		Question_Pool = new EngQuiz_Question[QuizCount];

		QuizCount = 0;
		for(int i=0; i<Categorys.Length;i++){
			for(int j=0; j<Categorys[i].Questions.Length; j++){
				for(int k=0; k<Categorys[i].Questions[j].Obj.Length; k++){
				
					// Example: a category with three groups gets the first question of each group
					// marked as a head; a single-group category gets one only if isManualRndHead
					// is set. A head flag already set in the scene is never cleared.
					if(k == 0){
						if(Categorys[i].Questions.Length > 1){
							Categorys[i].Questions[j].Obj[k].GetComponent<EngQuiz_Question>().isHeadQuestion = true;
						}else if(Categorys[i].isManualRndHead){
							Categorys[i].Questions[j].Obj[k].GetComponent<EngQuiz_Question>().isHeadQuestion = true;
						}
					}

					Question_Pool[QuizCount] = Categorys[i].Questions[j].Obj[k].GetComponent<EngQuiz_Question>();
					QuizCount++;

					// Counted after marking, so every head question, whether marked here or
					// preset, adds a group.
					if(Categorys[i].Questions[j].Obj[k].GetComponent<EngQuiz_Question>().isHeadQuestion){
						GroupCount++;
					}
				}
			}
		}

	}

	//*******************************************************
	// Category Suffling
	private void Suffle_Category(){
		for(int i=0; i<Categorys.Length; i++){

			EngQuiz_Categorize temp = Categorys[i];
			// Random.Range(int, int) excludes the upper bound, so each category swaps with itself
			// or a later one.
			int rndIndex = Random.Range(i, Categorys.Length);
			Categorys[i] = Categorys[rndIndex];
			Categorys[rndIndex] = temp;
		}
	}

	private void Suffle_Group(){
		for(int i=0; i<Categorys.Length; i++){
			for(int j=0; j<Categorys[i].Questions.Length; j++){
				// Swaps the Obj arrays between groups, not the group entries themselves, so any
				// other group data stays in place.
				GameObject [] temp = Categorys[i].Questions[j].Obj;
				int rndIndex = Random.Range(j, Categorys[i].Questions.Length);
				Categorys[i].Questions[j].Obj = Categorys[i].Questions[rndIndex].Obj;
				Categorys[i].Questions[rndIndex].Obj = temp;

			}
		}
	}

	private void Suffle_Question_InGroup(){
		for(int i=0; i<Categorys.Length; i++){
			for(int j=0; j<Categorys[i].Questions.Length; j++){
				for(int k=0; k<Categorys[i].Questions[j].Obj.Length; k++){
					GameObject temp = Categorys[i].Questions[j].Obj[k];
					// Shuffles the question objects within one group in place, the same way as the
					// category shuffle.
					int rndIndex = Random.Range(k, Categorys[i].Questions[j].Obj.Length);
					Categorys[i].Questions[j].Obj[k] = Categorys[i].Questions[j].Obj[rndIndex];
					Categorys[i].Questions[j].Obj[rndIndex] = temp;
				}
			}
		}
	}

	//*******************************************************
	// TestMethod
	void RandomIndexSorting(int[] ary){
		for(int i=0; i<ary.Length; i++){
			int temp = ary[i];
			int randomIndex = Random.Range(i, ary.Length);
			ary[i] = ary[randomIndex];
			ary[randomIndex] = temp;
		}
	}
	void Update () {
	}

	private void SetSelectionSetting(){

	}




}
