/*
 * Moves a character between glacier pieces in an arc. The root object slides linearly to the
 * target while core is raised and lowered by lobHeight, so the hop shape lives only on core. The
 * tween's completion callback decides the outcome. JumpSuccess shows a random success line and may
 * keep the character riding the current glacier through an x/z offset applied in Update. The
 * failure path spawns a drop effect, sinks core, then puts the character back on nowGlacier. Both
 * paths reset height to 0.3 and re-enable touch on the GlacierJumpController found on gameMgr,
 * whose nowGlacier and isDrop this script reads and writes.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class jump : MonoBehaviour
{

    public GameObject core;
    public GameObject gameMgr;
    public Boolean setChildDiego;
    public Boolean setGlacierPositionToDiego;
    /// <summary>
    /// Height and duration of the hop, set in the constructor to 1.8 units and 0.6 seconds.
    /// </summary>
    float lobHeight;
    float lobTime;

    /// <summary>
    /// x/z offset of the character from nowGlacier, held while riding a piece.
    /// </summary>
    public Vector3 gapPos;

    public GameObject[] successTalk;
    public GameObject[] failTalk;
    public GameObject DiegoDropEffect;
    public AudioClip jumpSoundEffect;

	public jump():base()
	{
		this.lobHeight = 1.8f;
		this.lobTime = 0.6f;
	}
	public void  Start()
	{
		this.setChildDiego = false;
		this.setGlacierPositionToDiego = false;
		this.gapPos = Vector3.zero;
	}

	public void  Update()
	{
		// Keeps the character at nowGlacier's x and z plus gapPos, so it moves with that piece. y
		// is left alone.
		if (this.setGlacierPositionToDiego)
		{
			var x = (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.gameObject.transform.position.x + this.gapPos.x;
			Vector3 pos = this.gameObject.transform.position;
			pos.x = x;
			this.gameObject.transform.position = pos;
			var z = (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.gameObject.transform.position.z + this.gapPos.z;
			pos = this.gameObject.transform.position;
			pos.z = z;
			this.gameObject.transform.position = pos;
		}
		// Outside a drop, a core that has sunk to -0.2 or lower is snapped back to 0.3.
		if (!(this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).isDrop)
		{
			if (this.core.gameObject.transform.position.y <= -0.2f)
			{
				this.ReSetYpos();
			}
		}
	}

	/// <summary>
	/// _successTalk picks the outcome in advance. Both branches split lobTime into a 0.3 s rise
	/// easing out and a 0.3 s fall easing in, while the root moves linearly over the full 0.6 s.
	/// The failure branch adds a 2.5 unit drop of core lasting 0.3 s from 0.6 s, so JumpFail runs
	/// at 0.9 s, after SetEffectDiego at 0.6 s.
	/// </summary>
	public void  playJump(Transform lookTarget, Vector3 targetPos, Boolean _successTalk)
	{
		this.audio.PlayOneShot(this.jumpSoundEffect);
		this.transform.LookAt(lookTarget);
		if (_successTalk)
		{
			iTween.MoveBy(this.core, iTween.Hash("y", this.lobHeight, "time", this.lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy(this.core, iTween.Hash("y", -this.lobHeight, "time", this.lobTime / 2, "delay", this.lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
			iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", this.lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "JumpSuccess", "oncompletetarget", this.gameObject));
		}
		else
		{
			iTween.MoveBy(this.core, iTween.Hash("y", this.lobHeight, "time", this.lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy(this.core, iTween.Hash("y", -this.lobHeight, "time", this.lobTime / 2, "delay", this.lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
			iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", this.lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "SetEffectDiego", "oncompletetarget", this.gameObject));
			iTween.MoveBy(this.core, iTween.Hash("y", -2.5f, "time", 0.3f, "delay", this.lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "JumpFail", "oncompletetarget", this.gameObject));
		}
	}

	public void  JumpSuccess()
	{
		// Range with int bounds excludes the maximum, so any index from 0 to Length-1 can be
		// chosen.
		this.successTalk[UnityEngine.Random.Range(0, this.successTalk.Length)].SetActive(true);
		if (this.setChildDiego)
		{
			// The offset is measured after landing, so the character keeps the spot it landed on
			// instead of snapping to the glacier's centre.
			this.gapPos.x = this.gameObject.transform.position.x - (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.gameObject.transform.position.x;
			this.gapPos.z = this.gameObject.transform.position.z - (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.gameObject.transform.position.z;
			this.setGlacierPositionToDiego = true;
		}
		else
		{
			this.setGlacierPositionToDiego = false;
		}
		this.ReSetYpos();
		(this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).EnableTouch();
		// For pieces named piece04 and piece10, following is turned on regardless of
		// setChildDiego, using whatever gapPos already holds.
		if ((this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.name == "piece04" || (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.name == "piece10")
		{
			this.setGlacierPositionToDiego = true;
		}
	}

	public IEnumerator JumpFail()
	{
		this.failTalk[UnityEngine.Random.Range(0, this.failTalk.Length)].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		// Puts the character on the glacier's centre. gapPos is then cleared, so any following
		// that resumes sticks to that centre. Clearing isDrop lets Update's height check run
		// again.
		this.gameObject.transform.position = (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.gameObject.transform.position;
		this.ReSetYpos();
		(this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).isDrop = false;
		this.gapPos = Vector3.zero;
		if ((this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.name == "piece04" || (this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).nowGlacier.name == "piece10")
		{
			this.setGlacierPositionToDiego = true;
		}
		(this.gameMgr.GetComponent(typeof(GlacierJumpController)) as GlacierJumpController).EnableTouch();
	}

	public void  SetEffectDiego()
	{
		GameObject dropEffect;
		dropEffect = Instantiate(this.DiegoDropEffect, this.gameObject.transform.position, Quaternion.identity) as GameObject;
		// Raises the effect 0.15 above the character's position. It is destroyed after 2.5 s.
		float y = dropEffect.gameObject.transform.position.y + 0.15f;
		Vector3 pos = dropEffect.gameObject.transform.position;
		pos.y = y;
		dropEffect.gameObject.transform.position = pos;
		dropEffect.SetActive(true);
		Destroy(dropEffect, 2.5f);
	}

	/// <summary>
	/// Sets both the root and core to y 0.3, removing any height left over from the arc or the
	/// drop.
	/// </summary>
	public void  ReSetYpos()
	{
		Vector3 pos = this.gameObject.transform.position;
		pos.y = 0.3f;
		this.gameObject.transform.position = pos;
		Vector3 corePos = this.core.gameObject.transform.position;
		corePos.y = 0.3f;
		this.core.gameObject.transform.position = corePos;
	}

}
