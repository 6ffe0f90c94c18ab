/*
 * Login landing page with a paged scroll view and indicator dots. On every show it rebuilds the
 * page and indicator lists from the grid children sorted by name, then hides and drops the first
 * entry of each list. It also binds the centering callback, so the dot at the same index as the
 * centered page lights up. The two buttons open the join or login modal pages.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupLoginMain : PageModalComponent {

    public UIScrollView uiSV;
    public UICenterOnChild uiCOC;
    public UIGrid gridIndicator;
    public UIGrid gridCenter;
    public List<GameObject> listIndicator = new List<GameObject>();
    public List<GameObject> listCenterObj = new List<GameObject>();
    public UILabel labelEventDate;

	public override void ShowPopup() {
        base.ShowPopup();

        // Assigning rather than adding replaces any earlier callback, so repeated shows do not
        // stack handlers.
        uiCOC.onCenter = ChangeIndicator;
        listIndicator.Clear();
        listCenterObj.Clear();
        for (int i = 0; i < gridIndicator.transform.childCount; i++) {
            listIndicator.Add(gridIndicator.transform.GetChild(i).gameObject);
        }
        listIndicator.Sort(compare);

        // Collected in reverse, but the name sort below reorders the list, so the final order is
        // name order either way.
        for (int i = gridCenter.transform.childCount - 1; i >= 0; i--) {
            listCenterObj.Add(gridCenter.transform.GetChild(i).gameObject);
        }
        listCenterObj.Sort(compare);

        // After sorting, index 0 holds the lowest name; it is hidden and removed from both lists.
        // Each grid needs at least two children, and ChangeIndicator needs listIndicator to be at
        // least as long as listCenterObj because it uses the page index on the dots.
        listIndicator[0].SetActive(false);
        listIndicator.RemoveAt(0);
        listCenterObj[0].SetActive(false);
        listCenterObj.RemoveAt(0);

        uiSV.ResetPosition();
        gridIndicator.Reposition();
        gridCenter.Reposition();

        ChangeIndicator(listCenterObj[0]);
    }

    /// <summary>
    /// Culture-sensitive comparison of names, so "10" sorts before "2".
    /// </summary>
    public int compare(GameObject x, GameObject y) {
        return x.name.CompareTo(y.name);
    }

    public override void HidePopup() {
    }

    public override void ClosePopup() {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    public void SelectMemberJoin() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		PageModalController.Show("Popup0_Login_MemberJoin", PageModalController.PageFlag.SingleTop);
    }

    public void SelectMemberLogin() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		PageModalController.Show("Popup0_Login_MemberLogin", PageModalController.PageFlag.SingleTop);
    }

    /// <summary>
    /// Turns on child 0 of the dot whose index matches the centered page and turns off the rest. An
    /// object that is not in the list turns every dot off.
    /// </summary>
    public void ChangeIndicator(GameObject obj) {
        for (int i = 0; i < listCenterObj.Count; i++) {
            if (obj.Equals(listCenterObj[i])) {
                listIndicator[i].transform.GetChild(0).gameObject.SetActive(true);
            } else {
                listIndicator[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    private void Start() {
    }
}
