/*
 * Gives feedback for a dragged item through methods called by message name. Press enlarges the
 * item, turns its collider off and records its position and scale. SetFail restores the scale,
 * tweens the item back and turns the collider on when the tween completes. SetSuccess places a
 * copy at the attach point chosen by SetIndex and hides the original, so SetIndex must come first.
 */
using UnityEngine;

public class E301C6_DragItem : MonoBehaviour
{
  public int index;
  public Transform[] attachTransform;
  public Transform[] parentTransform;
  public GameObject successEffect;

  public AudioSource pressSound;
  public AudioSource successSound;
  public AudioSource failSound;

  private Vector3 originPos;
  private Vector3 originLocalScale;
  private int attachIndex;

  void Press()
  {
    // The collider stays off until MoveComplete after a fail, and it is never turned back on for
    // this object after a success.
    gameObject.collider.enabled = false;
    originLocalScale = transform.localScale;
    // The scale is stored before doubling so that both fail and success can restore it.
    transform.localScale = originLocalScale * 2;
    originPos = gameObject.transform.position;
    pressSound.Play();
  }

  void SetFail()
  {
    transform.localScale = originLocalScale;
    failSound.Play();
    iTween.MoveTo(gameObject, iTween.Hash("position", originPos, "oncomplete", "MoveComplete", "oncompletetarget", gameObject));
  }

  void MoveComplete()
  {
    gameObject.collider.enabled = true;
  }

  void SetSuccess()
  {
    transform.localScale = originLocalScale;
    successEffect.SetActive(true);
    successSound.Play();

    GameObject cloneObj = Instantiate(gameObject, attachTransform[attachIndex].position,
                                      transform.rotation) as GameObject;
    // The copy is put on the Default layer and gets the attach point's parent and scale.
    cloneObj.layer = 0;
    cloneObj.transform.parent = parentTransform[attachIndex];
    cloneObj.transform.localScale = attachTransform[attachIndex].localScale;

    gameObject.SetActive(false);
  }

  void SetIndex(int id)
  {
    attachIndex = id;
  }
}
