/*
 * Places and recycles the flying game's balloons and obstacles along x. trans_createPos works as a
 * cursor: each item goes createDistance past the previous one at a random height, and the cursor
 * keeps its last position between calls. After ActionStart, Update starts each item's movement as
 * it nears the camera and, unless reSetting is set, sends items that fall behind back to the
 * cursor. SettingNewObjs builds a fresh set of clones from unfound balloons and obstacles instead.
 */
using UnityEngine;

public class e211_w2_game3_ObstacleCreator : MonoBehaviour {
	
	public float createDistance;
	public float createY_min;
	public float createY_max;
	public GameObject parent_creatorObj;
	public GameObject[] creatorObj;
	public Transform trans_createPos;
	public Camera cam;
	public float gab;
	public GameObject cube_l;
	public GameObject cube_r;
	
	private bool bActionStart;
	
	public GameObject[] creatorObj_2;
	public GameObject[] balloons;
	public GameObject[] obstacles;
	
	public GameObject plane;
	public float airPlane_XPos;
	
	private int obstacle;
	
	private bool isPassingObj;
	
	public bool reSetting;
	public int resettingObjects = 7;
	
	public bool isEndObj1;
	
	// Use this for initialization
	void Start () 
	{
		// The bounds are stored times 10 and divided by 10 at each use, so createY_min 1 and
		// createY_max 3 still give heights between 1 and 3.
		createY_min *= 10;
		createY_max *= 10;
		
		airPlane_XPos = plane.transform.position.x;
		
		SettingGameObjs();
		
		isPassingObj = true;
		
		obstacle = 0;
		
		ShuffleArray(obstacles);
	}
	
	void ActionStart()
	{
		bActionStart = true;
	}
	void ActionStop()
	{
		bActionStart = false;
	}
	
	void SettingGameObjs()
	{
		creatorObj = new GameObject[parent_creatorObj.transform.childCount];
		for(int i = 0; i < creatorObj.Length; i++)
		{
			creatorObj[i] = parent_creatorObj.transform.GetChild(i).gameObject;
		}
		ShuffleArray(creatorObj);
		
		for(int i = 0; i < creatorObj.Length; i++)
		{
			// Each item moves the cursor on, e.g. cursor x 0 with createDistance 5 places items at
			// 5, 10 and 15.
			Vector3 newPos = trans_createPos.position;
			newPos.y = Random.Range(createY_min, createY_max) / 10;
			newPos.x = trans_createPos.position.x + createDistance;
			trans_createPos.position = newPos;
			
			creatorObj[i].transform.position = trans_createPos.position;
		}
	}
	
	void SettingNewObjs(int num)
	{
		reSetting = true;
		
		// The first slots get a clone of each unfound balloon, and the rest are filled with
		// obstacle clones.
		creatorObj_2 = new GameObject[resettingObjects];
		int m = 0;
		for(int i = 0; i < balloons.Length; i++)
		{
			if(!balloons[i].GetComponent<e211_w2_game3_ObjectCon>().isFind)
			{
				creatorObj_2[m] = Instantiate(balloons[i]) as GameObject;
				m++;
			}
		}
		// Obstacles are taken at the same indices as the slots they fill, so obstacles needs at
		// least resettingObjects entries; with 3 unfound balloons and 7 slots, obstacles[3] to
		// obstacles[6] are cloned.
		for(int i = m; i < creatorObj_2.Length; i++)
		{
			creatorObj_2[i] = Instantiate(obstacles[i]) as GameObject;
		}
		
		ShuffleArray(creatorObj_2);
		
		for(int i = 0; i < creatorObj_2.Length; i++)
		{
			Vector3 newPos = trans_createPos.position;
			newPos.y = Random.Range(createY_min, createY_max) / 10;
			newPos.x = trans_createPos.position.x + createDistance;
			trans_createPos.position = newPos;
			
			// Clone i is parented under balloons[i]'s parent, so balloons must also have at least
			// resettingObjects entries.
			creatorObj_2[i].transform.parent = balloons[i].transform.parent;
			creatorObj_2[i].SetActive(true);
			creatorObj_2[i].transform.position = trans_createPos.position;
		}
	}
	
	void ShuffleArray(GameObject[] shuffleArray)
	{
		GameObject[] shuffledArray = new GameObject[shuffleArray.Length]; // Created and new empty array of the same size as your original.
		shuffledArray = shuffleArray;
		{					
			GameObject tmp;
			for (int i=0; i<shuffledArray.Length; i++) {
				tmp = shuffledArray[i];
				// Swaps each slot with a random slot, possibly itself, shuffling the caller's
				// array in place; each entry is logged afterwards.
				int r = Random.Range(0, shuffledArray.Length);
				shuffledArray[i] = shuffledArray[r];
				shuffledArray[r] = tmp;
			}
		}

		for (int i=0; i<shuffleArray.Length; i++) {
			shuffleArray[i] = shuffledArray[i];
			Debug.Log(i + " : " + shuffleArray[i]);
		}
	}
	
	void SettingAfterObject()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!bActionStart)
			return;
		
		airPlane_XPos = plane.transform.position.x;
		
		if(!isEndObj1)
		{
			for(int i = 0; i < creatorObj.Length; i++)
			{
				// Screen.width * gab turns the screen's pixel width into a world distance from the
				// camera; e.g. 1280 pixels with gab 0.01 starts an item's movement 12.8 units
				// ahead of the camera.
				if(creatorObj[i].transform.position.x < Screen.width * gab + cam.transform.position.x && !creatorObj[i].GetComponent<e211_w2_game3_ObjectCon>().isMoving)
				{
					if(!creatorObj[i].GetComponent<e211_w2_game3_ObjectCon>().isObject)
					{
						creatorObj[i].SendMessage("ItweenForAirplane", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						creatorObj[i].SendMessage("ItweenPingPong", SendMessageOptions.DontRequireReceiver);
					}
				}
				// Only active items are recycled, so found balloons stay hidden.
				if(creatorObj[i].transform.position.x < -Screen.width * gab + cam.transform.position.x && creatorObj[i].activeSelf)
				{	
					creatorObj[i].SendMessage("DisableTween");
					
					if(!reSetting)
					{
						Vector3 newPos = trans_createPos.position;
						newPos.y = Random.Range(createY_min, createY_max) / 10;
						newPos.x += createDistance;
						trans_createPos.position = newPos;
						
						creatorObj[i].transform.position = newPos;
					}
				}
			}
		}

	}
	
	void createObjs()
	{
	}
}
