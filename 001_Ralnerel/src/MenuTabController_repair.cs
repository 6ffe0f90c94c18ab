/*
 * Three click handlers, each of which shows one of tab0, tab1 and tab2 and hides the other two.
 * Exactly one tab is left active after any click, whatever the previous state was.
 */
using UnityEngine;

public class MenuTabController_repair : MonoBehaviour {
	
	public GameObject tab0;
	public GameObject tab1;
	public GameObject tab2;
	
	public void OnClickHighlightSelectButton0() {		
		tab0.SetActive( true );
		tab1.SetActive( false );
		tab2.SetActive( false );
	}
	
	public void OnClickHighlightSelectButton1() {		
		tab0.SetActive( false );
		tab1.SetActive( true );
		tab2.SetActive( false );
	}
	
	public void OnClickHighlightSelectButton2() {		
		tab0.SetActive( false );
		tab1.SetActive( false );
		tab2.SetActive( true );
	}
}
