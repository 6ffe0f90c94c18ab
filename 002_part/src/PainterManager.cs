/*
 * After ActionStart, TimeCheck waits delayTime and copies value_Colors into the painter's
 * drawColors. If refreshDelayTime is positive, it then waits that long and clears the painter's
 * texture. After that the coroutine idles every frame until ActionStart sets bActionStart again.
 * Restarting it cancels any pending run.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PainterManager : MonoBehaviour
{
	// check component
	public Ep105C3_Painter obj_Painter;
	public Color[] value_Colors;
	public float delayTime;
	public float refreshDelayTime;
	
	private bool bActionStart;
	
	public PainterManager ()
	{
		bActionStart = true;
	}
	
	public virtual void ActionStart ()
	{
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual IEnumerator TimeCheck ()
	{
		while(true)
		{
			if(bActionStart == true)
			{
				if(value_Colors.Length > 0)
				{
					yield return new WaitForSeconds(delayTime);
					// Action
					ActionPlay ();
				}
				
				if(refreshDelayTime > 0)
				{
					yield return new WaitForSeconds(refreshDelayTime);
					// Action
					Refresh ();					
				}
				
				bActionStart = false;
			}
			yield return null;
		}
	}

	public virtual void ActionPlay ()
	{
		// Copies by index, so drawColors needs at least as many entries as value_Colors.
		for(int i=0; i < value_Colors.Length; i++)
			obj_Painter.drawColors[i] = value_Colors[i];
	}
	
	public virtual void Refresh ()
	{
		obj_Painter.SetClearTexture();
	}
}
