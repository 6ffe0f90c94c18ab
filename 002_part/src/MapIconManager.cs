/*
 * Reveals three map icons, lets one be highlighted as a chapter choice, and sends them all away at
 * the end. Start hides the end scene, collapses every icon to zero scale and stacks them on the
 * first slot, then after one second starts ShowIcons. ShowIcons switches on each destination scene
 * in turn while its icon grows to 2.5 and slides to its own slot, and finally shows the guide
 * scene. The selection coroutines, ResetScalseIcons and ExitIcons all drive iTween through the
 * shared scaleVector and time_Action fields, which each step sets just before the call that reads
 * them. Indexes used need at least three icons and scenes and four positions.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MapIconManager : MonoBehaviour {
	public int index_Chapter = 1;
	public GameObject[] DestinationScenes;
	public GameObject GuideScene;
	public GameObject EndScene;
	public GameObject[] Icons;
	public Transform[] IconPositions;
	
	private float time_Action;
	private float scaleValue;
	private Vector3 scaleVector;
	
	IEnumerator Start () {
		EndScene.SetActive(false);
		foreach (GameObject go in Icons) {
			// Setting x, then y, then z to zero leaves each icon at scale (0,0,0), so the later
			// ScaleTo grows it from nothing; placing every icon on IconPositions[0] makes icons 1
			// and 2 slide outward from the first slot.
			go.transform.localScale = new Vector3(0, go.transform.localScale.y, go.transform.localScale.z);
			go.transform.localScale = new Vector3(go.transform.localScale.x, 0, go.transform.localScale.z);
			go.transform.localScale = new Vector3(go.transform.localScale.x, go.transform.localScale.y, 0);
			go.transform.position = IconPositions[0].position;
		}
		yield return new WaitForSeconds(1);
		StartIcon();
	}
	
	public void StartIcon() {
		// Started by its string name, so it can only find a coroutine named exactly ShowIcons on
		// this component.
		StartCoroutine("ShowIcons");
	}
	
	IEnumerator ShowIcons() {
		DestinationScenes[0].SetActive(true);
		time_Action = 2;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		iTween.MoveTo(Icons[0], IconPositions[0].position, time_Action);
		// Waiting the full tween time before the next step makes the icons appear one after
		// another; with three 2-second steps the guide scene shows about 6 seconds after ShowIcons
		// starts.
		yield return new WaitForSeconds(time_Action);
		DestinationScenes[1].SetActive(true);
		time_Action = 2;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		iTween.MoveTo(Icons[1], IconPositions[1].position, time_Action);
		yield return new WaitForSeconds(time_Action);
		DestinationScenes[2].SetActive(true);
		time_Action = 2;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		iTween.MoveTo(Icons[2], IconPositions[2].position, time_Action);
		yield return new WaitForSeconds(time_Action);
		GuideScene.SetActive(true);
	}
	
	public IEnumerator ExitIcons() {
		// All three icons converge on the same exit point, IconPositions[3], over one second,
		// matching the one-second wait before the end scene appears.
		iTween.MoveTo(Icons[0], IconPositions[3].position, 1);
		iTween.MoveTo(Icons[1], IconPositions[3].position, 1);
		iTween.MoveTo(Icons[2], IconPositions[3].position, 1);
		yield return new WaitForSeconds(1);
		EndScene.SetActive(true);
	}
	
	public void ResetScalseIcons(){
		// Brings all three icons back to the 2.5 resting scale in 0.25 s, undoing the 2.75 and 2
		// sizes left by a selection coroutine.
		SetScaleVector(2.5f);
		time_Action = 0.25f;
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
	}
	
	public IEnumerator SelectIcon_Chapter01() {
		time_Action = 0.25f;
		// The chosen icon grows to 2.75 while the other two shrink to 2; it then goes 2.5, 2.75,
		// 2.5, so the whole highlight lasts four 0.25 s steps, 1 second.
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		// SetScaleVector overwrites the shared field, so the chosen icon's ScaleTo has to be
		// issued before this call; Vector3 is a struct, so each call receives the value it had at
		// that moment.
		SetScaleVector(2);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
	}
	
	/// <summary>
	/// Same 1-second pulse as SelectIcon_Chapter01, with icon 1 highlighted and icons 0 and 2
	/// reduced to 2.
	/// </summary>
	public IEnumerator SelectIcon_Chapter02() {
		time_Action = 0.25f;
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		SetScaleVector(2);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
	}
	
	/// <summary>
	/// Same pulse again, highlighting icon 2 and reducing icons 0 and 1.
	/// </summary>
	public IEnumerator SelectIcon_Chapter03() {
		time_Action = 0.25f;
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		SetScaleVector(2);
		iTween.ScaleTo(Icons[0], scaleVector , time_Action);
		iTween.ScaleTo(Icons[1], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.75f);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
		time_Action = 0.25f;
		SetScaleVector(2.5f);
		iTween.ScaleTo(Icons[2], scaleVector , time_Action);
		yield return new WaitForSeconds(time_Action);
	}
	
	/// <summary>
	/// Writes one value to all three axes of the single shared vector, giving uniform scaling such
	/// as 2.5 becoming (2.5, 2.5, 2.5).
	/// </summary>
	public void SetScaleVector(float scalevalue){
		scaleVector.x = scalevalue;
		scaleVector.y = scalevalue;
		scaleVector.z = scalevalue;
	}
}
