using UnityEngine;

/// <summary>
/// 해당 라벨의 텍스트에 줄바꿈 처리가 필요할때사용
/// maxWidth 최대사이즈
/// isLimitWidth 줄바꿈 true
/// </summary>
public class LimitLabelTextWidth : MonoBehaviour 
{
	public bool isLimitWidth = false; 	    // true : Label width 러미팅에 걸릴 수 있으면 자동 줄바꿈 적용
	public int mMaxWidth = 0; 				// maxWidtgh보다 크면 Limiting 시킴
    public int mMaxHeightRate = 2;

    UILabel label = null;

	void Start ()
	{
    }

    public void ResetLabelText()
    {
        if (gameObject.GetComponent<UILabel>() == null) return;

        if (isLimitWidth == false) return;

        if (label == null)
            label = gameObject.GetComponent<UILabel>();

        if (mMaxWidth > 0 && label.width > mMaxWidth)     // 가로는 가로로 글줄을 바꾼다.
        {
            label.overflowMethod = UILabel.Overflow.ShrinkContent;
            label.width = mMaxWidth;
            label.height = label.height * mMaxHeightRate;
        }
    }
}
