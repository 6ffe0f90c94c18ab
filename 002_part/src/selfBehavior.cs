/*
 * Animates one object aimed at a gift sack. playJump lobs it onto the sack, and on arrival
 * JumpSuccess adds to the game manager's success count, plays the effect, swells the sack and
 * hides the object. pang shakes it in place as a miss before hiding it. UpDownMove bobs the core
 * twice and then sets the flag that Update clears at random.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class selfBehavior : MonoBehaviour {
 public GameObject core;
 private float lobHeight = 2.5f;
 private float lobTime = 1.5f;
 private Vector3 targetPosition;
 public GameObject endEffect;
 public GameObject gameManager;
 public GameObject giftSack;

 public AudioClip O_feedBack;
 public AudioClip X_feedBack;
 private bool isUpDown;


 public void Start() {
  targetPosition = giftSack.gameObject.transform.position;
  // The target is 0.2 above the sack, and it is read only once, at start.
  targetPosition.y += 0.2f;
  isUpDown = false;
 }

 public void Update() {
  if(isUpDown) {
    // Integer Random.Range excludes 100, so each frame has a 1-in-100 chance of clearing the flag.
    if( Random.Range(0, 100) == 0) isUpDown = false;
  }
 }

 public IEnumerator UpDownMove() {
  Vector3 pos = core.gameObject.transform.position;
  pos.y += 0.13f;
  core.gameObject.transform.position = pos;
  yield return new WaitForSeconds (0.3f);
  pos = core.gameObject.transform.position;
  pos.y = 0;
  core.gameObject.transform.position = pos;
  yield return new WaitForSeconds(0.3f);
  pos = core.gameObject.transform.position;
  pos.y += 0.13f;
  core.gameObject.transform.position = pos;
  yield return new WaitForSeconds (0.3f);
  pos = core.gameObject.transform.position;
  pos.y = 0;
  core.gameObject.transform.position = pos;

  EnableUpDown();
 }

 public void EnableUpDown() {
  isUpDown = true;
 }

 public void playJump() {
  isUpDown = false;

  audio.PlayOneShot(O_feedBack);

  // The core rises 2.5 over 0.75 s and falls 2.5 over the next 0.75 s, so it is back at its
  // starting height when the 1.5 s linear move ends.
  iTween.MoveBy(core, iTween.Hash("y", lobHeight, "time", lobTime/2, "easeType", iTween.EaseType.easeOutQuad));
  iTween.MoveBy(core, iTween.Hash("y", -lobHeight, "time", lobTime/2, "delay", lobTime/2, "easeType", iTween.EaseType.easeInCubic));
  iTween.MoveTo(gameObject, iTween.Hash("position", targetPosition, "time", lobTime, "easeType", iTween.EaseType.linear,"oncomplete", "JumpSuccess", "oncompletetarget", gameObject));
 }

 public IEnumerator JumpSuccess() {
  gameManager.gameObject.GetComponent<s201C1GameManager>().AddSuccessGiftCounter();

  // 이펙트 플레이
  endEffect.SetActive(true);

  // 상자 부풀어 오르는 효과
  Vector3 scale = giftSack.gameObject.transform.localScale;
  // The sack grows 10% at once; 0.3 s later it is set to a fixed scale of 2, whatever its earlier
  // size.
  scale.x = scale.x * 1.1f;
  scale.y = scale.y * 1.1f;
  scale.z = scale.z * 1.1f;
  giftSack.gameObject.transform.localScale = scale;

  yield return new WaitForSeconds (0.3f);
  scale = giftSack.gameObject.transform.localScale;
  scale.x = 2;
  scale.y = 2;
  scale.z = 2;
  giftSack.gameObject.transform.localScale = scale;



  yield return new WaitForSeconds (0.5f);
  gameObject.SetActive(false);
 }

 public IEnumerator pang() {
  isUpDown = false;

  audio.PlayOneShot(X_feedBack);
  // The shake offsets +0.05, −0.1, +0.1 and −0.05 sum to zero over 0.6 s; the core is hidden at
  // 0.5 s, while the last step is still running.
  iTween.MoveBy(gameObject, iTween.Hash("x", 0.05f, "time", 0.1f, "easeType", iTween.EaseType.linear));
  iTween.MoveBy(gameObject, iTween.Hash("x", -0.1f, "time", 0.2f, "delay", 0.1f, "easeType", iTween.EaseType.linear));
  iTween.MoveBy(gameObject, iTween.Hash("x", 0.1f, "time", 0.2f, "delay", 0.3f, "easeType", iTween.EaseType.linear));
  iTween.MoveBy(gameObject, iTween.Hash("x", -0.05f, "time", 0.1f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
  yield return new WaitForSeconds (0.5f);
  core.gameObject.SetActive(false);
  endEffect.SetActive(true);

  yield return new WaitForSeconds (0.5f);
  gameObject.SetActive(false);
 }
}
