/*
 * Each time the object is enabled, sets a sibling UIInput's placeholder text or UILabel's text
 * from the coupon string table, keyed by stringId.
 */
using UnityEngine;

public class CouponTableIdToText : MonoBehaviour {
	public string stringId ;
	public bool typeUnderline = false ;
	public bool typeMidLine = false ;
	public bool inputUIInput = false ;
	
	public void OnEnable() {
		// The table lowers ids on lookup as well, so lowering stringId here only changes the
		// stored field.
		stringId = stringId.ToLower() ;
		if(PritevioPlatform.GetLocalizeManager() != null) {
			string str = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId(stringId) ;
			if(inputUIInput) {
				UIInput input = GetComponent<UIInput>() ;
				if(input != null) {
					input.defaultText = str ;
				}
			} else {
				UILabel label = GetComponent<UILabel>() ;
				if(label != null) {
					label.text = str ;
				}
		
				// Wraps the text in NGUI underline [u]...[/u] or strikethrough [s]...[/s] markup
				// and replaces the plain text set just above. Underline wins when both flags are
				// set.
				if(typeUnderline) {
					string content = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId(stringId) ;
					int pos = content.Length ;
					string fin = content.Insert(pos, "[/u]") ;
					fin = fin.Insert(0, "[u]") ;
				
					label = GetComponent<UILabel>() ;
					if(label != null)
						label.text = fin ;
				} else if(typeMidLine) {
					string content = PritevioPlatform.GetTableData().GetCouponStringTableController().ReturnId(stringId) ;
					int pos = content.Length ;
					string fin = content.Insert(pos, "[/s]") ;
					fin = fin.Insert(0, "[s]") ;
				
					label = GetComponent<UILabel>() ;
					if(label != null)
						label.text = fin ;
				}
			}
		} else {
			PDebug.Log("PlatformLocalize Null!!") ;
		}
	}
}
