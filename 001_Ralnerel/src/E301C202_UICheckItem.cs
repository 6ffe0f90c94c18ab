using UnityEngine;

public class E301C202_UICheckItem : MonoBehaviour {

	public bool bCorrect;
    public Transform leftTransform;
    public Transform rightTransform;
    public Transform correctTransform;
    public GameObject successEffect;
    public Material changeMaterial;

    private bool bSuccess;

    /// <summary>
    /// 오른쪽에 위치할 때 바로 원위치로 가는 오류 방지를 위한 임시 위치 초기화
    /// </summary>
    private void SetInitialize()
    {
        this.gameObject.transform.position = correctTransform.position;
        this.gameObject.transform.localScale = correctTransform.localScale;
    }

    /// <summary>
    /// 왼쪽에 위치할 곳으로 이동
    /// </summary>
    private void MoveLeft()
    {
        SetInitialize();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", leftTransform.position, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", leftTransform.localScale, "easetype", iTween.EaseType.easeOutCubic));
    }

    /// <summary>
    /// 오른쪽에 위치할 곳으로 이동
    /// </summary>
    private void MoveRight()
    {
        SetInitialize();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", rightTransform.position, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", rightTransform.localScale, "easetype", iTween.EaseType.easeOutCubic));
    }

    /// <summary>
    /// 시작 위치 정답 정의
    /// </summary>
    private void MoveOriginPos()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", correctTransform.position, 
            "oncomplete", "SetDeactive", "oncompletetarget", this.gameObject));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", correctTransform.localScale));
    }

    /// <summary>
    /// 비활성화 처리, oncomplete에서 실행
    /// </summary>
    private void SetDeactive()
    {
        if (bSuccess) return;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 정답 이벤트 및 텍스처 변화
    /// </summary>
    private void SetSuccess()
    {
        bSuccess = true;
        MoveOriginPos();
        if (bCorrect && changeMaterial != null)
            this.gameObject.renderer.material = changeMaterial;
    }

    /// <summary>
    /// 연출 효과
    /// </summary>
    private void SetEffect()
    {
        successEffect.SetActive(true);
    }
}
