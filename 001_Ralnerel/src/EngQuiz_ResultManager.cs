/*
 * Scores each quiz question for the player and two computer actors, shows each one's answer button
 * at its table, flashes LEDs and saves the tallies after the last game. SetButtons must run before
 * ResultActive, because actors clone their answers from Buttons at currectButtonIndex.
 * ResultActive first scores the player, then picks each actor's outcome and saves on the final
 * game. Table slot 0 belongs to the player and slots 1 and 2 to the actors, whose scores sit in
 * ActorsCount at slot minus one.
 */
using UnityEngine;
using System.Collections;

public class EngQuiz_ResultManager : MonoBehaviour {

	public GameObject Player;
	public Animator[] Actors;
	public GameObject[] Action_ActorSuccess;
	public GameObject[] Action_ActorFail;
	public Animator MainLED;
	public Animator[] TableLEDs;
	
	public int PlayerCount;
	public int[] ActorsCount;
	
	
	public GameObject[] Buttons;
	public Transform[] Pos_Buttons;
	
	public int currectButtonIndex ;
	public float ButtonDestroyDelay ;
	
	public int MaxGameCount;
	public int currentGameIndex;
	
	public string[] NameIndex_PlayerPref;
	void Start () {
		// Two slots, one per actor, so TableLEDs, Pos_Buttons, Action_ActorSuccess and
		// Action_ActorFail must cover actor indices 1 and 2.
		ActorsCount = new int[2];
	}

	public void SetButtons(GameObject[] buttons, int AnswerIndex)
	{
		Buttons = new GameObject[buttons.Length];
		// This replaces the array made on the line above, so Buttons refers to the caller's own
		// array.
		Buttons = buttons;
		currectButtonIndex = AnswerIndex;
	}

	void LED_Active(Animator table, bool Success)
	{
		StartCoroutine(Scheduler_LED(table , Success));
	}


	IEnumerator Scheduler_LED(Animator table, bool isSuccess)
	{
		int state = 0;
		if(isSuccess)
		{
			state = 1;
		}
		else
		{
			state = 2;
		}
		
		// The state value selects the animation: 1 means correct and 2 means wrong. After 0.3
		// seconds both parameters reset so the LED can fire again.
		table.SetInteger("state",state);
		table.SetBool("Action",true);
		
		yield return new WaitForSeconds(0.3f);
		table.SetInteger("state",0);
		table.SetBool("Action",false);
		
		
	}


	public void ResultActive(bool PlayerisCurrect , GameObject PlayerButton)
	{
		currentGameIndex++;
		
		PlayerRespons(PlayerisCurrect ,  PlayerButton);
		
		// PlayerCount has already been raised for this answer. On the final game, with a scoreless
		// player and tied actors, exactly one actor wins. Random.Range(0,3) returns 0, 1 or 2, so
		// actor 1 wins only on 0 (1 in 3) and actor 2 otherwise.
		if(currentGameIndex == MaxGameCount && PlayerCount == 0 && ActorsCount[0] == ActorsCount[1])
		{
			int index = Random.Range(0 , 3);
			if(index == 0)
			{
				ActorsRespons( 1, true);
				ActorsRespons( 2, false);
			}
			else
			{
				ActorsRespons( 1, false);
				ActorsRespons( 2, true);
			}
		}
		else if(currentGameIndex == MaxGameCount && PlayerCount == ActorsCount[0] + 1 && ActorsCount[0] == ActorsCount[1])
		{
			ActorsRespons( 1, false);
			ActorsRespons( 2, false);
		}
		else
		{
			// Starts at 1 to skip the player's LED. Each actor answers correctly only when the
			// roll is 0, a 1 in 3 chance.
			for(int i=1; i<TableLEDs.Length; i++)
			{
				int ResultState = Random.Range(0,3);
				if(ResultState == 0 )
				{
					ActorsRespons( i, true);
				}
				else
				{
					ActorsRespons( i, false);
				}
			}
		}

		// This is an exact match, so the save happens once, when the last game is scored.
		if(currentGameIndex == MaxGameCount)
		{
			ResultSave();
		}
		
	}

	void ResultSave()
	{
		Debug.Log("Player count : "+PlayerCount);
		Debug.Log("Benny count : "+ActorsCount[0]);
		Debug.Log("Tico count : "+ActorsCount[1]);
		// Key 0 stores the player's score and key i stores actor i's score, ActorsCount[i-1].
		for(int i = 1 ; i < NameIndex_PlayerPref.Length ; i++)
		{
			PlayerPrefs.SetInt( NameIndex_PlayerPref[i] , ActorsCount[i - 1] ) ;
			PlayerPrefs.Save() ;
		}
		PlayerPrefs.SetInt( NameIndex_PlayerPref[0] , PlayerCount) ;
		PlayerPrefs.Save() ;
	
	}

	void PlayerRespons(bool isCurrect , GameObject PlayerButton)
	{
		LED_Active(MainLED , isCurrect);
		LED_Active(TableLEDs[0] , isCurrect);
		 
		if(isCurrect)
		{
			PlayerCount += 1;
		}

		// Places a copy of the pressed button at the player's table with a reset local transform,
		// then removes it after ButtonDestroyDelay seconds.
		GameObject btn = Instantiate(PlayerButton) as GameObject;
		btn.transform.parent = Pos_Buttons[0].transform;
		btn.transform.localPosition = Vector3.zero;
		btn.transform.localScale = new Vector3(1,1,1);
		btn.transform.eulerAngles = Vector3.zero;

		StartCoroutine("Scheduler_AfterDestroy" , btn);

	}

	IEnumerator Scheduler_AfterDestroy(GameObject obj)
	{
		yield return new WaitForSeconds(ButtonDestroyDelay);
		Destroy(obj);
	}
	
	void ActorsRespons(int index , bool isCurrectAnswer)
	{
		
		if(isCurrectAnswer)
		{
			Action_ActorSuccess[index - 1].SetActive(true);
			GameObject btn = Instantiate(Buttons[currectButtonIndex]) as GameObject;
			btn.transform.parent = Pos_Buttons[index].transform;
			btn.transform.localPosition = Vector3.zero;
			btn.transform.localScale = new Vector3(1,1,1);
			btn.transform.eulerAngles = Vector3.zero;

			StartCoroutine("Scheduler_AfterDestroy" , btn);
			ActorsCount[index-1] += 1;
		}
		else
		{
			Action_ActorFail[index - 1].SetActive(true);
			// Collects every wrong button index, shuffles them and shows the first, so a failing
			// actor displays a random wrong answer. For example, with 4 buttons and answer 2 the
			// list is {0,1,3}. This needs at least two buttons.
			int[] FakeAnswerPos = new int[Buttons.Length - 1];
			int fakeIndex = 0;
			
			for(int i=0;i<Buttons.Length ; i++)
			{
				if(i != currectButtonIndex)
				{
					FakeAnswerPos[fakeIndex] = i;
					fakeIndex++;
				}
			}
			
			RandomIndexSorting(FakeAnswerPos);

			GameObject btn = Instantiate(Buttons[FakeAnswerPos[0]]) as GameObject;
			btn.transform.parent = Pos_Buttons[index].transform;
			btn.transform.localPosition = Vector3.zero;
			btn.transform.localScale = new Vector3(1,1,1);
			btn.transform.eulerAngles = Vector3.zero;

			StartCoroutine("Scheduler_AfterDestroy" , btn);
			
			
		}
		
		LED_Active(TableLEDs[index] , isCurrectAnswer);
		
	}

	void RandomIndexSorting(int[] ary)
	{
		for(int i=0; i<ary.Length; i++)
		{
			int tmp = ary[i];
			// Swaps each slot with a random slot at or after it, which shuffles the array in
			// place.
			int randomIndex= Random.Range(i , ary.Length);
			ary[i] = ary[randomIndex];
			ary[randomIndex] = tmp;
		}
	}
	
}
