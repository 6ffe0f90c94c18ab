/*
 * On click, opens the sticker book through the level2HomeManager on the object named
 * L2HomeManager. This happens only when giftbox, door and letter are all closed and the manager's
 * GetTouch returns true.
 */
using UnityEngine;

[System.Serializable]
public class CollisionBox_StickerBook : MonoBehaviour {
	public GameObject	StickerBook;
		
	private level2HomeManager homeManager;
	
	public void GetHomeManager()
	{
		// Start runs this lookup once, and OnMouseDown uses the cached reference.
		var tempMgr = GameObject.Find("L2HomeManager");	
		homeManager = (level2HomeManager)tempMgr.GetComponent("level2HomeManager");
	}

	public void Start () {
		GetHomeManager();
	}
	
	public void Update () {
	
	}
	
	public void OnMouseDown () {		
		if(!( homeManager.Get_Open("giftbox") || homeManager.Get_Open("door") || homeManager.Get_Open("letter") )) {
			if(homeManager.GetTouch()) {
				homeManager.Set_Open("stickerbook",true);
				StickerBook.SetActive(true);
			}
		}
	}
}
