/*
 * Waits delayTime seconds in the ActionStart coroutine, then sets the material alpha of target to
 * alphaValue, or of every entry in targets when bMultiObject is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShaderAlphaChangeManager : MonoBehaviour{
	public  GameObject	target;
	public  GameObject[]	targets;
	public 	string	shaderName				= string.Empty;
	public 	float	alphaValue				= 1;
	public	float	delayTime;
	public	bool	bMultiObject;
	
	public IEnumerator ActionStart(){
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	public void ActionPlay(){
		if(bMultiObject){
			for(int i = 0 ; i < targets.Length ; ++i ){	
				// An empty shaderName keeps the current shader; otherwise the shader is swapped
				// before the colour changes.
				if(shaderName != string.Empty)
		        	targets[i].renderer.material.shader 		= Shader.Find(shaderName);
		        Color targetColor	= targets[i].renderer.material.color;
		        targetColor.a	= alphaValue;
		        targets[i].renderer.material.color 	= targetColor; 
		    }
	    }
	    else{
	    	if(shaderName != string.Empty)
		        target.renderer.material.shader 		= Shader.Find(shaderName);
		    Color color	= target.renderer.material.color;
		    color.a	= alphaValue;
		    target.renderer.material.color 	= color;
	    }
	}
}
