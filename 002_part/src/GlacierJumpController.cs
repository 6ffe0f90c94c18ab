/*
 * Runs a tap-to-jump puzzle in which the character hops between ice pieces. On a mouse-down frame
 * it raycasts from the camera and branches on the name of the piece it hit. A jump is accepted
 * only if the clicked piece's PossibleGlacierJump list contains a piece named like the current
 * one; accepted jumps go through the jump component on OuterDiego. Some pieces turn a jump into a
 * fall based on SuccessfulJump, some animate a key into a slot with iTween, and breakable pieces
 * start a 4-second timer that sinks the character if it runs out. A 10-second idle timer shows
 * random wait talk, and collecting three keys starts the Ending coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GlacierJumpController : MonoBehaviour {
	public Camera targetCamera;
	/// <summary>
	/// Piece the character logically stands on; it stays null until the first jump, and while it is
	/// null only piece00 can be jumped to.
	/// </summary>
	public GameObject nowGlacier;
	/// <summary>
	/// Piece that was left when jumping onto a breakable piece; the drop timeout restores
	/// nowGlacier to it.
	/// </summary>
	public GameObject breakAfterGlacier;
	/// <summary>
	/// Holds the clicked piece's PossibleGlacierJump list while a click is handled.
	/// </summary>
	public GameObject[] tmpPieceArray;
	public GameObject OuterDiego;
	public GameObject InnerDiego;
	/// <summary>
	/// Gates click handling in Update; each accepted jump clears it, and within this class only
	/// Start sets it again.
	/// </summary>
	private bool isTouchBoolean;
	/// <summary>
	/// Time.time of the last click that hit a collider; -1 keeps the idle check off until the first
	/// such click.
	/// </summary>
	private float waitCheckTimer;
	/// <summary>
	/// Time.time at which a breakable piece was jumped onto; -1 means the drop countdown is not
	/// running.
	/// </summary>
	private float waitCheckDropTimer;
	/// <summary>
	/// Seconds without a collider hit before a random wait talk is shown.
	/// </summary>
	private float _WAITTIME = 10.0f;
	/// <summary>
	/// Seconds the character may stay on a breakable piece before falling.
	/// </summary>
	private float _WAITDROPTIME = 4.0f;
	
	public GameObject[] waitTalk;
	public GameObject[] findKeyTalk;
	/// <summary>
	/// Set true when a jump is aimed short or the drop timeout fires, and false on a normal
	/// landing.
	/// </summary>
	public bool isDrop;
	/// <summary>
	/// Index 0 is used for keys found on the plain pieces, 1 for piece08 and 2 for piece11; the
	/// same indexes pick findKeyTalk and swapkeyPosition entries.
	/// </summary>
	public GameObject[] keyArray;
	public UnityEngine.Vector3 centerKeyPosition;
	/// <summary>
	/// Final key slots, indexed by getKeyCounter before it is incremented, so keys fill the slots
	/// in the order they are collected.
	/// </summary>
	public Array getKeyPosition = new Array();
	public Array swapkeyPosition = new Array();
	/// <summary>
	/// Camera positions; piece03 moves the camera to index 1, piece11 to index 2 and piece08 to
	/// index 3.
	/// </summary>
	public Array targetCameraPosition = new Array();
	/// <summary>
	/// Guide hands are shown once, on the first jump to piece00, after which this turns false.
	/// </summary>
	public bool isTutorial = true;
	public GameObject[] touchGuideHand;
	public GameObject soundFail;
	/// <summary>
	/// Keys collected so far; reaching _TOTALKEY starts the ending.
	/// </summary>
	private uint getKeyCounter;
	private uint _TOTALKEY = 3;
	public GameObject endingScene;
	
	public virtual void  Start (){
		nowGlacier = null;
		EnableTouch();
		// Both timer checks need a start value above zero, so -1 keeps them false.
		waitCheckTimer = -1;
		waitCheckDropTimer = -1;
		isDrop = false;
		getKeyCounter = 0;
		centerKeyPosition = new UnityEngine.Vector3(2.5f, -2.2f, 3);
		// Push appends, so the push order sets the index each slot, swap point and camera position
		// gets.
		getKeyPosition.Push(new UnityEngine.Vector3(4.65f, -3.95f, 10.5f));
		getKeyPosition.Push(new UnityEngine.Vector3(5.6f, -3.95f, 10));
		getKeyPosition.Push(new UnityEngine.Vector3(6.55f, -3.95f, 9.5f));
		swapkeyPosition.Push(new UnityEngine.Vector3(9.633f, -10.54189f, 16.8206f));
		swapkeyPosition.Push(new UnityEngine.Vector3(19.15f, -10.42f, 18.2f));
		swapkeyPosition.Push(new UnityEngine.Vector3(13, -9.045f, 8.1f));
		targetCameraPosition.Push(new UnityEngine.Vector3(-182.1737f, 10.79986f, -44.01992f));
		targetCameraPosition.Push(new UnityEngine.Vector3(-181.15f, 10.8f, -41));
		targetCameraPosition.Push(new UnityEngine.Vector3(-177.85f, 10.8f, -41));
		targetCameraPosition.Push(new UnityEngine.Vector3(-175.5f, 9.4f, -39.15f));
	}
	
	public virtual void  Update (){
		var _hit = new RaycastHit();
		GameObject _selectedObject = null;
		// The ray is computed every frame but used only on a click frame.
		var ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		var _gotoLocation = new UnityEngine.Vector3 ();
		bool _possibleGlacierIsFind = false;
		// Clicks are ignored while touch is disabled, i.e. from the start of a jump until
		// EnableTouch is called again.
		if(Input.GetMouseButtonDown(0) && isTouch() == true) {
			// Only colliders within 100 units of the camera count.
			if(Physics.Raycast(ray,out _hit, 100)) {
				// While the game is paused, clicks that hit a collider return before the idle
				// timer is reset.
				if(Time.timeScale == 0) {
					return;
				}
				_selectedObject = _hit.transform.gameObject;
				// Any hit resets the idle timer, even one on an object that matches no case below.
				setChkTimer();
				// Behaviour is chosen purely by the hit object's name, so a renamed piece falls
				// into default and does nothing.
				switch (_selectedObject.name) {
					// piece00 is the start piece: from nothing it always accepts the jump; once a
					// piece is current it is checked for adjacency like the others.
					case "piece00" :
					if (nowGlacier == null)
					{
						DisableTouch();
						_gotoLocation = _selectedObject.transform.position;
						// Every landing point uses a fixed height of 0.3 in place of the piece's
						// own y.
						_gotoLocation.y = 0.3f;
						((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_hit.transform, _gotoLocation, true);
						nowGlacier = _selectedObject;
						((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
						EndChkDropTimer();
						if(isTutorial) {
							foreach(GameObject g in touchGuideHand) {
								g.SetActive(true);
							}
							isTutorial = false;
						}
					}
					else
					{
						_possibleGlacierIsFind = false;
						// Adjacency is decided by name, not by reference: the current piece must
						// appear by name in the clicked piece's list.
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								_gotoLocation.y = 0.3f;
								((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_hit.transform, _gotoLocation, true);
								nowGlacier = _selectedObject;
								((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
								EndChkDropTimer();
								_possibleGlacierIsFind = true;
							}
						}
						// No listed neighbour matched, so the fail sound object is activated and
						// touch stays enabled.
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					// For these pieces the outcome depends on the target's own SuccessfulJump
					// flag.
					case "piece04" :
					case "piece10" :
					if(nowGlacier != null)
					{
						_possibleGlacierIsFind = false;
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								EndChkDropTimer();
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								// A target whose SuccessfulJump is false makes the character jump
								// only halfway and fall.
								if(((piece)_selectedObject.GetComponent(typeof(piece))).SuccessfulJump==false) {
									isDrop = true;
									// Halfway point between target and character, e.g. target x 10
									// and character x 4 give 10 - 6 * 0.5 = 7; z is treated the
									// same way.
									_gotoLocation.x = _gotoLocation.x - (_gotoLocation.x - OuterDiego.gameObject.transform.position.x) * 0.5f;
									_gotoLocation.y = 0.3f;
									_gotoLocation.z = _gotoLocation.z - (_gotoLocation.z - OuterDiego.gameObject.transform.position.z) * 0.5f;
									((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, false);
									((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
									((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
									// nowGlacier is not changed on a fall, so the character still
									// counts as standing on the piece it left.
									_possibleGlacierIsFind = true;
								}
								else {
									isDrop = false;
									_gotoLocation.y = 0.3f;
									((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = true;
									((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
									nowGlacier = _selectedObject;
									_possibleGlacierIsFind = true;
								}
							}
						}
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					// For these pieces the outcome depends on the piece being left: leaving
					// piece04 while its SuccessfulJump is false makes a fall, leaving any other
					// neighbour is a normal jump.
					case "piece02" :
					case "piece07" :
					if(nowGlacier != null)
					{
						_possibleGlacierIsFind = false;
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								EndChkDropTimer();
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								_gotoLocation.y = 0.3f;
								if(nowGlacier.name=="piece04") {
									if(((piece)nowGlacier.GetComponent(typeof(piece))).SuccessfulJump==false) {
										isDrop = true;
										((jump)OuterDiego.GetComponent(typeof(jump))).gapPos = UnityEngine.Vector3.zero;
										_gotoLocation.x = _gotoLocation.x - (_gotoLocation.x - OuterDiego.gameObject.transform.position.x) * 0.5f;
										_gotoLocation.z = _gotoLocation.z - (_gotoLocation.z - OuterDiego.gameObject.transform.position.z) * 0.5f;
										((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = true;
										((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, false);
										_possibleGlacierIsFind = true;
									}
									else {
										isDrop = false;
										
										((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
										((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
										nowGlacier = _selectedObject;
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
										_possibleGlacierIsFind = true;
									}
								}
								else {
									isDrop = false;
									nowGlacier = _selectedObject;
									((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
									((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
									((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
									_possibleGlacierIsFind = true;
								}
							}
						}
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					// Leaving piece10 requires piece10's SuccessfulJump to be true; otherwise the
					// jump falls halfway. Landing may also award a key and move the camera.
					case "piece08" :
					case "piece11" :
					if(nowGlacier != null)
					{
						_possibleGlacierIsFind = false;
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								EndChkDropTimer();
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								_gotoLocation.y = 0.3f;
								if(nowGlacier.name=="piece10") {
									if(((piece)nowGlacier.GetComponent(typeof(piece))).SuccessfulJump==true) {
										isDrop = false;
										

										((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
										((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;

										nowGlacier = _selectedObject;
										EndChkDropTimer();
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
										_possibleGlacierIsFind = true;
										if(_selectedObject.name == "piece08") {
											// The key animation runs only while the piece reports
											// a key count above zero.
											if (((piece)_selectedObject.GetComponent(typeof(piece))).GetKeyCount() > 0)
											{
												// Three queued tweens on one key: at 0.6 s it snaps
												// (time 0) to its swap point, at 1 s it moves over 1
												// s to the centre, and at 3.5 s it eases into the
												// next free slot.
												iTween.MoveTo(keyArray[1], iTween.Hash("position",swapkeyPosition[1], "delay",0.6f, "time", 0, "easeType", iTween.EaseType.linear));
												iTween.MoveTo(keyArray[1], iTween.Hash("position",centerKeyPosition, "delay", 1f, "time", 1, "easeType", iTween.EaseType.linear));
												iTween.MoveTo(keyArray[1], iTween.Hash("position",getKeyPosition[(int)getKeyCounter], "delay", 3.5f, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
												findKeyTalk[1].SetActive(true);
												((piece)_selectedObject.GetComponent(typeof(piece))).SetKeyCount(1);
												getKeyCounter++;
											}
											// The camera moves over 0.3 s whether or not a key was
											// found.
											iTween.MoveTo(targetCamera.gameObject, iTween.Hash("position",targetCameraPosition[3], "time", 0.3f, "easeType", iTween.EaseType.linear));
										}
										else if(_selectedObject.name == "piece11") {
											if (((piece)_selectedObject.GetComponent(typeof(piece))).GetKeyCount() > 0)
											{
												iTween.MoveTo(keyArray[2], iTween.Hash("position",swapkeyPosition[2], "delay",0.6f, "time", 0, "easeType", iTween.EaseType.linear));
												iTween.MoveTo(keyArray[2], iTween.Hash("position",centerKeyPosition, "delay", 1f, "time", 1, "easeType", iTween.EaseType.linear));
												iTween.MoveTo(keyArray[2], iTween.Hash("position",getKeyPosition[(int)getKeyCounter], "delay", 3.5f, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
												findKeyTalk[2].SetActive(true);
												((piece)_selectedObject.GetComponent(typeof(piece))).SetKeyCount(1);
												getKeyCounter++;
											}
											iTween.MoveTo(targetCamera.gameObject, iTween.Hash("position",targetCameraPosition[2], "time", 0.3f, "easeType", iTween.EaseType.linear));
										}
									}
									else {
										// In this fall branch playJump is called before the jump
										// flags are set, unlike the piece04 fall above.
										isDrop = true;
										((jump)OuterDiego.GetComponent(typeof(jump))).gapPos = UnityEngine.Vector3.zero;
										_gotoLocation.x = _gotoLocation.x - (_gotoLocation.x - OuterDiego.gameObject.transform.position.x) * 0.5f;
										_gotoLocation.z = _gotoLocation.z - (_gotoLocation.z - OuterDiego.gameObject.transform.position.z) * 0.5f;
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, false);

										((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = true;
										((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
										_possibleGlacierIsFind = true;
									}
								}
								else {
									isDrop = false;
									((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
									((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
									_gotoLocation.y = 0.3f;
									nowGlacier = _selectedObject;
									EndChkDropTimer();
									// Not coming from piece10: the case only matches piece08 and
									// piece11, so one of these two blocks always runs and calls
									// playJump.
									if(_selectedObject.name == "piece08") {
										if (((piece)_selectedObject.GetComponent(typeof(piece))).GetKeyCount() > 0)
										{
											iTween.MoveTo(keyArray[1], iTween.Hash("position",swapkeyPosition[1], "delay",0.6f, "time", 0, "easeType", iTween.EaseType.linear));
											iTween.MoveTo(keyArray[1], iTween.Hash("position",centerKeyPosition, "delay", 1f, "time", 1, "easeType", iTween.EaseType.linear));
											iTween.MoveTo(keyArray[1], iTween.Hash("position",getKeyPosition[(int)getKeyCounter], "delay", 3.5f, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
											findKeyTalk[1].SetActive(true);
											((piece)_selectedObject.GetComponent(typeof(piece))).SetKeyCount(1);
											getKeyCounter++;
										}
										iTween.MoveTo(targetCamera.gameObject, iTween.Hash("position",targetCameraPosition[3], "time", 0.3f, "easeType", iTween.EaseType.linear));
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
										_possibleGlacierIsFind = true;
									}
									if(_selectedObject.name == "piece11") {
										if (((piece)_selectedObject.GetComponent(typeof(piece))).GetKeyCount() > 0)
										{
											iTween.MoveTo(keyArray[2], iTween.Hash("position",swapkeyPosition[2], "delay",0.6f, "time", 0, "easeType", iTween.EaseType.linear));
											iTween.MoveTo(keyArray[2], iTween.Hash("position",centerKeyPosition, "delay", 1f, "time", 1, "easeType", iTween.EaseType.linear));
											iTween.MoveTo(keyArray[2], iTween.Hash("position",getKeyPosition[(int)getKeyCounter], "delay", 3.5f, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
											findKeyTalk[2].SetActive(true);
											((piece)_selectedObject.GetComponent(typeof(piece))).SetKeyCount(1);
											getKeyCounter++;
										}
										iTween.MoveTo(targetCamera.gameObject, iTween.Hash("position",targetCameraPosition[2], "time", 0.3f, "easeType", iTween.EaseType.linear));
										((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
										_possibleGlacierIsFind = true;
									}
								}
							}
						}
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					// Plain pieces: a normal jump, with a key from keyArray[0] if the piece still
					// reports one.
					case "piece01" :
					case "piece03" :
					case "piece05" :
					case "piece06" :
					case "piece09" :
					if(nowGlacier != null)
					{
						_possibleGlacierIsFind = false;
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
								((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
								EndChkDropTimer();
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								_gotoLocation.y = 0.3f;
								// InnerDiego's y is set to 0 before the jump, keeping its x and z.
								UnityEngine.Vector3 innerDiegoPosition = InnerDiego.gameObject.transform.position; innerDiegoPosition.y = 0; InnerDiego.gameObject.transform.position = innerDiegoPosition;
								nowGlacier = _selectedObject;
								if (((piece)_selectedObject.GetComponent(typeof(piece))).GetKeyCount() > 0)
								{
									iTween.MoveTo(keyArray[0], iTween.Hash("position",swapkeyPosition[0], "delay",0.6f, "time", 0, "easeType", iTween.EaseType.linear));
									iTween.MoveTo(keyArray[0], iTween.Hash("position",centerKeyPosition, "delay", 1f, "time", 1, "easeType", iTween.EaseType.linear));
									iTween.MoveTo(keyArray[0], iTween.Hash("position",getKeyPosition[(int)getKeyCounter], "delay", 3.5f, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
									findKeyTalk[0].SetActive(true);
									((piece)_selectedObject.GetComponent(typeof(piece))).SetKeyCount(1);
									getKeyCounter++;
									((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
									_possibleGlacierIsFind = true;
								}
								else {
									((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
									_possibleGlacierIsFind = true;
								}
								// Only piece03 moves the camera, and it does so whether or not a
								// key was found.
								if(_selectedObject.name == "piece03") {
									iTween.MoveTo(targetCamera.gameObject, iTween.Hash("position",targetCameraPosition[1], "time", 0.3f, "easeType", iTween.EaseType.linear));
								}

							}
						}
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					// Breakable pieces: the jump succeeds, but the drop countdown starts and is
					// not stopped in this branch.
					case "piece100" :
					case "piece101" :
					case "piece102" :
					if(nowGlacier != null)
					{
						_possibleGlacierIsFind = false;
						tmpPieceArray = ((piece)_selectedObject.GetComponent(typeof(piece))).PossibleGlacierJump;
						foreach(GameObject p in tmpPieceArray) {
							if(p.name == nowGlacier.name) {
								// SendMessage calls StartBreakAnimation on any component of the
								// piece that defines it.
								_selectedObject.SendMessage("StartBreakAnimation");
								StartChkDropTimer();
								DisableTouch();
								_gotoLocation = _selectedObject.transform.position;
								_gotoLocation.y = 0.3f;
								UnityEngine.Vector3 innerDiegoPosition = InnerDiego.gameObject.transform.position; innerDiegoPosition.y = 0; InnerDiego.gameObject.transform.position = innerDiegoPosition;
								((jump)OuterDiego.GetComponent(typeof(jump))).playJump(_selectedObject.transform, _gotoLocation, true);
								_possibleGlacierIsFind = true;
								// The previous piece is kept so the drop timeout can put the
								// character back on it.
								breakAfterGlacier = nowGlacier;
								nowGlacier = _selectedObject;
								((jump)OuterDiego.GetComponent(typeof(jump))).setChildDiego = false;
								((jump)OuterDiego.GetComponent(typeof(jump))).setGlacierPositionToDiego = false;
							}
						}
						if(!_possibleGlacierIsFind) {
							soundFail.SetActive(true);
						}
					}
					break;
					default :
					break;
				}
			}
		}
		if(isOverChkTime()) {
			// Random.Range with integer bounds excludes the upper bound, so any wait talk entry
			// can be picked.
			waitTalk[ UnityEngine.Random.Range(0, waitTalk.Length)].SetActive(true);
			// Restarting the idle timer makes the talk repeat every 10 s while no collider is hit.
			setChkTimer();
		}
		// The character stayed on a breakable piece for 4 s without a jump that stops the
		// countdown.
		if(isOverChkDropTime()) {
			isDrop = true;
			DisableTouch();
			nowGlacier = breakAfterGlacier;
			// OuterDiego sinks to y -2 over 3 s, and ReSetDiego is called on this object when the
			// tween ends.
			iTween.MoveTo(OuterDiego, iTween.Hash("y", -2, "time", 3, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetDiego", "oncompletetarget", this.gameObject));
			// Clearing the countdown keeps the fall from being triggered again on the next frame.
			EndChkDropTimer();
		}
		// The key count is checked on every frame, not only on the frame a key is collected.
		if(getKeyCounter >=_TOTALKEY) {
			StartCoroutine(Ending());
		}
	}
	
	/// <summary>
	/// iTween oncomplete target after the sink tween; SendMessage asks OuterDiego to run JumpFail.
	/// </summary>
	public virtual void ReSetDiego() {
		OuterDiego.SendMessage("JumpFail");
	}
	
	public virtual void EnableTouch() {
		isTouchBoolean = true;
	}
	
	public virtual void DisableTouch() {
		Debug.Log("==== DisableTouch()");
		isTouchBoolean = false;
	}
	
	public virtual bool isTouch() {
		return isTouchBoolean;
	}
	
	public virtual void setChkTimer() {
		waitCheckTimer = Time.time;
	}
	
	public virtual bool isOverChkTime() {
		// True only when the timer was started (value above zero) and at least 10 s have passed,
		// e.g. set at 20.0 it turns true from 30.0.
		return ((!(((Time.time-waitCheckTimer)<_WAITTIME)) && !(waitCheckTimer <= 0)));
	}
	
	public virtual void StartChkDropTimer() {
		waitCheckDropTimer = Time.time;
	}
	
	public virtual void EndChkDropTimer() {
		waitCheckDropTimer = -1;
	}
	
	public virtual bool isOverChkDropTime() {
		// Same rule with 4 s: started at 12.0, the fall fires on the first frame at or after 16.0.
		return ((!(((Time.time-waitCheckDropTimer)<_WAITDROPTIME)) && !(waitCheckDropTimer <= 0)));
	}
	
	public virtual IEnumerator Ending() {
		Debug.Log("============= Ending()");
		// Setting the timer 100 s ahead makes the elapsed time negative, holding off wait talk
		// during the ending.
		waitCheckTimer = Time.time + 100;
		DisableTouch();
		// WaitForSeconds uses scaled time, so the ending scene waits longer while time is slowed
		// and does not appear while the game is paused.
		yield return new WaitForSeconds(4);
		endingScene.SetActive(true);
	}
	
	public virtual void setCameraChild(GameObject targetObject) {
		// Parenting to the camera makes the object follow the camera tweens above.
		targetObject.gameObject.transform.parent = targetCamera.transform;
	}
	
	public virtual void Main (){
	}
	
}
