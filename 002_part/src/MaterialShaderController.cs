/*
 * After delayTime seconds, ActionStart replaces the shader on the target's material with the one
 * that Shader.Find returns for shaderName.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MaterialShaderController : MonoBehaviour
{
	public float delayTime = 0;
	public GameObject target;
	public string shaderName = "Transparent/Diffuse";
	
	public virtual new IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	
	public virtual new void ActionPlay()
	{
		target.renderer.material.shader = Shader.Find( shaderName);
	}
	
	public virtual new void Main()
	{
	}
}
