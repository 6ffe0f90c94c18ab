/*
 * Each time the object is enabled, fills the attached UIInput placeholder or UILabel with the
 * localized text for stringId. The text can optionally be wrapped in underline or strikethrough
 * markup.
 */
using UnityEngine;

public class LocalizeIdToText : MonoBehaviour
{
	public string stringId;
	public bool typeUnderline = false;
	public bool typeMidLine = false;
	public bool inputUIInput = false;

	void Start () 
	{
	}
	
	public void OnEnable()
	{
		// Lowercased to match LocalizeManager's keys, which are stored lowercase.
		stringId = stringId.ToLower ();
		if(PritevioPlatform.GetLocalizeManager() != null)
		{
			string result = PritevioPlatform.GetLocalizeManager().ReturnId(stringId);
			if(inputUIInput)
			{
				UIInput inputLabel = GetComponent<UIInput>();
				if(inputLabel != null)
				{
					inputLabel.defaultText = result;
				}

				// Input mode stops here, so the label and markup steps below are skipped.
				return;
			}

			UILabel label = GetComponent<UILabel>();

			//프린트나 레이블에 텍스트를 뿌려준다.
			if(label != null)
			{
				label.text = result;
			}
			
			//밑줄(강조)연산 적용 필요시
			if(typeUnderline)
			{
				// Underline takes priority over strikethrough: with both flags set only [u] is
				// applied, e.g. "Buy" becomes "[u]Buy[/u]".
				result = PritevioPlatform.GetLocalizeManager().ReturnId(stringId);
				int strLen = result.Length;
				string underlinedText = result.Insert(strLen, "[/u]");//강조 문자열
				underlinedText = underlinedText.Insert (0, "[u]");//강조 문자열
				
				label = GetComponent<UILabel>();
				
				//프린트나 레이블에 텍스트를 뿌려준다.
				if(label != null)
				{
					label.text = underlinedText;
				}
			}
			//중선(강조)연산 적용 필요시
			else if(typeMidLine)
			{
				result = PritevioPlatform.GetLocalizeManager().ReturnId(stringId);
				int strLen = result.Length;
				string midLineText = result.Insert(strLen, "[/s]");//강조 문자열
				midLineText = midLineText.Insert (0, "[s]");//강조 문자열
				
				label = GetComponent<UILabel>();
				
				//프린트나 레이블에 텍스트를 뿌려준다.
				if(label != null)
				{
					label.text = midLineText;
				}
			}
			// Runs after the final text is set, so the width limiter works from that text.
			if(label != null && label.GetComponent<LimitLabelTextWidth>() != null)
			{
				label.GetComponent<LimitLabelTextWidth>().ResetLabelText();
			}
		}
		else
		{
			PDebug.Log("PlatformLocalize Null!!");
		}
	}
}
