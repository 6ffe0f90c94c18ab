/*
 * Holds label references for one owned-ticket row; this class writes no values itself.
 */
using UnityEngine;
using Ralnerel.Billing;

public class ShopMyTicket : MonoBehaviour {
	
	public UILabel labelItemName;
	public UILabel labelUseTime;
	public UILabel labelCountIcon;
	public UILabel labelDueDateText;
	public UILabel labelDueDate;
	
	// Use this for initialization
	void Start () {
		
	}
}
