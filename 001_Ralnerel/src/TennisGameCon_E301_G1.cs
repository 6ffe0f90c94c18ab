/*
 * Runs a tennis rally between the player and a computer rival, first to winScore points. ReadyGame
 * places both players and a floating ball for a serve. A touch makes the server swing: SwingRacket
 * waits until the ball is close enough, then HitTennisBall applies an impulse, predicts the bounce
 * point and walks the defender there with iTween. Each bounce reported to CallBackTennisBallBounce
 * is recorded and judged by CheckOffenceResultCoroutine, which scores on the third bounce and then
 * ends the game or readies the next serve. Physics.gravity is replaced by gameGravity until
 * OnDestroy restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TennisGameCon_E301_G1 : SHGameBase
{
    public delegate void TennisGameConDelegate(GameObject go);
    /// <summary>
    /// One queued swing: the swinging player, an index into that player's swing scene array, and a
    /// force. The force is used directly as the serve impulse, or as a drag vector that
    /// HitTennisBall turns into a shot.
    /// </summary>
    public class SwingInfo
    {
        public int swingPlayerIdx;
        public int swingSceneIdx;
        public Vector3 force;

        public SwingInfo(int _swingPlayerIdx, int _swingSceneIdx, Vector3 _force)
        {
            swingPlayerIdx = _swingPlayerIdx;
            swingSceneIdx = _swingSceneIdx;
            force = _force;
        }
    }
    /// <summary>
    /// Serve waits for the serving touch, Play covers the rally, and End stops bounces from being
    /// judged.
    /// </summary>
    private enum GameState : int { Serve, Play, End }
    /// <summary>
    /// Values index myPlayerSwingScenes and rivalPlayerSwingScenes; Serve also makes HitTennisBall
    /// use the force unchanged.
    /// </summary>
    private enum SwingScene : int { Forehand, Backhand, Serve }
    private enum EndScene : int { Success, Fail }

    public GameObject[] players = new GameObject[2];
    public GameObject[] playerDummys = new GameObject[2];
    /// <summary>
    /// The entry at the current score is shown, so each array needs winScore + 1 entries; with
    /// winScore 4 that is indices 0 to 4.
    /// </summary>
    public GameObject[] myPlayerScoreUIs;
    public GameObject[] rivalPlayerScoreUIs;
    public GameObject tennisBall;
    public GameObject tennisNet;
    public GameObject tennisBallBouncePosSign;
    public GameObject[] myPlayerSwingScenes;
    public GameObject[] rivalPlayerSwingScenes;
    public GameObject tennisBallAppearEff;
    public GameObject[] hitEffs;
    public GameObject serveInduceEff;
    public GameObject tutorialInduceEff;
    public GameObject scoreChangeEff;
    /// <summary>
    /// Court half of each player, compared with the recorded bounce objects to judge where a shot
    /// landed.
    /// </summary>
    public GameObject[] tennisCourt = new GameObject[2];
    public GameObject[] endScenes = new GameObject[2];
    /// <summary>
    /// Serve positions; the sign of each forward.z is used throughout as that player's facing
    /// direction along z.
    /// </summary>
    public Transform[] tennisCourtServeForms = new Transform[2];
    /// <summary>
    /// Only the x of these is used, as the spot a hitter drifts back to after swinging.
    /// </summary>
    public Transform[] tennisCourtMidForms = new Transform[2];
    public Transform tennisCourtForm;
    public LcPath tutorialInduceEffPath;
    public AudioSource hitSound;
    public AudioSource bounceSound;
    public AudioSource activateTouchSound;
    public AudioSource scoreChangeSound;
    public Camera courtCam;
    /// <summary>
    /// Bound to CallBackTennisBallBounce in Start; each invocation records one bounce.
    /// </summary>
    public TennisGameConDelegate tennisBallBounceCallBack;

    public Vector3 gameGravity;
    public Vector3 serveForceScalar;

    /// <summary>
    /// Horizontal distance at which a swing animation fires and the ball is struck.
    /// </summary>
    public float swingRange = 1.5f;
    /// <summary>
    /// Wider distance within which the player's drag release is accepted.
    /// </summary>
    public float swingSuccessRange = 4.5f;

    private GameState gameState;

    /// <summary>
    /// Objects the ball has touched since the last hit; HitTennisBall clears it, so its count is
    /// the number of bounces since that hit.
    /// </summary>
    private List<GameObject> tennisBallBouncedList = new List<GameObject>();

    public int rivalPlayerIndex = 0;
    public int myPlayerIndex = 1;
    /// <summary>
    /// The last hitter is offence. The two indices are swapped after each hit and after a lost
    /// point, so the point winner serves next.
    /// </summary>
    public int offencePlayerIndex = 0;
    public int defencePlayerIndex = 1;

    public int winScore = 4;
    private int myPlayerScore = 0;
    private int rivalPlayerScore = 0;

    /// <summary>
    /// Random.Range on ints excludes its upper bound, so ReadyGame adds 1 and the rival returns
    /// between 3 and 5 shots per point before it lets one pass.
    /// </summary>
    public int rivalPlayerHitMinNum = 3;
    public int rivalPlayerHitMaxNum = 5;
    private int rivalPlayerHitBallCnt;
    private int rivalPlayerCanHitNum;

    private Vector3 tennisBallOriginLocalScale;
    private float tennisBallOriginRadius;
    /// <summary>
    /// Saved so OnDestroy can restore the global gravity that Start overrides.
    /// </summary>
    private Vector3 gravityOrigin = Physics.gravity;
    /// <summary>
    /// Stays true until the player's first release during a rally; while true, rival returns are
    /// replaced by the guided DoTutorial step.
    /// </summary>
    private bool isTutorial = true;

    /// <summary>
    /// World points at depth 1 in front of gameCam; releasePos minus touchPos is the drag vector
    /// for a return.
    /// </summary>
    private Vector3 touchPos = Vector3.zero;
    private Vector3 releasePos = Vector3.zero;

    /// <summary>
    /// Per-player speed passed to iTween and to the Animator "Speed" parameter.
    /// </summary>
    private float[] playerMoveSpeeds = new float[2];

    void Start()
    {
        Physics.gravity = gameGravity;
        // Raised so the spin torque that HitTennisBall adds is not clipped by Unity's default cap.
        tennisBall.rigidbody.maxAngularVelocity = 100;

        tennisBallBounceCallBack = new TennisGameConDelegate(CallBackTennisBallBounce);

        // Kept because ScaleTennisBall enlarges the ball and its collider during flight and must
        // put them back.
        tennisBallOriginRadius = tennisBall.GetComponent<SphereCollider>().radius;
        tennisBallOriginLocalScale = tennisBall.transform.localScale;

        startScene.SetActive(true);
    }

    void Update()
    {
        // A paused game takes no input.
        if (Time.timeScale == 0)
            return;

        ControlInput();
    }

    void ReadyGame()
    {
        // Cancels every swing, hit, scale and tutorial coroutine left over from the previous
        // point.
        StopAllCoroutines();

        ResetTennisBallBounceData();

        iTween.Stop(tennisBallBouncePosSign);

        rivalPlayerHitBallCnt = 0;
        rivalPlayerCanHitNum = Random.Range(rivalPlayerHitMinNum, rivalPlayerHitMaxNum + 1);

        // The ball hangs above the server until HitTennisBall turns gravity back on.
        tennisBall.rigidbody.useGravity = false;
        tennisBallBouncePosSign.SetActive(false);

        for (int i = 0; i < players.Length; i++)
        {
            iTween.Stop(playerDummys[i]);
            players[i].transform.position = tennisCourtServeForms[i].position;
            players[i].transform.rotation = tennisCourtServeForms[i].rotation;
            playerDummys[i].transform.position = tennisCourtServeForms[i].position;
            playerDummys[i].transform.rotation = tennisCourtServeForms[i].rotation;

            // Re-enables collisions that HitTennisBall may have turned off for the defender.
            players[i].GetComponent<CharacterController>().detectCollisions = true;
        }
        // The ball is placed one collider height above the server and half the swing range ahead.
        // That puts it inside swingRange, so SwingRacket can swing at once.
        tennisBall.transform.position = players[offencePlayerIndex].transform.position + players[offencePlayerIndex].collider.bounds.size.y * Vector3.up + 0.5f * swingRange * tennisCourtServeForms[offencePlayerIndex].forward;

        gameState = GameState.Serve;
        serveInduceEff.SetActive(true);

        // The ball is seen by courtCam, so its screen point is projected into gameCam at the
        // template effect's depth to draw the effect over the ball.
        GameObject tennisBallAppearEffClone = Instantiate(tennisBallAppearEff) as GameObject;
        Vector3 tennisBallScreenPos = courtCam.WorldToScreenPoint(tennisBall.transform.position);
        tennisBallAppearEffClone.transform.position = gameCam.ScreenToWorldPoint(new Vector3(tennisBallScreenPos.x, tennisBallScreenPos.y, gameCam.WorldToScreenPoint(tennisBallAppearEff.transform.position).z));
        tennisBallAppearEffClone.SetActive(true);

        activateTouchSound.Play();

        SetIsTouchEnable();

        // Undoes the freeze set in CheckOffenceResultCoroutine.
        tennisBall.rigidbody.isKinematic = false;

        isDrag = false;
    }

    void ControlInput()
    {
        // Any touch serves for offencePlayerIndex, which can be the rival; the first point starts
        // with the rival serving.
        if (gameState == GameState.Serve)
        {
            if (isTouchEnable)
            {
                if (GetTouch(gameCam, out ray))
                {
                    // During the tutorial, touch stays off after the serve until DoTutorial turns
                    // it back on.
                    if (isTutorial)
                        SetIsTouchDisable();

                    serveInduceEff.SetActive(false);
                    gameState = GameState.Play;

                    // Random sideways push of -1.5 to 1.5; z takes the sign of the server's facing
                    // so the serve heads toward the other court.
                    Vector3 serveForce = new Vector3(Random.Range(-1.5f, 1.5f), serveForceScalar.y, serveForceScalar.z * tennisCourtServeForms[offencePlayerIndex].forward.z);
                    SwingInfo swingInfo = new SwingInfo(offencePlayerIndex, (int)SwingScene.Serve, serveForce);
                    StartCoroutine("SwingRacket", swingInfo);
                }
            }
        }
        else if (gameState == GameState.Play)
        {
            if (isTouchEnable && GetTouch(gameCam, out ray))
            {
                // A drag counts only while the player is defending.
                if (defencePlayerIndex == myPlayerIndex)
                {
                    // Turning touch off stops a held touch from restarting the drag every frame.
                    SetIsTouchDisable();

                    isDrag = true;
                    touchPos = gameCam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1));
                }
            }
            else
            {
                if (isDrag)
                {
                    if (GetTouchRelease(gameCam, out ray))
                    {
                        if(defencePlayerIndex == myPlayerIndex)
                        {
                            // The first release of a rally ends the tutorial, which lets
                            // DoTutorial finish.
                            if (isTutorial)
                                isTutorial = false;

                            // Out of reach, the drag is dropped and touch re-enabled so the player
                            // can try again.
                            if (IsTennisBallInSwingSuccessRange(myPlayerIndex) == true)
                            {
                                releasePos = gameCam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1));
                                Vector3 dragForce = releasePos - touchPos;
                                int swingScene = 0;
                                // The ball's side relative to the player's facing picks the
                                // stroke. Facing +z with the ball at a larger x gives a product of
                                // 0 or more, so Forehand.
                                if ((tennisBall.transform.position.x - players[myPlayerIndex].transform.position.x) * tennisCourtServeForms[myPlayerIndex].forward.z >= 0)
                                    swingScene = (int)SwingScene.Forehand;
                                else
                                    swingScene = (int)SwingScene.Backhand;
                                isDrag = false;
                                SwingInfo swingInfo = new SwingInfo(myPlayerIndex, swingScene, dragForce);
                                StartCoroutine("SwingRacket", swingInfo);
                            }
                            else
                            {
                                SetIsTouchEnable();
                                isDrag = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Judges the point after each bounce; started by CallBackTennisBallBounce.
    /// </summary>
    IEnumerator CheckOffenceResultCoroutine()
    {
        if (tennisBallBouncedList.Count == 1)
        {
            // A first bounce off the defender's court halts all running coroutines and input, so
            // nobody returns the ball and it keeps bouncing until the third bounce scores it.
            if (tennisBallBouncedList[0] != tennisCourt[defencePlayerIndex])
            {
                StopAllCoroutines();

                SetIsTouchDisable();

                isDrag = false;
            }

            // On landing, the flight-height scaling stops and the ball returns to its normal size,
            // including when StopAllCoroutines above has cut ScaleTennisBall short.
            iTween.StopByName(tennisBall, "TennisBallScale");
            tennisBall.transform.localScale = tennisBallOriginLocalScale;
            tennisBall.GetComponent<SphereCollider>().radius = tennisBallOriginRadius;
        }

        // Three bounces without a new hit end the point. The hitter wins if their first bounce was
        // in the opponent's court and otherwise loses.
        if (tennisBallBouncedList.Count == 3)
        {
            if(offencePlayerIndex == myPlayerIndex)
            {
                if (tennisBallBouncedList[0] == tennisCourt[rivalPlayerIndex])
                {
                    GameObject scoreChangeEffClone = Instantiate(scoreChangeEff, new Vector3(myPlayerScoreUIs[myPlayerScore].transform.position.x, myPlayerScoreUIs[myPlayerScore].transform.position.y, scoreChangeEff.transform.position.z), scoreChangeEff.transform.rotation) as GameObject;
                    scoreChangeEffClone.SetActive(true);

                    scoreChangeSound.Play();

                    myPlayerScoreUIs[myPlayerScore].SetActive(false);
                    myPlayerScore += 1;
                    myPlayerScoreUIs[myPlayerScore].SetActive(true);
                }
                else
                {
                    // The rival won, so it becomes offence and serves next.
                    Swap<int>(ref offencePlayerIndex, ref defencePlayerIndex);

                    GameObject scoreChangeEffClone = Instantiate(scoreChangeEff, new Vector3(rivalPlayerScoreUIs[rivalPlayerScore].transform.position.x, rivalPlayerScoreUIs[rivalPlayerScore].transform.position.y, scoreChangeEff.transform.position.z), scoreChangeEff.transform.rotation) as GameObject;
                    scoreChangeEffClone.SetActive(true);

                    scoreChangeSound.Play();

                    rivalPlayerScoreUIs[rivalPlayerScore].SetActive(false);
                    rivalPlayerScore += 1;
                    rivalPlayerScoreUIs[rivalPlayerScore].SetActive(true);
                }
            }
            else
            {
                if (tennisBallBouncedList[0] == tennisCourt[myPlayerIndex])
                {
                    GameObject scoreChangeEffClone = Instantiate(scoreChangeEff, new Vector3(rivalPlayerScoreUIs[rivalPlayerScore].transform.position.x, rivalPlayerScoreUIs[rivalPlayerScore].transform.position.y, scoreChangeEff.transform.position.z), scoreChangeEff.transform.rotation) as GameObject;
                    scoreChangeEffClone.SetActive(true);

                    scoreChangeSound.Play();

                    rivalPlayerScoreUIs[rivalPlayerScore].SetActive(false);
                    rivalPlayerScore += 1;
                    rivalPlayerScoreUIs[rivalPlayerScore].SetActive(true);
                }
                else
                {
                    Swap<int>(ref offencePlayerIndex, ref defencePlayerIndex);

                    GameObject scoreChangeEffClone = Instantiate(scoreChangeEff, new Vector3(myPlayerScoreUIs[myPlayerScore].transform.position.x, myPlayerScoreUIs[myPlayerScore].transform.position.y, scoreChangeEff.transform.position.z), scoreChangeEff.transform.rotation) as GameObject;
                    scoreChangeEffClone.SetActive(true);

                    scoreChangeSound.Play();

                    myPlayerScoreUIs[myPlayerScore].SetActive(false);
                    myPlayerScore += 1;
                    myPlayerScoreUIs[myPlayerScore].SetActive(true);
                }
            }

            // Deactivating this object stops its coroutines and Update, so play ends here.
            if (myPlayerScore == winScore)
            {
                gameState = GameState.End;
                TrackPlayerInfo_EnglishLv03.EndGame(true);
                endScenes[(int)EndScene.Success].SetActive(true);
                tennisBallBouncePosSign.SetActive(false);
                gameObject.SetActive(false);
            }
            else if (rivalPlayerScore == winScore)
            {
                gameState = GameState.End;
                TrackPlayerInfo_EnglishLv03.EndGame(false);
                endScenes[(int)EndScene.Fail].SetActive(true);
                tennisBallBouncePosSign.SetActive(false);
                gameObject.SetActive(false);
            }
            else
            {
                // Lets the score sound finish before the next serve.
                yield return new WaitForSeconds(scoreChangeSound.clip.length);

                // Physics stops moving the ball; the fixed step lets that take effect before
                // ReadyGame repositions it and sets isKinematic back to false.
                tennisBall.rigidbody.isKinematic = true;

                yield return new WaitForFixedUpdate();

                ReadyGame();
            }
        }
    }

    /// <summary>
    /// Waits each frame until the ball is within swingRange ahead of the swinger, then plays the
    /// swing scene. A serve also waits until the Animator's "Base Layer.Action" state is past half
    /// its length, so contact matches the animation, before HitTennisBall starts.
    /// </summary>
    IEnumerator SwingRacket(SwingInfo info)
    {
        GameObject[] swingScenes = null;
        if (info.swingPlayerIdx == myPlayerIndex)
            swingScenes = myPlayerSwingScenes;
        else if (info.swingPlayerIdx == rivalPlayerIndex)
            swingScenes = rivalPlayerSwingScenes;

        while (IsTennisBallInSwingRange(info.swingPlayerIdx) == false)
            yield return null;

        swingScenes[info.swingSceneIdx].SetActive(true);

        if(info.swingSceneIdx == (int)SwingScene.Serve)
        {
            Animator anim = players[info.swingPlayerIdx].GetComponent<Animator>();

            while (true)
            {
                AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
                if(animStateInfo.IsName("Base Layer.Action"))
                {
                    if (animStateInfo.normalizedTime > 0.5f)
                        break;
                }

                yield return null;
            }
        }

        StartCoroutine("HitTennisBall", info);
    }

    /// <summary>
    /// The first test checks that the ball lies ahead of the player along their facing. Facing +z
    /// with the player at z 0 and the ball at z 2 gives (0 - 2) * -1 = 2 &gt; 0. The second
    /// requires an x-z distance under swingRange.
    /// </summary>
    bool IsTennisBallInSwingRange(int swingPlayerIdx)
    {
        if ((players[swingPlayerIdx].transform.position.z - tennisBall.transform.position.z) * -tennisCourtServeForms[swingPlayerIdx].forward.z > 0)
        {
            if (Vector2.Distance(new Vector2(players[swingPlayerIdx].transform.position.x, players[swingPlayerIdx].transform.position.z),
                                 new Vector2(tennisBall.transform.position.x, tennisBall.transform.position.z)) < swingRange)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as IsTennisBallInSwingRange with the wider swingSuccessRange.
    /// </summary>
    bool IsTennisBallInSwingSuccessRange(int swingPlayerIdx)
    {
        if ((players[swingPlayerIdx].transform.position.z - tennisBall.transform.position.z) * -tennisCourtServeForms[swingPlayerIdx].forward.z > 0)
        {
            if (Vector2.Distance(new Vector2(players[swingPlayerIdx].transform.position.x, players[swingPlayerIdx].transform.position.z),
                                 new Vector2(tennisBall.transform.position.x, tennisBall.transform.position.z)) < swingSuccessRange)
                return true;
        }
        return false;
    }

    IEnumerator HitTennisBall(SwingInfo info)
    {
        // Starts a fresh bounce count and zero drag for this flight.
        ResetTennisBallBounceData();

        // Whoever hits becomes offence.
        if (offencePlayerIndex != info.swingPlayerIdx)
            Swap<int>(ref offencePlayerIndex, ref defencePlayerIndex);

        // Target apex: the net's y plus its height plus three ball heights.
        float tennisBallPeakYPos = tennisNet.transform.position.y + tennisNet.collider.bounds.size.y + tennisBall.collider.bounds.size.y * 3;
        float peakTime = GetTennisBallPeakYPosTime(tennisBallPeakYPos);
        // Rise time plus the free-fall time from the apex to ball-centre height on the defender's
        // court. With g = -9.8, an apex of 3 and a court level of 0.1: sqrt(2 * (0.1 - 3) / -9.8)
        // ≈ 0.77 s.
        float tennisBallBounceTime = peakTime + Mathf.Sqrt(2 * (tennisCourt[defencePlayerIndex].transform.position.y + tennisBall.collider.bounds.size.y * 0.5f - tennisBallPeakYPos) / Physics.gravity.y);

        Vector3 hitForce = Vector3.zero;

        if (info.swingSceneIdx == (int)SwingScene.Serve)
        {
            hitForce = info.force;
        }
        else
        {
            Vector3 dragForce = info.force;

            // If the drag's y is zero or has the opposite sign to the hitter's facing, the drag is
            // used as given; otherwise z is aimed into the defender's court. In both cases the
            // vertical speed is replaced.
            if (tennisCourtServeForms[offencePlayerIndex].forward.z * dragForce.y <= 0)
            {
                hitForce = dragForce;
                // -g * peakTime is the launch speed that stops rising at the apex after peakTime;
                // 9.8 * 0.64 ≈ 6.3.
                hitForce.y = -(Physics.gravity.y) * peakTime;
            }
            else
            {
                hitForce.x = dragForce.x;
                hitForce.y = -(Physics.gravity.y) * peakTime;

                // Aim point: from the defender court's centre up to 40% of its depth further from
                // the hitter.
                float bouncePosZ = tennisCourt[defencePlayerIndex].transform.position.z + Random.Range(0, 0.4f) * tennisCourt[defencePlayerIndex].collider.bounds.size.z * tennisCourtServeForms[offencePlayerIndex].forward.z;
                float relPosZ = bouncePosZ - tennisBall.transform.position.z;
                // A drag longer than 1 along y multiplies the distance, so strong drags overshoot
                // the aim point.
                if (Mathf.Abs(dragForce.y) > 1)
                {
                    relPosZ *= Mathf.Abs(dragForce.y);
                }
                else if (Mathf.Abs(dragForce.y) > 0)
                {
                    relPosZ *= 1;
                }
                // Constant horizontal speed that covers the distance within the predicted flight
                // time.
                hitForce.z = relPosZ / tennisBallBounceTime;
            }
        }

        tennisBall.rigidbody.useGravity = true;

        // Adding -velocity cancels the incoming motion, so the ball leaves with hitForce divided
        // by its mass instead of adding to the old velocity.
        tennisBall.rigidbody.AddForce((-tennisBall.rigidbody.velocity + hitForce), ForceMode.Impulse);
        // Clears the old spin and adds spin about x in proportion to the forward speed.
        tennisBall.rigidbody.AddTorque(-tennisBall.rigidbody.angularVelocity + new Vector3(hitForce.z, 0, 0), ForceMode.Impulse);

        Vector3 hitEffCloneScreenPos = courtCam.WorldToScreenPoint(tennisBall.transform.position);
        hitEffCloneScreenPos.z = gameCam.WorldToScreenPoint(hitEffs[offencePlayerIndex].transform.position).z;

        GameObject hitEffClone = Instantiate(hitEffs[offencePlayerIndex], gameCam.ScreenToWorldPoint(hitEffCloneScreenPos), hitEffs[offencePlayerIndex].transform.rotation) as GameObject;
        hitEffClone.SetActive(true);

        hitSound.Play();

        // After one physics step the impulse shows in the velocity, so the bounce is re-predicted
        // from the real motion.
        yield return new WaitForFixedUpdate();

        float v0 = tennisBall.rigidbody.velocity.y;
        float a = Physics.gravity.y;
        // Displacement from the ball's centre down to ball-centre height on tennisCourtForm;
        // negative while the ball is above the court.
        float s = tennisCourtForm.position.y + tennisBall.collider.bounds.size.y / 2 - tennisBall.transform.position.y;
        tennisBallBounceTime = GetTennisBallBounceTime(v0, a, s);
        Vector3 tennisBallBouncePos = GetTennisBallBouncePos(tennisBallBounceTime);

        // The defender's target is the bounce point, plus two swing ranges further along the
        // ball's horizontal travel, plus a fifth of a swing range toward the ball's side. There
        // the ball arrives after bouncing.
        Vector3 defencePlayerMovePos = new Vector3(tennisBallBouncePos.x, players[defencePlayerIndex].transform.position.y, tennisBallBouncePos.z) + 2 * swingRange * new Vector3(tennisBall.rigidbody.velocity.normalized.x, 0, tennisBall.rigidbody.velocity.normalized.z) + swingRange * 0.2f * Mathf.Sign(tennisBall.transform.position.x - players[defencePlayerIndex].transform.position.x) * Vector3.right;

        // Distance over flight time, so the defender arrives as the ball bounces.
        playerMoveSpeeds[defencePlayerIndex] = Vector3.Distance(players[defencePlayerIndex].transform.position, defencePlayerMovePos) / tennisBallBounceTime;
        // The dummy starts from the real player's pose so MoveRealPlayer's deltas begin at zero.
        playerDummys[defencePlayerIndex].transform.position = players[defencePlayerIndex].transform.position;
        playerDummys[defencePlayerIndex].transform.rotation = players[defencePlayerIndex].transform.rotation;

        // When the predicted bounce and the defender's facing have opposite signs along z relative
        // to the net, the defender's controller stops detecting collisions until ReadyGame or a
        // later hit re-enables it.
        if ((tennisBallBouncePos.z - tennisNet.transform.position.z) * tennisCourtServeForms[defencePlayerIndex].forward.z < 0)
            players[defencePlayerIndex].GetComponent<CharacterController>().detectCollisions = false;

        tennisBallBouncePosSign.SetActive(true);
        tennisBallBouncePosSign.transform.position = new Vector3(tennisBallBouncePos.x, tennisBallBouncePosSign.transform.position.y, tennisBallBouncePos.z);
        // Marks the predicted bounce point and spins the marker once per second.
        iTween.RotateBy(tennisBallBouncePosSign, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

        StartCoroutine("ScaleTennisBall", tennisBallBounceTime);

        iTween.EaseType charMoveEaseType = iTween.EaseType.easeInOutQuad;
        // If the rival has used up its allowed returns, half the time it moves linearly at half
        // speed and arrives late.
        if(defencePlayerIndex == rivalPlayerIndex && rivalPlayerHitBallCnt == rivalPlayerCanHitNum && Random.Range(0, 2) % 2 == 0)
        {
            charMoveEaseType = iTween.EaseType.linear;
            playerMoveSpeeds[defencePlayerIndex] *= 0.5f;
        }
        iTween.MoveTo(playerDummys[defencePlayerIndex], iTween.Hash("position", defencePlayerMovePos, "speed", playerMoveSpeeds[defencePlayerIndex], "looktarget", defencePlayerMovePos, "easetype", charMoveEaseType,
                                                                   "onupdate", "MoveRealPlayer", "onupdateparams", defencePlayerIndex, "onupdatetarget", gameObject,
                                                                   "oncomplete", "OnCharMoveComplete", "oncompleteparams", defencePlayerIndex, "oncompletetarget", gameObject));

        Animator anim = players[info.swingPlayerIdx].GetComponent<Animator>();
        // These two loops wait for the hitter's Animator to leave Idle and then leave Action, so
        // the hitter moves only after the swing animation ends.
        while (true)
        {
            AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if(animStateInfo.IsName("Base Layer.Idle"))
            {
                yield return null;
            }
            else
            {
                break;
            }
        }
        while (true)
        {
            AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if(animStateInfo.IsName("Base Layer.Action"))
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

        // The hitter drifts at speed 1 to its mid form's x, keeping its own z.
        Vector3 offencePlayerMovePos = new Vector3(tennisCourtMidForms[offencePlayerIndex].position.x, players[offencePlayerIndex].transform.position.y, players[offencePlayerIndex].transform.position.z);
        playerMoveSpeeds[offencePlayerIndex] = 1;
        playerDummys[offencePlayerIndex].transform.position = players[offencePlayerIndex].transform.position;
        playerDummys[offencePlayerIndex].transform.rotation = players[offencePlayerIndex].transform.rotation;

        charMoveEaseType = iTween.EaseType.linear;

        iTween.MoveTo(playerDummys[offencePlayerIndex], iTween.Hash("position", offencePlayerMovePos, "speed", playerMoveSpeeds[offencePlayerIndex], "looktarget", offencePlayerMovePos, "easetype", charMoveEaseType,
                                                                   "onupdate", "MoveRealPlayer", "onupdateparams", offencePlayerIndex, "onupdatetarget", gameObject,
                                                                   "oncomplete", "OnCharMoveComplete", "oncompleteparams", offencePlayerIndex, "oncompletetarget", gameObject));

        players[offencePlayerIndex].GetComponent<CharacterController>().detectCollisions = true;

        // In the tutorial the rival never returns; DoTutorial guides the player's first return
        // instead.
        if(isTutorial == true)
        {
            yield return StartCoroutine("DoTutorial");
        }
        else
        {
            if(defencePlayerIndex == rivalPlayerIndex)
            {
                while (IsTennisBallInSwingRange(rivalPlayerIndex) == false)
                    yield return null;

                int swingSceneIdx = 0;
                if ((tennisBall.transform.position.x - players[rivalPlayerIndex].transform.position.x) * tennisCourtServeForms[rivalPlayerIndex].forward.z >= 0)
                    swingSceneIdx = (int)SwingScene.Forehand;
                else
                    swingSceneIdx = (int)SwingScene.Backhand;

                // A drag-like vector: y equals the rival's facing sign, so forward.z * y is
                // positive and HitTennisBall takes the aimed branch; |y| is not over 1, so the aim
                // distance is not scaled.
                hitForce = new Vector3(Random.Range(-1f, 1f), 1f * tennisCourtServeForms[rivalPlayerIndex].forward.z, 0);
                SwingInfo rivalSwingInfo = new SwingInfo(rivalPlayerIndex, swingSceneIdx, hitForce); 

                if (rivalPlayerHitBallCnt < rivalPlayerCanHitNum)
                {
                    while (IsTennisBallInSwingRange(rivalPlayerIndex) == false)
                        yield return null;

                    rivalPlayerHitBallCnt++;

                    // Input opens as the rival swings, so the player can start a drag while the
                    // return is in flight.
                    SetIsTouchEnable();
                    StartCoroutine("SwingRacket", rivalSwingInfo);
                }
                else
                {
                    // Out of allowed returns, the rival lets the ball pass and plays the swing
                    // scene alone as a visible miss; no hit follows, so the bounces score for the
                    // player.
                    while (IsTennisBallInSwingRange(rivalPlayerIndex) == true)
                        yield return null;

                    rivalPlayerSwingScenes[swingSceneIdx].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// When the ball reaches the player, it is frozen in mid-air and a guide effect loops along its
    /// path every 6 s. Touch is enabled, and the coroutine waits until a release in ControlInput
    /// clears isTutorial, then removes the guide.
    /// </summary>
    IEnumerator DoTutorial()
    {
        while (IsTennisBallInSwingRange(myPlayerIndex) == false)
            yield return null;

        tennisBall.rigidbody.velocity = Vector3.zero;
        tennisBall.rigidbody.angularVelocity = Vector3.zero;
        tennisBall.rigidbody.useGravity = false;
        tutorialInduceEff.SetActive(true);
        iTween.MoveTo(tutorialInduceEff, iTween.Hash("path", tutorialInduceEffPath.forms, "time", 6f, "looptype", "loop", "easetype", iTween.EaseType.linear));

        SetIsTouchEnable();

        while (isTutorial)
            yield return null;

        Destroy(tutorialInduceEff);
    }

    /// <summary>
    /// Solves s = v0 t + a t² / 2 for the later root. With v0 = 6, a = -9.8, s = -1: (-6 - sqrt(36
    /// + 19.6)) / -9.8 ≈ 1.37 s.
    /// </summary>
    float GetTennisBallBounceTime(float v0, float a, float s)
    {
        return (-v0 - Mathf.Sqrt(Mathf.Pow(v0, 2) + 2 * a * s)) / a;
    }

    /// <summary>
    /// Time to rise peakYPos - y under gravity, sqrt(h / (-g / 2)); h = 2 gives sqrt(2 / 4.9) ≈
    /// 0.64 s.
    /// </summary>
    float GetTennisBallPeakYPosTime(float peakYPos)
    {
        return Mathf.Sqrt((peakYPos - tennisBall.transform.position.y) / (Physics.gravity.y * -0.5f));
    }

    /// <summary>
    /// Drag-free projectile position after t seconds; matches the first flight because drag was
    /// zeroed before the hit.
    /// </summary>
    Vector3 GetTennisBallBouncePos(float t)
    {
        return tennisBall.transform.position + tennisBall.rigidbody.velocity * t + 0.5f * Physics.gravity * Mathf.Pow(t, 2);
    }

    void CallBackTennisBallBounce(GameObject go)
    {
        bounceSound.Play();

        tennisBallBouncedList.Add(go);
        // From the second bounce on, drag and angular drag each rise by 1 per bounce, so the ball
        // slows and settles.
        if (tennisBallBouncedList.Count > 1)
        {
            tennisBall.rigidbody.drag++;
            tennisBall.rigidbody.angularDrag++;
        }

        // After the game ends, bounces are still counted but no longer judged.
        if(gameState != GameState.End)
            StartCoroutine("CheckOffenceResultCoroutine");
    }

    void ResetTennisBallBounceData()
    {
        tennisBallBouncedList.Clear();
        tennisBall.rigidbody.drag = 0;
        tennisBall.rigidbody.angularDrag = 0;
    }

    void Swap<T>(ref T a, ref T b)
    {
        T temp = a;
        a = b;
        b = temp;
    }

    /// <summary>
    /// Doubles the ball's scale over the first half of the flight and shrinks it back over the
    /// second half, as a cue for height. It is named so CheckOffenceResultCoroutine can stop it on
    /// landing; afterwards size and collider radius are restored.
    /// </summary>
    IEnumerator ScaleTennisBall(float _time)
    {
        iTween.ScaleTo(tennisBall, iTween.Hash("scale", tennisBallOriginLocalScale * 2, "time", _time * 0.5f, "easetype", iTween.EaseType.linear, "name", "TennisBallScale", "looptype", "pingpong", "onupdate", "SetTennisBallSphereColliderRadius", "onupdateparams", tennisBall.GetComponent<SphereCollider>().radius, "onupdatetarget", gameObject));

        yield return new WaitForSeconds(_time);
        iTween.StopByName(tennisBall, "TennisBallScale");

        tennisBall.transform.localScale = tennisBallOriginLocalScale;
        tennisBall.GetComponent<SphereCollider>().radius = tennisBallOriginRadius;
    }

    void SetTennisBallSphereColliderRadius(float r)
    {
        // Divides by the current x scale so radius times scale, the collider's world radius under
        // uniform scale, stays at r while the ball grows.
        tennisBall.GetComponent<SphereCollider>().radius = r / tennisBall.transform.localScale.x;
    }

    /// <summary>
    /// Moves the real player by the dummy's offset through CharacterController.Move so it collides
    /// along the way, copies the dummy's rotation and drives the run animation by the stored speed.
    /// </summary>
    void MoveRealPlayer(int playerIdx)
    {
        Vector3 moveValue = playerDummys[playerIdx].transform.position - players[playerIdx].transform.position;
        players[playerIdx].GetComponent<CharacterController>().Move(moveValue);
        players[playerIdx].transform.rotation = playerDummys[playerIdx].transform.rotation;

        players[playerIdx].GetComponent<Animator>().SetFloat("Speed", playerMoveSpeeds[playerIdx]);
    }

    void OnCharMoveComplete(int playerIdx)
    {
        // Turns the player back to face the way its serve form does.
        players[playerIdx].transform.rotation = tennisCourtServeForms[playerIdx].transform.rotation;
    }

    void OnDestroy()
    {
        // Puts back the gravity saved in gravityOrigin, since Physics.gravity is global.
        Physics.gravity = gravityOrigin;
    }
}
