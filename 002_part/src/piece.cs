/*
 * One glacier piece. It may drift in a ping-pong loop, tracks whether a landing is currently
 * allowed, and can play a timed break sequence. The counters step once per FixedUpdate, so
 * _TIMERSPACE and _TIMERSPACE2 are counts of physics steps, not seconds. For moving pieces,
 * SuccessfulJump follows trigger contact with an object named type1Coll or type2Coll. FixedUpdate
 * forces the renderer on except while a moving piece lacks that contact, which leaves setOnOff
 * free to blink it then.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class piece : MonoBehaviour
{

    public GameObject[] PossibleGlacierJump;
    public moveType isMoveGlacier;
    public bool SuccessfulJump;
    public GameObject[] aniObject;
    public int keyCount;
    public float floatTimerCounter;
    /// <summary>
    /// Physics steps between blink toggles, 15 unless changed. It is compared against
    /// floatTimerCounter.
    /// </summary>
    public uint _TIMERSPACE;
    public float floatTimerCounter2;
    /// <summary>
    /// Physics steps between shake jitters, 3 unless changed.
    /// </summary>
    public uint _TIMERSPACE2;
    public bool ShakeBoolean;

    public piece()
    {
        this._TIMERSPACE = 15;
        this._TIMERSPACE2 = 3;
    }
    public void Start()
    {
        this.floatTimerCounter = 0;
        this.SuccessfulJump = true;

        // move01 bobs 5.15 units in y and move02 5.30 units in x, each leg taking 9 seconds. Other
        // values leave the piece still.
        switch (this.isMoveGlacier)
        {
            case moveType.move01:
                iTween.MoveBy(this.gameObject, iTween.Hash("y", 5.15f, "time", 9, "easeType", iTween.EaseType.linear, "loopType", "pingPong"));
                break;
            case moveType.move02:
                iTween.MoveBy(this.gameObject, iTween.Hash("x", 5.30f, "time", 9, "easeType", iTween.EaseType.linear, "loopType", "pingPong"));
                break;
        }
    }

    public void FixedUpdate()
    {
        this.floatTimerCounter += 1;
        this.floatTimerCounter2 += 1;
        // Reads as: unless a moving piece lacks a landing contact, force the renderer on.
        if (!((this.isMoveGlacier == moveType.move01 || this.isMoveGlacier == moveType.move02) && !this.SuccessfulJump))
        {
            this.gameObject.transform.renderer.enabled = true;
        }

        if (this.ShakeBoolean)
            this.ShakeObj();
    }

    public void setOnOff()
    {
        // Toggles visibility at most once every _TIMERSPACE steps. With a 0.02 s physics step and
        // a value of 15, that is every 0.3 s for as long as it keeps being called.
        if (this.floatTimerCounter >= this._TIMERSPACE)
        {
            if (this.gameObject.transform.renderer.enabled)
            {
                this.gameObject.transform.renderer.enabled = false;
            }
            else
            {
                this.gameObject.transform.renderer.enabled = true;
            }
            this.floatTimerCounter = 0;
        }


    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Only the collider named for this piece's move type counts. Pieces that do not move
        // ignore triggers here.
        switch (this.isMoveGlacier)
        {
            case moveType.move01:
                if (other.name == "type1Coll")
                    this.SuccessfulJump = true;
                break;
            case moveType.move02:
                if (other.name == "type2Coll")
                    this.SuccessfulJump = true;
                break;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        switch (this.isMoveGlacier)
        {
            case moveType.move01:
                if (other.name == "type1Coll")
                    this.SuccessfulJump = false;
                break;
            case moveType.move02:
                if (other.name == "type2Coll")
                    this.SuccessfulJump = false;
                break;
        }
    }

    /// <summary>
    /// After 1 s, shaking starts, the collider turns off, aniObject[0] plays and aniObject[1] and
    /// [2] appear. The piece sinks 1.5 units from 6 s to 8 s. At 8 s shaking stops, it rises 1.5
    /// units over 1 s and the extras hide. At 9 s the animation stops and the collider returns.
    /// aniObject needs at least three entries.
    /// </summary>
    public IEnumerator StartBreakAnimation()
    {
        yield return new WaitForSeconds(1);

        this.ShakeBoolean = true;

        (this.GetComponent(typeof(BoxCollider)) as BoxCollider).collider.enabled = false;
        this.aniObject[0].animation.Play("ani");

        this.aniObject[1].SetActive(true);
        this.aniObject[2].SetActive(true);

        iTween.MoveBy(this.gameObject, iTween.Hash("y", -1.5f, "time", 2, "delay", 5, "easeType", iTween.EaseType.linear));

        // This wait ends just as the sink finishes, so the rise starts from the lowered position.
        yield return new WaitForSeconds(7);

        this.ShakeBoolean = false;

        iTween.MoveBy(this.gameObject, iTween.Hash("y", 1.5f, "time", 1, "easeType", iTween.EaseType.linear));

        this.aniObject[0].animation.Rewind("ani");
        this.aniObject[1].SetActive(false);
        this.aniObject[2].SetActive(false);
        yield return new WaitForSeconds(1);
        this.aniObject[0].animation.Stop();
        (this.GetComponent(typeof(BoxCollider)) as BoxCollider).collider.enabled = true;
    }

    public void SetKeyCount(int iCnt)
    {
        // Subtracts rather than sets: SetKeyCount(2) on a count of 5 leaves 3.
        this.keyCount -= iCnt;
    }

    public int GetKeyCount()
    {
        return this.keyCount;
    }

    public void ShakeObj()
    {
        if (this.floatTimerCounter2 >= this._TIMERSPACE2)
        {
            // Each axis moves by a random amount between -0.005 and 0.005. The position therefore
            // wanders rather than returning to where it started.
            float x = this.gameObject.transform.position.x + (UnityEngine.Random.Range(0, 0.01f) - 0.005f);
            Vector3 pos = this.gameObject.transform.position;
            pos.x = x;
            this.gameObject.transform.position = pos;
            float y = this.gameObject.transform.position.y + (UnityEngine.Random.Range(0, 0.01f) - 0.005f);
            pos = this.gameObject.transform.position;
            pos.y = y;
            this.gameObject.transform.position = pos;
            float z = this.gameObject.transform.position.z + (UnityEngine.Random.Range(0, 0.01f) - 0.005f);
            pos = this.gameObject.transform.position;
            pos.z = z;
            this.gameObject.transform.position = pos;
            this.floatTimerCounter2 = 0;
        }
    }

}
