/*
 * Slides a name tag into view. ShowNameTag activates the indexed tag and places it beside the
 * viewport point ViewPortAlign, offset by its own collider size. It then tweens the tag to
 * ShowViewPortPoint. HideNameTag tweens the tag back to where it started and deactivates it when
 * done. Both points use BasePoint's depth from the UI camera.
 */
using UnityEngine;

public class e211_W4_NameTag : MonoBehaviour {

	public GameObject[] NameTags;
	public GameObject BasePoint;
	public Camera UICam;
	public int CurrentIndex = 0;

	public Vector3 ShowViewPortPoint = Vector3.zero;
	Vector3 ShowPoint = Vector3.zero;
	Vector3 HidePoint = Vector3.zero;
	public float MoveTime = 0.5f;
	public string ShowEaseType = "easeInQuad";
	public string HideEaseType = "easeOutQuad";

	public Vector3 ViewPortAlign = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}

	public void ShowNameTag(string strIndex)
	{
		CurrentIndex = int.Parse(strIndex);
		NameTags[CurrentIndex].SetActive(true);

		float AlignX = NameTags[CurrentIndex].collider.bounds.size.x;
		Debug.Log("AlignX : " + AlignX);
		// A viewport x below 0.5 shifts the tag left by its width, above 0.5 shifts it right, and
		// exactly 0.5 adds nothing; an align x of 0 puts the tag's center one width left of the
		// screen's left edge.
		if(ViewPortAlign.x < 0.5f)
		{
			AlignX = AlignX * -1;
		}
		else if(ViewPortAlign.x > 0.5f)
		{
			AlignX = AlignX;
		}
		else
		{
			AlignX = 0;
		}

		float AlignY = NameTags[CurrentIndex].collider.bounds.size.y;
		Debug.Log("AlignY : " + AlignY);
		if(ViewPortAlign.y < 0.5f)
		{
			AlignY = AlignY * -1;
		}
		else if(ViewPortAlign.y > 0.5f)
		{
			AlignY = AlignY;
		}
		else
		{
			AlignY = 0;
		}

		Vector3 mViewPortPoint = UICam.WorldToViewportPoint(BasePoint.transform.position);

		Vector3 AlignPoint;
		AlignPoint = UICam.ViewportToWorldPoint(new Vector3(ViewPortAlign.x, ViewPortAlign.y, mViewPortPoint.z));

		Vector3 TargetVector = new Vector3(AlignPoint.x + AlignX,
		                                   AlignPoint.y + AlignY,
		                                   AlignPoint.z);

		NameTags[CurrentIndex].transform.position = TargetVector;

		// The start position is kept so HideNameTag can send the tag back there.
		HidePoint = TargetVector;
		ShowPoint = UICam.ViewportToWorldPoint(new Vector3(ShowViewPortPoint.x, ShowViewPortPoint.y, mViewPortPoint.z));

		iTween.MoveTo(NameTags[CurrentIndex], iTween.Hash("position", ShowPoint,
		                                                  "time", MoveTime,
		                                                  "easetype", ShowEaseType));

		Debug.Log("AlignX : " + AlignX);
		Debug.Log("AlignY : " + AlignY);
	}

	public void HideNameTag()
	{
		// Acts on CurrentIndex, which is the tag shown last.
		iTween.MoveTo(NameTags[CurrentIndex], iTween.Hash("position", HidePoint,
		                                                  "time", MoveTime,
		                                                  "easetype", HideEaseType,
		                                                  "oncomplete", "HideComplete",
		                                                  "oncompleteparams", NameTags[CurrentIndex],
		                                                  "oncompletetarget", this.gameObject));
	}

	void HideComplete(GameObject tag)
	{
		tag.SetActive(false);
	}
}
