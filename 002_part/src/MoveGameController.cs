/*
 * Scrolls a background leftwards while the component is enabled. It leapfrogs the two background
 * children so the scroll can continue. It also forwards ActionStart messages to objects picked by
 * how far the scroll has gone. OnEnable, OnDisable, AnimationStart and AnimationStop all toggle
 * the same scroll flag. ActionStop halts scrolling and plays the cutscene items one after another,
 * one per call.
 */
using UnityEngine;

[System.Serializable]
public class MoveGameController : MonoBehaviour
{
	public float delayTime = 0;
	public GameObject backgroundParent;
	public GameObject[] backgroundChild;
	public GameObject[] objectActiveItem;
	public GameObject[] cutsceneActionItem;
	bool bBackgroundChange = false;
	GameObject backgroundFirst;
	GameObject backgroundSecond;
	int changeCount = 0;
	int stopCount = 0;
	int limitPosition = -5;
	float timer = 0.01f;
	int[] stopPosition = new int[4]{ -29, -61, -93, -116};
	
	public virtual new void OnEnable()
	{
		bBackgroundChange = true;
	}
	
	public virtual new void OnDisable()
	{
		bBackgroundChange = false;
	}
	
	public virtual new void Update()
	{
		if(bBackgroundChange == true){
			// At most one 0.05-unit step per frame, and only once roughly 0.01 seconds have passed
			// since the last step.
			timer -= Time.deltaTime;
			if(timer <= 0){
				Vector3 parentPosition = backgroundParent.transform.localPosition;
				parentPosition.x -= 0.05f;
				backgroundParent.transform.localPosition = parentPosition;
				
				// The limit starts at -5 and falls by 30 each time it is passed: -5, -35, -65 and
				// so on. Each time, one child moves 60.7 units right. The child alternates,
				// starting with index 1 when changeCount is 0 and then index 0.
				if(backgroundParent.transform.localPosition.x < limitPosition){
					Vector3 childPosition = backgroundChild[(changeCount+1)%2].transform.localPosition;
					childPosition.x +=  60.7f;
					backgroundChild[(changeCount+1)%2].transform.localPosition = childPosition;
					
					changeCount++;
					
					limitPosition -= 30;
				}
				timer = 0.01f;
			}
		}
	}
	
	public virtual void ActionStop()
	{
		AnimationStop();
		// stopCount advances on each call, so successive stops play successive cutscene items.
		cutsceneActionItem[stopCount].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		stopCount++;
	}
	
	public virtual new void ActionPlay()
	{
		// changeCount counts the background swaps so far, so the object triggered depends on how
		// far the scroll has gone. Out-of-range counts do nothing.
		if(changeCount >= objectActiveItem.Length || changeCount < 0)
			return;
		objectActiveItem[changeCount].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual new void AnimationStart()
	{
		bBackgroundChange = true;
	}
	
	public virtual new void AnimationStop()
	{
		bBackgroundChange = false;
	}
	
	public virtual new void Main()
	{
	}
}
