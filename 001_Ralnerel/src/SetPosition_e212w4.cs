/*
 * Decides which of six slots each character takes and moves the actors there. With TypeIndex 0,
 * SetCharTable shuffles the slots, puts Pritevio, Boots and Isa on slots other than 5, fills the
 * free slots with Benny, Tico and Swiper, and saves the table under PlayerPrefs keys
 * e212w4_CharTable_0 to 5, which GameController_e212w4g2 reads back. With any other TypeIndex the
 * saved table is only loaded and every slot's actor is placed.
 */
using UnityEngine;

public class SetPosition_e212w4 : MonoBehaviour {
	
	
	/* e212w4 게임을 진행하는 케릭터들 및 게임기를 배치하는 스크립트*/

	public GameObject[] Obj_Actors;

	public Animator bigWheel;
	public float bigWheel_Speed;

	public string[] charTable;

	public Transform[] Pos_Char;

	/// <summary>
	/// Slot chosen for Isa at [0], Boots at [1] and Pritevio at [2]; SetCharTable fills it.
	/// </summary>
	public int[] myCharTableIndex;

	public int TypeIndex;

	public GameObject[] Obj_UnderLine;
	public GameObject[] Obj_CharIco;

	// Use this for initialization
	void Start () {
			
		myCharTableIndex = new int[3];
		charTable = new string[6];

		if(TypeIndex == 0)
		{
			SetCharTable();

			//모든 캐릭터에 대한 Pos배치 
			for(int i = 0; i < charTable.Length; i++)
			{
				// Only Benny, Tico and Swiper (index 3 to 5) are placed here; for slots below 5
				// the underline is also swapped for the character icon.
				if(getIndexByName(charTable[i]) > 2)
				{
					if(getIndexByName(charTable[i]) > 2 && i<5)
					{
						Obj_CharIco[i].SetActive(true);
						Obj_UnderLine[i].SetActive(false);
					}
					if(charTable[i] == string.Empty)
					{
						Obj_Actors[i].transform.parent = Pos_Char[i].transform;	
						Obj_Actors[i].transform.position = Pos_Char[i].transform.position;
					}
					else
					{
						Obj_Actors[getIndexByName(charTable[i])].transform.parent = Pos_Char[i].transform;
						Obj_Actors[getIndexByName(charTable[i])].transform.position = Pos_Char[i].transform.position;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < charTable.Length; i++)
			{
				charTable[i] = PlayerPrefs.GetString("e212w4_CharTable_" + i);		//설정된 캐릭터 정보 불러오기 
			}

			for(int i = 0; i < charTable.Length; i++)
			{
				if(charTable[i] == string.Empty)
				{
					Obj_Actors[i].transform.parent = Pos_Char[i].transform;	
					Obj_Actors[i].transform.position = Pos_Char[i].transform.position;
				}
				else
				{
					Obj_Actors[getIndexByName(charTable[i])].transform.parent = Pos_Char[i].transform;
					Obj_Actors[getIndexByName(charTable[i])].transform.position = Pos_Char[i].transform.position;
				}
			}
		}



		// The wheel is optional; with none assigned, only the placement runs.
		if(bigWheel != null)
		{
			bigWheel.speed = bigWheel_Speed;
			bigWheel.SetFloat("LoopActionType", 0.0f);
			bigWheel.SetBool("LoopAction", true);
		}
		
	}
	void SetCharTable()
	{
		
		// rndVal is a shuffled order of slots 0 to 5; each search below walks it and takes the
		// first slot that passes, so the layout changes on each run.
		int[] rndVal = rndValGenerator(0, charTable.Length);
		string prefPritevio = PlayerPrefs.GetString("e212w4_PritevioChar");
		string prefBoots = PlayerPrefs.GetString("e212w4_BootsChar");


		for(int i = 0; i < rndVal.Length; i++)
		{
			Debug.Log ("TestrndIndex : " + rndVal[i]);
		}

		if(prefPritevio.Equals(string.Empty))
		{
			for(int i = 0; i < charTable.Length; i++)
			{
				if(rndVal[i] != 5 && charTable[rndVal[i]] == null)	//넷 중 하나만 나와야하며, 자리 잡혀있지 않아야 하므로 
				{
					charTable[rndVal[i]] = "Pritevio";
					myCharTableIndex[2] = rndVal[i];
					break;
				}
			}
		}
		else
		{
			for(int i = 0; i < charTable.Length; i++)
			{
				// When a pref is saved, the slots that getIndexByChar gives for both saved letters
				// are kept free of this character.
				if(rndVal[i] != 5 && rndVal[i] != getIndexByChar(prefPritevio) && rndVal[i] != getIndexByChar(prefBoots) && charTable[rndVal[i]] == null)
				{
					charTable[rndVal[i]] = "Pritevio";
					myCharTableIndex[2] = rndVal[i];
					break;
				}
			}
		}

		if(prefBoots.Equals(string.Empty))
		{
			for(int i = 0; i < charTable.Length; i++)
			{
				if(rndVal[i] != 5 && charTable[rndVal[i]] == null)
				{
					charTable[rndVal[i]] = "Boots";
					myCharTableIndex[1] = rndVal[i];
					break;
				}
			}
		}
		else
		{
			for(int i = 0; i < charTable.Length; i++)
			{
				if(rndVal[i] != 5 && rndVal[i] != getIndexByChar(prefPritevio) && rndVal[i] != getIndexByChar(prefBoots) && charTable[rndVal[i]] == null)
				{
					charTable[rndVal[i]] = "Boots";
					myCharTableIndex[1] = rndVal[i];
					break;
				}
			}
		}


		for(int i = 0; i < charTable.Length; i++)
		{
			if(rndVal[i] != 5 && charTable[rndVal[i]] == null && (prefPritevio.Equals(string.Empty) || rndVal[i] != getIndexByChar(prefPritevio)) && (prefBoots.Equals(string.Empty) || rndVal[i] != getIndexByChar(prefBoots)))
			{
				charTable[rndVal[i]] = "Isa";
				myCharTableIndex[0] = rndVal[i];
				break;
			}
		}
		
		// Example with rndVal {4,5,1,0,3,2} and no prefs: Pritevio takes 4, Boots 1 and Isa 0,
		// then the free slots in walk order, 5, 3 and 2, get Benny, Tico and Swiper.
		int indexer = 0;

		for(int i = 0; i < charTable.Length; i++)
		{
			if(charTable[rndVal[i]] == null)
			{
				if(indexer == 0)
				{
					charTable[rndVal[i]] = "Benny";
				}
				else if(indexer == 1)
				{
					charTable[rndVal[i]] = "Tico";
				}
				else if(indexer == 2)
				{
					charTable[rndVal[i]] = "Swiper";
				}	

				
				indexer++;		
			}
		}

		

		// Old keys are deleted before writing, so each run's table replaces the previous one.
		for(int i = 0; i < charTable.Length; i++)
		{
			PlayerPrefs.DeleteKey("e212w4_CharTable_" + i);
		}
		for(int i = 0; i < charTable.Length; i++)
		{
			PlayerPrefs.SetString("e212w4_CharTable_" + i, charTable[i]);		//설정된 캐릭터 정보 저장하기 
		}

	}
	int[] rndValGenerator(int min, int max)
	{
		int[] randVal = new int[max];

		//초기값(순차적)
		for(int i = min ; i < max ; i++)
		{
			randVal[i] = i;
		}

		// Each pass swaps position i with a random position from 0 to i (the int upper bound of
		// Random.Range is exclusive), so the result is a reordering of the starting values.
		for(int i=0; i<randVal.Length; i++)
		{
			int d = Random.Range(0, i + 1);

			int temp = randVal[i];
			randVal[i] = randVal[d];
			randVal[d] = temp;
		}

		return randVal;
	}
	/// <summary>
	/// Maps V to Z onto 0 to 4; any other string, an empty pref included, gives 0.
	/// </summary>
	int getIndexByChar(string _char)
	{
		int _index = 0;

		switch(_char)
		{
			case "V" :
				_index = 0;
				break;
			case "W" :
				_index = 1;
				break;
			case "X" :
				_index = 2;
				break;
			case "Y" :
				_index = 3;
				break;
			case "Z" :
				_index = 4;
				break;
		}

		return _index;
	}
	void OnDestory()
	{
	}

	/// <summary>
	/// An unknown name gives 0, the same as Pritevio.
	/// </summary>
	int getIndexByName(string name)
	{
		int _index = 0;

		switch(name)
		{
			case "Pritevio" :		//0
				_index = 0;
				break;
			
			case "Boots" :		//1
				_index = 1;
				break;
			
			case "Isa" :		//2
				_index = 2;
				break;
			
			case "Benny" :		//3
				_index = 3;
				break;
			
			case "Tico" :		//4
				_index = 4;
				break;
			
			case "Swiper" :		//5
				_index = 5;
				break;
		}
		
		return _index;
	}
	// Update is called once per frame
	void Update () {
	
	}


}
