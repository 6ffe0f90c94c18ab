/*
 * Spawns point effects. Each call clones the gift or use template under this object, activates the
 * clone and starts its animation from obj's position. The gift heart flies through wayPoint to
 * destination, while the use heart stays at obj.
 */
using UnityEngine;

public class HeartActionController : MonoBehaviour
{
	public GameObject        destination;
	public GameObject        wayPoint;

	public GameObject giftHeart;
	public GameObject useHeart;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void GiftHeartAction(GameObject obj, int point)
	{
		// StartAction then overrides the copied position and scale, so the template's own
		// transform matters only until then.
		GameObject item = Instantiate(giftHeart) as GameObject;
		item.transform.parent        = this.transform;
		item.transform.position        = giftHeart.transform.position;
		item.transform.localScale    = giftHeart.transform.localScale;
		
		item.SetActive(true);
		
		item.GetComponent<HeartGift>().StartAction(obj.transform.position, wayPoint.transform.position, destination.transform.position, point);
	}

	public void UseHeartAction(GameObject obj, int point)
	{
		GameObject item = Instantiate(useHeart) as GameObject;
		item.transform.parent        = this.transform;
		item.transform.position        = useHeart.transform.position;
		item.transform.localScale    = useHeart.transform.localScale;
		
		item.SetActive(true);
		
		item.GetComponent<HeartUse>().StartAction(obj.transform.position, point);
	}

}
