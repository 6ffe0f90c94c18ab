using UnityEngine;

public class E301C2_TextField : MonoBehaviour {
    public E301C2_RandomItemIndex randomMag;
	public GameObject root;
	public UILabel textfield;
	public Transform moveUpTransform;
	public Transform moveDownTransform;

    /// <summary>
    /// themeName index를 기준으로 text 표시
    /// </summary>
	private void SetTextField(int index)
	{
        textfield.text = randomMag.GetThemeNameIndexOf(index);
	}

    /// <summary>
    /// 화면 하단부로 이동
    /// </summary>
	private void MoveDown()
	{
        iTween.MoveTo(root, iTween.Hash("position", moveDownTransform.position));
	}

    /// <summary>
    /// 화면 상단부로 이동
    /// </summary>
	private void MoveUp()
	{
        iTween.MoveTo(root, iTween.Hash("position", moveUpTransform.position));
	}
}
