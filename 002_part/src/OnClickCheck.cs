/*
 * While armed, each frame turns a released first touch (on Android and iPhone) or a left-mouse
 * release elsewhere into a raycast from cam. When the ray hits myCollider, it broadcasts
 * ActionStart into successActionItem. autoPlay does the same once, after delayTime counts down.
 * Any release resets oldTime. After 10 seconds with no release, timeCHK shows dialog a further
 * time seconds later. Unless replayMode is set, the first action disarms all further handling.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class OnClickCheck : MonoBehaviour
{

	private Ray  ray;
	private RaycastHit  hit;

	public Camera cam;
	public GameObject successActionItem;
	public GameObject myCollider;

	public bool autoPlay;
	public float delayTime;

	public bool replayMode;
	private bool bActionStart;

	public float time;
	public float oldTime;
	public GameObject dialog;
	private float limitTime;

	public OnClickCheck():base()
	{
		// Starts armed, so Update handles input from the first frame.
		this.bActionStart = true;
		this.limitTime = 30f;
	}
	// Use this for initialization
	public void  Start()
	{
		this.oldTime = Time.time;
	}

	// Update is called once per frame
	public void  Update()
	{
		if (!this.bActionStart)
		{
			return;
		}
		if (this.autoPlay)
		{
			this.delayTime -= Time.deltaTime;
			// delayTime is counted down in game seconds, and only while the script is armed.
			if (this.delayTime < 0)
			{
				this.autoPlay = false;
				this.StartCoroutine_Auto(this.ActionPlay());
			}
		}

		if (((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)))
		{
			if ((0 < Input.touchCount))
			{
				// Only the first touch is checked, and only when it ends or is cancelled, so a tap
				// fires on release.
				if (((Input.touches[0].phase == TouchPhase.Ended) || (Input.touches[0].phase == TouchPhase.Canceled)))
				{
					this.oldTime = Time.time;
					this.ray = this.cam.ScreenPointToRay(Input.touches[0].position);
					// Hits beyond 100 units are ignored. While Time.timeScale is 0 a hit is
					// dropped, though oldTime has already been reset.
					if (Physics.Raycast(this.ray, out this.hit, 100f))
					{
						if ((Time.timeScale == 0))
						{
							return;
						}

						this.CheckProcess(this.hit);
					}
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonUp(0))
			{
				this.oldTime = Time.time;
				this.ray = this.cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(this.ray, out this.hit, 100f))
				{
					if ((Time.timeScale == 0))
					{
						return;
					}

					this.CheckProcess(this.hit);
				}
			}
		}

		// Started on every armed frame. Example: with oldTime at 0, the run at Time.time 10 passes
		// the check and sets oldTime to 10, so later runs in that window do nothing while it waits
		// time seconds and then shows dialog.
		this.StartCoroutine_Auto(this.timeCHK());

	}

	public void  CheckProcess(RaycastHit hit)
	{
		Debug.Log((("input : " + Input.mousePosition) + ", hit object : " + hit.transform.gameObject));
		if ((hit.transform.gameObject == this.myCollider))
		{
			this.StartCoroutine_Auto(this.ActionPlay());
		}

	}

	public IEnumerator ActionPlay()
	{
		if (!this.replayMode)
		{
			// Without replayMode this disarms Update, which stops autoPlay, clicks and the idle
			// check alike.
			this.bActionStart = false;
		}

		this.successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		yield return null;
	}

	public IEnumerator timeCHK()
	{
		if (!(this.oldTime + 10 > Time.time))
		{
			this.oldTime = Time.time;
			yield return new WaitForSeconds(this.time);
			this.dialog.SetActive(true);
		}
	}

}
