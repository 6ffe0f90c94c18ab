using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float speed_rotation = 1f;

	private Transform myTransform;

	// Use this for initialization
	public void Start () {
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	public void Update () {
		Vector3 angles = myTransform.rotation.eulerAngles;
		angles.y += Time.deltaTime * speed_rotation;
		myTransform.rotation = Quaternion.Euler( angles );
	}
}
