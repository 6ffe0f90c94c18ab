/*
 * One sunlight of the tree-growing game. Create (sent by s203C3_controller_grow_tree) shows the
 * light and starts it shining; while it shines, bAnimationStart is true and the controller picks
 * another light. Tapping the shining light (OnMouseDown) tells the controller SetSuccess(true);
 * a light left alone for lightTime seconds fades and tells SetSuccess(false), except a guide
 * light (controller still in bGuide), which shines until tapped. Either way it hides again, as
 * does GameEnd.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s203C3_creator_sunlight : MonoBehaviour {

	public s203C3_controller_grow_tree controller;
	public GameObject obj_Light;
	public float lightTime = 3.0f;
	public GameObject eff_success;

	public bool bAnimationStart;

	bool bGameEnd;

	public virtual void Start ()
	{
		if( !bAnimationStart && obj_Light != null )
			obj_Light.SetActive(false);
	}

	public virtual void Create()
	{
		if( bGameEnd || bAnimationStart )
			return;

		bAnimationStart = true;
		if( obj_Light != null )
			obj_Light.SetActive(true);
		StartCoroutine("LightTimeCheck");
	}

	public IEnumerator LightTimeCheck()
	{
		if( controller.bGuide )
			yield break;

		yield return new WaitForSeconds(lightTime);

		EndLight();
		controller.SetSuccess(false);
	}

	public virtual void OnMouseDown()
	{
		if( !bAnimationStart || Time.timeScale == 0 )
			return;

		EndLight();
		if( eff_success != null )
		{
			GameObject effClone = (GameObject)Instantiate( eff_success, eff_success.transform.position, eff_success.transform.rotation );
			effClone.SetActive(true);
		}
		controller.SetSuccess(true);
	}

	public virtual void GameEnd()
	{
		bGameEnd = true;
		EndLight();
	}

	void EndLight()
	{
		StopCoroutine("LightTimeCheck");
		bAnimationStart = false;
		if( obj_Light != null )
			obj_Light.SetActive(false);
	}
}
