/*
 * Once enabled, swaps two signal objects every half second, showing one and hiding the other.
 */
using UnityEngine;

public class Mic_WithData : MonoBehaviour {
	
	public GameObject[] signal;
	private int iter;
	
	// Use this for initialization
	void Start () {
		iter = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//当激活时动态产生循环行为
	void OnEnable()
	{
		if (!IsInvoking("AnimationSignal"))
		InvokeRepeating("AnimationSignal",0f,0.5f);
	}
	
	void AnimationSignal()
	{
		if(++iter >= 2){
			iter = 0;
		}
		// signal needs at least two entries; iter stays 0 or 1, so 1-iter always picks the other
		// object.
		signal[iter].SetActive(true);
		signal[1-iter].SetActive(false);
	}
}
