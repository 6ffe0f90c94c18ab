/*
 * Counts the gifts that reach the sack: each gift's JumpSuccess calls AddSuccessGiftCounter.
 * When successGiftCount reaches goalGiftCount, endActionItem gets ActionStart.
 */
using UnityEngine;

[System.Serializable]
public class s201C1GameManager : MonoBehaviour {
 public int goalGiftCount;
 public int successGiftCount;
 public GameObject endActionItem;

 public void AddSuccessGiftCounter() {
  successGiftCount++;

  if(successGiftCount == goalGiftCount && endActionItem != null)
   endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
 }
}
