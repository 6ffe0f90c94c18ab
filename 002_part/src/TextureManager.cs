/*
 * Each time it is enabled, sets obj_Texture as the main texture on every target's material.
 */
using UnityEngine;

[System.Serializable]
public class TextureManager : MonoBehaviour
{
	public Texture obj_Texture;
	public GameObject[] obj_Target;
	
	public virtual void OnEnable ()
	{
		for(int i=0; i < obj_Target.Length; i++)
		{
			obj_Target[i].renderer.material.mainTexture = obj_Texture;
		}		
	}
}
