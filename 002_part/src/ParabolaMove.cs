/*
 * Lobs its object to targetPosition: ActionStart flies it there in lobTime seconds along an arc
 * that rises lobHeight above the straight path at the middle. A new ActionStart starts a new lob
 * from wherever the object is.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParabolaMove : MonoBehaviour
{
	public Vector3 targetPosition;
	public float lobHeight = 1;
	public float lobTime = 1.5f;

	public virtual void ActionStart()
	{
		StopCoroutine("Lob");
		StartCoroutine("Lob");
	}

	IEnumerator Lob()
	{
		Vector3 startPosition = transform.position;
		Vector3 endPosition = targetPosition;
		float time = 0;

		while(time < lobTime)
		{
			time += Time.deltaTime;
			float t = Mathf.Clamp01(time / lobTime);
			Vector3 pos = Vector3.Lerp(startPosition, endPosition, t);
			pos.y += lobHeight * 4 * t * (1 - t);
			transform.position = pos;
			yield return null;
		}

		transform.position = endPosition;
	}
}
