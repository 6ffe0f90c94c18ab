/*
 * Keeps a queue of up to five paper clones whose colours come from the three colours also given to
 * the buttons. Start shuffles the colour meshes, assigns the first three to the buttons and
 * enables creation. Each Update then adds one clone while fewer than five exist, until
 * makeTotalCount clones have been made. The front clone, clone[0], is the one to match.
 * RemoveTopObject drops it, makes the new front opaque, rescales the queue, and reports success
 * when the queue empties.
 */
using UnityEngine;
using System.Collections.Generic;

public class E301G4_GameItemManager : MonoBehaviour {

	public GameObject paper;
	public Transform[] attachTransform;
	public GameObject[] button;
	public Mesh[] paperColorMesh;

	public GameObject controller;

	int[] colorRandomIndex;
	int[] selectedIndex;
	int createCount = 0;
	Vector3[] scaleStep;
	bool bActionStart;
	bool bMakeEnd;

	public int makeTotalCount = 50;
	public float scaleInterval = 0.025f;
	public float minAlpha = 0.3f;

	List<GameObject> clone = new List<GameObject>();

	void Start () 
	{
		Init();
		Shuffle();		
		SetRandomIndex();
	}

	void Update () 
	{
		if(bActionStart == false || bMakeEnd == true){
			return;
		}

		CreateStart();
	}

	void Init()
	{
		scaleStep = new Vector3[attachTransform.Length];		
		for(int i=scaleStep.Length-1; i>=0; i--){
			// Filled in reverse: with five transforms and scaleInterval 0.025, i=4 fills
			// scaleStep[0] at 1.1 times its own scale and i=0 fills scaleStep[4] at 1.0, so the
			// front slot is the largest.
			scaleStep[4-i] = attachTransform[i].transform.localScale * (1 + scaleInterval*i);
		}
	}

	void Shuffle()
	{
		colorRandomIndex = new int[paperColorMesh.Length];

		for(int i=0; i<colorRandomIndex.Length; i++){
			colorRandomIndex[i] = i;
		}

		// Fisher–Yates shuffle of the colour indices 0 to n-1.
		for(int i=0; i<colorRandomIndex.Length-1; i++){
			int rnd = Random.Range(i, colorRandomIndex.Length);
			int temp = colorRandomIndex[i];
			colorRandomIndex[i] = colorRandomIndex[rnd];
			colorRandomIndex[rnd] = temp;
		}
	}

	void SetRandomIndex()
	{
		// Takes the first three shuffled colours, which are distinct, so at least three meshes and
		// three buttons are required.
		selectedIndex = new int[3];

		for(int i=0; i<selectedIndex.Length; i++){
			selectedIndex[i] = colorRandomIndex[i];
			button[i].GetComponent<MeshFilter>().mesh = paperColorMesh[selectedIndex[i]];
			button[i].GetComponent<E301G4_GameItem>().index = selectedIndex[i];
		}		

		bActionStart = true;
	}

	void CreateStart()
	{
		// Every clone gets one of the three button colours, so each clone always has a matching
		// button.
		int index = selectedIndex[Random.Range(0,selectedIndex.Length)];
		if(clone.Count < 5){			
			// Spawn points cycle through attachTransform by total creation count.
			clone.Add(Instantiate(paper, attachTransform[createCount % attachTransform.Length].position, paper.transform.rotation) as GameObject);
			clone[clone.Count-1].GetComponent<MeshFilter>().mesh = paperColorMesh[index];
			// Each clone is offset a further 0.01 along forward, so the tenth creation is 0.1
			// units deep.
			clone[clone.Count-1].transform.position += Vector3.forward * createCount * 0.01f;
			// Scale follows the clone's slot in the queue, not its spawn point.
			clone[clone.Count-1].transform.localScale = scaleStep[clone.Count-1];
			clone[clone.Count-1].SetActive(true);
			// Only the first clone stays opaque, and the clones behind it are faded to minAlpha.
			if(clone.Count > 1){
				SetAlphaColor(clone[clone.Count-1],minAlpha);	
			}
			clone[clone.Count-1].GetComponent<E301G4_GameItem>().index = index;
			createCount++;	
			// Once makeTotalCount is reached, creation stops and the queue only drains.
			bMakeEnd = isMakeCloneEnd();
		}
	}

	void ChangeScale()
	{		
		for(int i=0; i<clone.Count; i++){
			clone[i].transform.localScale = scaleStep[i];
		}
	}

	void SetAlphaColor(GameObject target, float alpha)
	{
		Color color = target.renderer.material.color;
		color.a = alpha;
		target.renderer.material.color = color;
	}

	void MovePos(Transform transform)
	{
		clone[0].SendMessage("MovePos",transform,SendMessageOptions.RequireReceiver);
	}

	bool isMakeCloneEnd()
	{
		if(createCount >= makeTotalCount){
			return true;
		}
		return false;
	}

	public void RemoveTopObject()
	{		
		clone.RemoveAt(0);

		if(clone.Count > 0){
			SetAlphaColor(clone[0],1.0f);
			// Each remaining clone takes the scale of its new slot, while positions stay
			// unchanged.
			ChangeScale();
		}else{
			// An empty queue ends the game as a success.
			controller.SendMessage("SetEndMode",true,SendMessageOptions.RequireReceiver);	
			controller.SendMessage("GameEnd",SendMessageOptions.RequireReceiver);
		}
	}

	public int GetTopIndex()
	{		
		// Reads the front clone, so the queue must be non-empty when this is called.
		return clone[0].GetComponent<E301G4_GameItem>().index;
	}

}
