/*
 * Applies value_Alpha as the alpha of the target's material colour, either at once through
 * ActionPlay or after delayTime seconds through ActionStart.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlphaManager : MonoBehaviour
{
	public GameObject obj_Target;
	public float value_Alpha = 1;
	public float delayTime = 0;
	
	public virtual new IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	
	public virtual new void ActionPlay()
	{
		var alpha = value_Alpha;
		// Color is a struct, so the edited copy must be assigned back for the material to change.
		var color = obj_Target.renderer.material.color;
		color.a = alpha;
		obj_Target.renderer.material.color = color;
	}
	
	public virtual new void Main()
	{
	}
}
