using UnityEngine;
/// <summary>
/// 뷰가이드 음성 클리어후, 별이 올라갈때 별의 축을 고정을 시키는 스크립터.
/// </summary>
public class HoldAxis : MonoBehaviour
{
    private Quaternion OriginAxis;
	// Use this for initialization
	void Start () 
    {
        OriginAxis = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.rotation = OriginAxis;
	}
}
