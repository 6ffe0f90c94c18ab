/*
 * Links each quiz question object to an answer selection at Start and stamps it with this group's
 * category and medal index. Questions and Selections are parallel groups, and nothing is linked
 * unless their counts match. With shuffling on, each selection group is reordered before pairing.
 * When groupCrossSuff is also set, the groups are left in order and questions instead draw
 * selections through one random permutation sized by the first group.
 */
using UnityEngine;

public class EngQuiz_Categorize : MonoBehaviour {
	
	public int MedalIndex;
	
	public enum Type {Voca,Phonics,Sentence}; 
	
	public Type CategoryIndex;
	public SecondStepArray[] Questions;
	public SecondStepArray[] Selections;
	public bool EnableSuff;
	
	
	public bool groupCrossSuff;
	public bool isManualRndHead;

	
	void Start () {
		if(EnableSuff){
			ImportSelection_Suffle();
		}else{
			groupCrossSuff = false;
			ImportSelection();
		}
	}
	
	void ImportSelection_Suffle(){
		if(Questions.Length != Selections.Length){
			return;
		}

		int[] rndIndex = new int[Selections[0].Obj.Length];
		rndIndex = rndValGenerator(0,rndIndex.Length);

		int rndCnt =0;

		for(int i=0; i<Questions.Length; i++){
			for(int n=0; n<Selections[i].Obj.Length; n++){
				if(!groupCrossSuff){
				GameObject temp = Selections[i].Obj[n];
				// Fisher–Yates step: slot n swaps with a random slot from n to the end, which
				// gives every ordering an equal chance.
				int rndnum = Random.Range(n,Selections[i].Obj.Length);
				
				Selections[i].Obj[n] = Selections[i].Obj[rndnum];
				Selections[i].Obj[rndnum] = temp;
				}
			}
			for(int n=0; n<Questions[i].Obj.Length; n++){
				if(groupCrossSuff){
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myCategory = CategoryIndex;
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myMedalIndex = MedalIndex;
					// rndCnt keeps counting across groups and wraps round the permutation, so the
					// questions of every group draw from it however many there are.
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().mySelection = Selections[i].Obj[rndIndex[rndCnt % rndIndex.Length] % Selections[i].Obj.Length].GetComponent<EngQuiz_Selection>();
					rndCnt++;
				}else{
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myCategory = CategoryIndex;
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myMedalIndex = MedalIndex;
					Questions[i].Obj[n].GetComponent<EngQuiz_Question>().mySelection = Selections[i].Obj[n].GetComponent<EngQuiz_Selection>();
				}
				
			}
		}
	}
	
	
	void ImportSelection(){
		if(Questions.Length != Selections.Length){
			return;
		}
		for(int i=0; i<Questions.Length; i++){
			for(int n=0; n<Questions[i].Obj.Length; n++){
				Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myCategory = CategoryIndex;
				Questions[i].Obj[n].GetComponent<EngQuiz_Question>().myMedalIndex = MedalIndex;
				Questions[i].Obj[n].GetComponent<EngQuiz_Question>().mySelection = Selections[i].Obj[n].GetComponent<EngQuiz_Selection>();
			}
		}
	}
	
	void RandomIndexSorting(int[] ary){
		for (int i = 0; i < ary.Length; i++) {
			int temp = ary [i];
			int rndnum = Random.Range(i,ary.Length);
			ary [i] = ary [rndnum];
			ary [rndnum] = temp;
				}
	}
	
	int[] rndValGenerator(int min,int max){
		// Example: rndValGenerator(0,3) fills [0,1,2] and shuffles it, for instance to [2,0,1].
		// Slots below min stay 0.
		int[] ary = new int[max];
		for(int i=min; i<max; i++){
			ary[i] = i;
		}
		
		for (int i = 0; i < ary.Length; i++) {
			int temp = ary [i];
			int rndnum = Random.Range(i,ary.Length);
			ary [i] = ary [rndnum];
			ary [rndnum] = temp;
		}
		return ary;
	}
}
