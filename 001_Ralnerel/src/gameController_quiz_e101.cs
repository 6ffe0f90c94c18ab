/*
 * Runs one touch-driven answer turn of a quiz scene in three modes: a shuffled-entry mode
 * (bRandomAlpha), a car-count mode (bRandomCar) and a fixed-answer mode judged against successObj.
 * Update polls touch input and three countdowns while their flags are set. After waitTime and then
 * nextTime without an answer, a wait dialog appears and a countdown starts, and when that
 * countdown also runs out, a wrong button is picked for the player. A press on a "Respawn"-tagged
 * button plays feedback, and the release judges the answer, which starts RandomChoiceRight or
 * RandomChoiceWrong. Those coroutines choose the two actors' picks, keep score in medalMgr, play
 * the effect animations and call ShowChoiceObject to lay out the three choices. Round state
 * (rQuizNum, rCnt, turnCnt) is read from mMgr and per-choice flags from sMgr.
 */
using UnityEngine;
using System.Collections;

public class gameController_quiz_e101 : MonoBehaviour
{

   /// <summary>
   /// Reused by InputListener for every press and release ray and its raycast result.
   /// </summary>
   Ray ray;
   RaycastHit hit;

   /// <summary>
   /// True while the final countdown runs, so Update calls TimeCheck_Last, which ends the turn as a
   /// wrong answer when limitTime3 drops below zero. CountActionStart sets it; every judged answer
   /// and every time-out clears it.
   /// </summary>
   bool bCtime = false;
   /// <summary>
   /// Set when a press lands on a tagged object, so later frames look for the release. It is
   /// cleared as soon as a release is seen, whether or not the release hits a button.
   /// </summary>
   bool bClick = false;
   /// <summary>
   /// When set, ShowChoiceObject puts questionMark in the centre slot instead of the player's
   /// choice; NextScene clears it.
   /// </summary>
   bool bTimeOver;	//시간 만료 체크	

   /// <summary>
   /// Three countdowns in seconds. limitTime starts from waitTime and runs while bTime is set,
   /// limitTime2 starts from nextTime and runs while bFtime is false, and limitTime3 starts from
   /// nextTime and runs while bCtime is set. Each is refilled only when it expires, so time used up
   /// in an answered turn is not given back.
   /// </summary>
   float limitTime;
   float limitTime2;
   float limitTime3;      

   /// <summary>
   /// Index of the last object shown by ShowCarQuiz, so carNum + 1 objects are visible. It also
   /// decides the correct button in car mode: button 0 when carNum is 2, button 1 when carNum is 0
   /// or 1.
   /// </summary>
   int carNum;
   /// <summary>
   /// Index of the player's choice. On a press in alpha mode it is the shuffled slot. After a
   /// release or a time-out it is the index into buttonObj, which ShowChoiceObject and
   /// RandomChoiceWrong index with.
   /// </summary>
   int hitNum;
   /// <summary>
   /// Object under the last press or release, or the button picked for the player on a time-out;
   /// the release check only runs while it is non-null.
   /// </summary>
   GameObject hitObj;

   /// <summary>
   /// Sent with MedalCheck to mMgr and with MedalCount to medalMgr on a correct touched answer.
   /// </summary>
   public int medalType;
   /// <summary>
   /// Key under which EngQuizResultCon saves whether a touched answer was right.
   /// </summary>
   public int quiz_ID;
   public medalManager_quiz_e101 medalMgr;
   public mainManager_quiz_e101 mMgr;
   public stateManager_quiz_e101 sMgr;

   /// <summary>
   /// Camera that touches are turned into rays through.
   /// </summary>
   public Camera cam;
   /// <summary>
   /// While true, Update runs InputListener; ClickEnable sets it and ClickDisable clears it.
   /// </summary>
   public bool bStart;
   /// <summary>
   /// While true, Update runs the first idle countdown; TimeCheck, ClickDisable and WaitFailAction
   /// clear it.
   /// </summary>
   public bool bTime;

   /// <summary>
   /// Inverted flag: while false, Update runs TimeCheck_Next. TimeCheck clears it to start the
   /// second countdown, and TimeCheck_Next or a judged answer sets it back.
   /// </summary>
   bool bFtime = true;

   /// <summary>
   /// Mode switches; when neither is set, the right answer is the object held in successObj.
   /// </summary>
   public bool bRandomCar;
   public bool bRandomAlpha;

   public Animator screenAni;

   /// <summary>
   /// Index of the correct answer in the fixed-answer mode, used against sMgr's flags and the
   /// random draws when choosing the actors' picks.
   /// </summary>
   public int successNum;

   /// <summary>
   /// The two actors' picks, indices into showObj: slot 0 is shown at showPos[0] and slot 1 at
   /// showPos[2], with the player's choice between them at showPos[1].
   /// </summary>
   int[] rChoiceNum = new int[2];

   /// <summary>
   /// buttonObj holds the touchable answers; showObj holds the objects ShowChoiceObject places
   /// after a result.
   /// </summary>
   public GameObject[] quizObj;
   public GameObject[] buttonObj;
   public GameObject[] showObj;

   public GameObject successObj;
   public GameObject[] countObj;
   public GameObject questionMark;

   public GameObject[] alphaCol;

   public GameObject[] allPos;
   public GameObject[] showPos;
   public GameObject[] buttonPos;

   /// <summary>
   /// In the result coroutines, successEff and failEff are indexed by screen slot: 0 goes with
   /// actor 0, 1 with the player and 2 with actor 1.
   /// </summary>
   public GameObject[] choiceEff;
   public GameObject[] successEff;
   public GameObject[] failEff;

   public GameObject quizDialog;
   public GameObject[] quizAlphaDialog;
   public GameObject[] successDialog;
   public GameObject[] failDialog;
   public GameObject[] waitFailDialog;
   public GameObject[] waitDialog;

   public GameObject[] resultAction;
   public GameObject successAction;
   public GameObject failAction;
   public GameObject[] actorSuccessAction;
   public GameObject[] actorFailAction;

   public GameObject countAction;
   public GameObject twinkleAction;

   public GameObject nextScene;

   public AudioSource clickSE;
   public AudioSource rightSE;
   public AudioSource wrongSE;

   /// <summary>
   /// Timings in seconds. waitTime runs before the first wait dialog and nextTime before the
   /// second, and nextTime again sets the countdown. delayTime runs before and during the result
   /// effects, and countTime separates the second dialog from the countdown. With the defaults and
   /// full countdowns, an idle player is timed out about 5 + 10 + 0.5 + 10 = 25.5 s after
   /// ClickEnable.
   /// </summary>
   public float waitTime = 5f;
   public float nextTime = 10f;
   public float delayTime = 0.5f;
   public float countTime = 0.5f;

   /// <summary>
   /// Fills the countdowns once from the inspector timings.
   /// </summary>
   void Start()
   {
      limitTime = waitTime;
      limitTime2 = nextTime;
      limitTime3 = nextTime;
   }

   /// <summary>
   /// The flags form a chain in which bTime leads to bFtime being false and that leads to bCtime,
   /// so normally only one countdown runs at a time.
   /// </summary>
   void Update()
   {
      if ( bStart )
      {
         InputListener( );
      }

      if ( bTime )
      {
         TimeCheck( );
      }

      if ( !bFtime )
      {
         TimeCheck_Next( );
      }

      if ( bCtime )
      {
         TimeCheck_Last( );
      }
   }

   /// <summary>
   /// In alpha mode shows the dialog for the current round's entry, rQuizNum[rCnt]; otherwise shows
   /// the single shared dialog.
   /// </summary>
   void QuizDialog( )
   {
      if ( bRandomAlpha )
      {
         quizAlphaDialog[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
      }
      else
      {
         quizDialog.SetActive( true );
      }
   }

   /// <summary>
   /// Shows the quiz object for the current round; rounds from index 4 on show nothing, matching
   /// the four entries AlphaRandomNum fills.
   /// </summary>
   void ShowTicoCousin( )
   {
      if ( mMgr.rCnt < 4 )
      {
         quizObj[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
      }
   }

   /// <summary>
   /// Draws carNum uniformly from 0 to quizObj.Length - 1 and shows objects 0 through carNum at the
   /// matching allPos spots. With three objects and carNum 1, objects 0 and 1 appear. Objects above
   /// carNum are left as they were.
   /// </summary>
   void ShowCarQuiz( )
   {
      carNum = Random.Range( 0 , quizObj.Length );
      for ( int cnt = 0 ; cnt <= carNum ; cnt++ )
      {
         quizObj[ cnt ].transform.position = allPos[ cnt ].transform.position;
         quizObj[ cnt ].SetActive( true );
      }
   }

   /// <summary>
   /// Fills rQuizNum[0..3] with a random order of 0..3 by rejection: a draw equal to any earlier
   /// entry is undone with i-- and drawn again. For example, draws of 3, 1, 1 leave the third slot
   /// to be redrawn until 0 or 2 comes up.
   /// </summary>
   void AlphaRandomNum( )
   {
      if ( bRandomAlpha )
      {	
         for ( int i = 0 ; i < 4 ; i++ )
         {
            mMgr.rQuizNum[ i ] = Random.Range( 0 , 4 );
            for ( int j = 0 ; j < i ; j++ )
            {
               if ( mMgr.rQuizNum[ i ] == mMgr.rQuizNum[ j ] )
               {
                  i--;
                  break;
               }
            }
         }
      }
   }

   /// <summary>
   /// Hides every button, then lays out this round's buttons, moving and reparenting each under its
   /// slot so it follows that slot afterwards. In rounds 0 and 1, buttonObj[rQuizNum[k]] goes to
   /// buttonPos[k]. In rounds 2 and 3, shuffled entry 0 is skipped and entry k goes to buttonPos[k
   /// - 1]. With four buttons and rQuizNum {2,0,3,1}, rounds 2 and 3 show buttons 0, 3 and 1 at
   /// positions 0, 1 and 2.
   /// </summary>
   void ShowAlphaButton( )
   {
      if ( mMgr.rCnt == 0 || mMgr.rCnt == 1 )
      {
         for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
         {
            buttonObj[ cnt ].SetActive( false );
         }
         for ( int cnt = 0 ; cnt < buttonPos.Length ; cnt++ )
         {
            buttonObj[ mMgr.rQuizNum[ cnt ] ].transform.position = buttonPos[ cnt ].transform.position;
            buttonObj[ mMgr.rQuizNum[ cnt ] ].transform.parent = buttonPos[ cnt ].transform;
            buttonObj[ mMgr.rQuizNum[ cnt ] ].SetActive( true );
         }
      }
      else if ( mMgr.rCnt == 2 || mMgr.rCnt == 3 )
      {
         for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
         {
            buttonObj[ cnt ].SetActive( false );
         }
         for ( int cnt = 1 ; cnt < buttonObj.Length ; cnt++ )
         {
            buttonObj[ mMgr.rQuizNum[ cnt ] ].transform.position = buttonPos[ cnt - 1 ].transform.position;
            buttonObj[ mMgr.rQuizNum[ cnt ] ].transform.parent = buttonPos[ cnt - 1 ].transform;
            buttonObj[ mMgr.rQuizNum[ cnt ] ].SetActive( true );
         }
      }
   }
	

   /// <summary>
   /// Handles touch in two phases. A press on a tagged object starts feedback and stops the
   /// countdown. The release then judges the answer by whatever is under the finger at that moment,
   /// so sliding onto another tagged button before lifting changes the answer.
   /// </summary>
   void InputListener()
   {
      if ( SHGameBase.GetTouch( cam , out ray ) )
      {
         // Only objects tagged "Respawn" within 100 units count; a touch anywhere else does
         // nothing.
         if ( Physics.Raycast( ray , out hit , 100f ) && hit.transform.gameObject.tag == "Respawn" )
         {
            clickSE.Play( );
            hitObj = hit.transform.gameObject;		//누른 오브젝트
            // At press time hitNum is the shuffled slot holding the pressed button, not its
            // buttonObj index; if nothing matches, hitNum keeps its previous value.
            if ( bRandomAlpha )
            {
               for ( int cnt = 0 ; cnt < mMgr.rQuizNum.Length ; cnt++ )
               {
                  if ( hitObj == buttonObj[ mMgr.rQuizNum[ cnt ] ] )
                  {
                     hitNum = cnt;
                  }
               }
            }
            else
            {
               for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
               {
                  if ( hitObj == buttonObj[ cnt ] )
                  {
                     hitNum = cnt;
                  }
               }
            }
            if ( hitObj != null )
            {
               // Press feedback differs by mode: car mode animates the pressed object itself,
               // alpha mode lights the effect of the slot the button occupies, and the fixed mode
               // lights choiceEff[hitNum]. DontRequireReceiver means nothing happens if no
               // component handles the message.
               if ( bRandomCar )
               {
                  hitObj.SendMessage( "ActionStart" , SendMessageOptions.DontRequireReceiver );
               }
               else if ( bRandomAlpha )
               {
                  // This slot-to-effect mapping mirrors ShowAlphaButton's layout.
                  if ( mMgr.rCnt == 0 || mMgr.rCnt == 1 )
                  {
                     for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
                     {
                        if ( hitObj == buttonObj[ mMgr.rQuizNum[ cnt ] ] )
                        {
                           choiceEff[ cnt ].SendMessage( "ActionStart" , SendMessageOptions.DontRequireReceiver );
                        }
                     }
                  }
                  else if ( mMgr.rCnt == 2 || mMgr.rCnt == 3 )
                  {
                     // In rounds 2 and 3 the layout starts at shuffled entry 1, so entry k lights
                     // choiceEff[k - 1].
                     for ( int cnt = 1 ; cnt < buttonObj.Length ; cnt++ )
                     {
                        if ( hitObj == buttonObj[ mMgr.rQuizNum[ cnt ] ] )
                        {
                           choiceEff[ cnt - 1 ].SendMessage( "ActionStart" , SendMessageOptions.DontRequireReceiver );
                        }
                     }
                  }
               }
               else
               {
                  choiceEff[ hitNum ].SendMessage( "ActionStart" , SendMessageOptions.DontRequireReceiver );
               }
               // Any press on a tagged object stops and hides the countdown before the answer is
               // known. bCtime stays set until the release is judged, so TimeCheck_Last can still
               // time the turn out in between.
               countAction.SendMessage( "EndCutscene" , SendMessageOptions.DontRequireReceiver );
               countAction.SetActive( false );
               for ( int cnt = 0 ; cnt < countObj.Length ; cnt++ )
               {
                  countObj[ cnt ].SetActive( false );
               }
               bClick = true;
            }
         }
      }
      else if ( hitObj != null && bClick )
      {
         // Runs only in frames without a new press, while a press is pending.
         if ( SHGameBase.GetTouchRelease( cam , out ray ) )
         {
            // The pending press is dropped even if the release misses every tagged object, so the
            // player must press again.
            bClick = false;
            if ( Physics.Raycast( ray , out hit , 100f ) && hit.transform.gameObject.tag == "Respawn" )
            {
               hitObj = hit.transform.gameObject;		//누른 오브젝트. 정답여부 체크
               if ( bRandomAlpha )
               {
                  // After a release, hitNum becomes the plain buttonObj index, which
                  // ShowChoiceObject and the result coroutines index with.
                  for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
                  {
                     if ( hit.transform.gameObject == buttonObj[ cnt ] )
                     {
                        hitNum = cnt;
                     }
                  }

                  // Alpha answers are compared by object name against the button for the current
                  // round's entry, rQuizNum[rCnt].
                  if ( hitObj.name == buttonObj[ mMgr.rQuizNum[ mMgr.rCnt ] ].name )
                  {
                     // On a correct answer, turnCnt is counted before RandomChoiceRight starts.
                     // ClickDisable stops input and the first timer, bFtime = true and bCtime =
                     // false stop the other two countdowns, and the medal and result are recorded.
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt++;
                     mMgr.SendMessage( "MedalCheck" , medalType );
                     // Coroutines are started by name, so renaming RandomChoiceRight or
                     // RandomChoiceWrong breaks these calls without a compile error.
                     StartCoroutine( "RandomChoiceRight" );
                     successAction.SetActive( true );
                     successDialog[ Random.Range( 0 , successDialog.Length ) ].SetActive( true );
                     ClickDisable( );
                     bFtime = true;
                     bCtime = false;
                     medalMgr.SendMessage( "MedalCount" , medalType );

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , true );
                  }
                  else
                  {
                     // A wrong answer takes the same steps without the medal messages, and the
                     // fail dialog matches the current round's entry.
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt++;
                     StartCoroutine( "RandomChoiceWrong" );
                     failAction.SetActive( true );
                     failDialog[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
                     ClickDisable( );
                     bCtime = false;
                     bFtime = true;

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , false );
                  }
               }
               else if ( bRandomCar )
               {
                  // && binds tighter than ||, so button 0 is right when carNum is 2 and button 1
                  // is right when carNum is 0 or 1. For example, carNum 0 with button 1 released
                  // counts as correct.
                  if ( carNum == 2 && hitObj == buttonObj[ 0 ] || carNum == 0 && hitObj == buttonObj[ 1 ] || carNum == 1 && hitObj == buttonObj[ 1 ] )
                  {
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt += 1;
                     mMgr.SendMessage( "MedalCheck" , medalType );
                     StartCoroutine( "RandomChoiceRight" );
                     successAction.SetActive( true );
                     successDialog[ Random.Range( 0 , successDialog.Length ) ].SetActive( true );
                     ClickDisable( );
                     bCtime = false;
                     bFtime = true;
                     medalMgr.SendMessage( "MedalCount" , medalType );

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , true );
                  }
                  else
                  {
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt++;
                     StartCoroutine( "RandomChoiceWrong" );
                     failAction.SetActive( true );
                     // Fail dialogs are crossed with buttons: button 0 shows failDialog[1] and
                     // button 1 shows failDialog[0]; any other tagged object shows none.
                     if ( hitObj == buttonObj[ 0 ] )
                     {
                        failDialog[ 1 ].SetActive( true );
                     }
                     else if ( hitObj == buttonObj[ 1 ] )
                     {
                        failDialog[ 0 ].SetActive( true );
                     }
                     ClickDisable( );
                     bCtime = false;
                     bFtime = true;

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , false );
                  }
               }
               else
               {
                  if ( hitObj == successObj ) //정답 맞았을경우
                  {
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt += 1;
                     mMgr.SendMessage( "MedalCheck" , medalType );
                     StartCoroutine( "RandomChoiceRight" );
                     successAction.SetActive( true );
                     successDialog[ Random.Range( 0 , successDialog.Length ) ].SetActive( true );
                     ClickDisable( );
                     bCtime = false;
                     bFtime = true;
                     medalMgr.SendMessage( "MedalCount" , medalType );

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , true );
                  }
                  else
                  {
                     twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
                     mMgr.turnCnt++;
                     StartCoroutine( "RandomChoiceWrong" );
                     failAction.SetActive( true );
                     // The fixed mode picks one fail dialog at random.
                     failDialog[ Random.Range( 0 , failDialog.Length ) ].SetActive( true );
                     ClickDisable( );
                     bCtime = false;
                     bFtime = true;

                     //결과 저장
                     EngQuizResultCon.SaveQuizResult( quiz_ID , false );
                  }
               }
            }
         }
      }
   }

   /// <summary>
   /// Lays out three choices: showPos[1] gets the player's choice (or questionMark after a
   /// time-out), and showPos[0] and showPos[2] get the other two. Car mode places fixed objects by
   /// hitNum. The other modes read rChoiceNum, so the result coroutines fill it before calling
   /// this.
   /// </summary>
   void ShowChoiceObject()
   {		
      if ( bRandomCar ) 
      {
         // For a correct car answer, the chosen object goes in the centre and the flanking objects
         // are a fixed pair: 1 and 3 when hitNum is 0, otherwise 0 and 2.
         if ( carNum == 2 && hitObj == buttonObj[ 0 ] || carNum == 0 && hitObj == buttonObj[ 1 ] || carNum == 1 && hitObj == buttonObj[ 1 ] )
         {
            showObj[ hitNum ].transform.position = showPos[ 1 ].transform.position;
            showObj[ hitNum ].SetActive( true );
            if ( hitNum == 0 )
            {
               showObj[ 1 ].transform.position = showPos[ 0 ].transform.position;
               showObj[ 1 ].SetActive( true );

               showObj[ 3 ].transform.position = showPos[ 2 ].transform.position;
               showObj[ 3 ].SetActive( true );
            }
            else
            {
               showObj[ 0 ].transform.position = showPos[ 0 ].transform.position;
               showObj[ 0 ].SetActive( true );

               showObj[ 2 ].transform.position = showPos[ 2 ].transform.position;
               showObj[ 2 ].SetActive( true );
            }
         }
         else
         {
            // For a wrong car answer, the pick or question mark goes in the centre, and either
            // value of hitNum puts showObj[3] on the left and showObj[2] on the right.
            if ( !bTimeOver )
            {
               showObj[ hitNum ].transform.position = showPos[ 1 ].transform.position;
               showObj[ hitNum ].SetActive( true );
            }
            else
            {
               questionMark.transform.position = showPos[ 1 ].transform.position;
               questionMark.SetActive( true );
            }
            if ( hitNum == 0 )
            {
               showObj[ 3 ].transform.position = showPos[ 0 ].transform.position;
               showObj[ 3 ].SetActive( true );
               showObj[ 2 ].transform.position = showPos[ 2 ].transform.position;
               showObj[ 2 ].SetActive( true );
            }
            else
            {
               showObj[ 3 ].transform.position = showPos[ 0 ].transform.position;
               showObj[ 3 ].SetActive( true );
               showObj[ 2 ].transform.position = showPos[ 2 ].transform.position;
               showObj[ 2 ].SetActive( true );
            }
         }
      }
      else
      {
         if ( !bTimeOver )
         {
            showObj[ hitNum ].transform.position = showPos[ 1 ].transform.position;
            showObj[ hitNum ].SetActive( true );
         }
         else
         {
            questionMark.transform.position = showPos[ 1 ].transform.position;
            questionMark.SetActive( true );
         }
         // Here rChoiceNum entries index showObj; they were drawn from 0 to buttonObj.Length - 1.
         showObj[ rChoiceNum[ 0 ] ].transform.position = showPos[ 0 ].transform.position;
         showObj[ rChoiceNum[ 0 ] ].SetActive( true );
         showObj[ rChoiceNum[ 1 ] ].transform.position = showPos[ 2 ].transform.position;
         showObj[ rChoiceNum[ 1 ] ].SetActive( true );		   
      }
   }

   /// <summary>
   /// Reacts to a correct answer after delayTime. It counts a user win and gives both actors wrong
   /// picks. It then lays out the choices and plays the centre success effect with fail effects in
   /// slots 0 and 2 for delayTime seconds.
   /// </summary>
   IEnumerator RandomChoiceRight()
   {
      yield return new WaitForSeconds( delayTime );

      rightSE.Play( );
      // userWinCnt counts the player's correct answers; the actors' wins are counted in
      // actorWinCnt by RandomChoiceWrong.
      medalMgr.userWinCnt++;

      screenAni.SetBool( "Action" , true );
      screenAni.SetInteger( "state" , 1 );
		// Car mode puts the other button's index in both slots: 1 when the player chose 0,
		// otherwise 0. Car-mode ShowChoiceObject lays out by hitNum instead.
		if(bRandomCar){
			if(hitNum == 0)
			{
				rChoiceNum[ 0 ] = 1;
				rChoiceNum[ 1 ] = 1;
			}
			else
			{					
				rChoiceNum[ 0 ] = 0;
				rChoiceNum[ 1 ] = 0;
			}
		}
      else if ( bRandomAlpha )
      {
         // Marking the answer as both right and chosen excludes it from the draws below, so each
         // actor gets a distinct wrong entry. With four buttons and the answer at 2, the draws
         // come from {0, 1, 3}.
         sMgr.bRight[ mMgr.rQuizNum[ mMgr.rCnt ] ] = true;
         sMgr.bChoice[ mMgr.rQuizNum[ mMgr.rCnt ] ] = true;
         bool isLoop = true;
         int wCnt = 0;
         for ( int cnt = 0 ; cnt < rChoiceNum.Length ; cnt++ )
         {						
            // Rejection sampling capped at about 1000 draws per slot; if the cap is hit, the slot
            // keeps its previous value.
            while ( isLoop )
            {
               int rand = Random.Range( 0 , buttonObj.Length );
               if ( sMgr.bRight[ rand ] == false && sMgr.bChoice[ rand ] == false )
               {
                  rChoiceNum[ cnt ] = rand;
                  sMgr.bChoice[ rand ] = true;
                  isLoop = false;
                  break;
               }
               wCnt++;
               if ( wCnt > 1000 )
               {
                  break;
               }
            }
            isLoop = true;
            wCnt = 0;
         }
         // Clears the first four entries of the shared sMgr flags for the next turn, so those
         // arrays need at least four entries.
         for ( int cnt = 0 ; cnt < 4 ; cnt++ )
         {
            sMgr.bChoice[ cnt ] = false;
            sMgr.bArr[ cnt ] = false;
            sMgr.bRight[ cnt ] = false;
         }
      }
      else
      {
         sMgr.bRight[ successNum ] = true;
         sMgr.bChoice[ successNum ] = true;
         bool isLoop = true;
         int wCnt = 0;
         for ( int cnt = 0 ; cnt < rChoiceNum.Length ; cnt++ )
         {						
            while ( isLoop )
            {
               int rand = Random.Range( 0 , buttonObj.Length );
               if ( sMgr.bRight[ rand ] == false && sMgr.bChoice[ rand ] == false )
               {
                  rChoiceNum[ cnt ] = rand;
                  sMgr.bChoice[ rand ] = true;
                  isLoop = false;
                  break;
               }
               wCnt++;
               if ( wCnt > 1000 )
               {
                  break;
               }
            }
            isLoop = true;
            wCnt = 0;
         }
         for ( int cnt = 0 ; cnt < 4 ; cnt++ )
         {
            sMgr.bChoice[ cnt ] = false;
            sMgr.bArr[ cnt ] = false;
            sMgr.bRight[ cnt ] = false;
         }
      }
      ShowChoiceObject( );

      // In alpha mode, sends ActionStop to the answered button.
      if ( bRandomAlpha ) 
      {
         hitObj.SendMessage( "ActionStop" , SendMessageOptions.DontRequireReceiver );
      }

      // Both actors' fail actions are shown, since neither actor picked the answer.
      actorFailAction[ 0 ].SetActive( true );
      actorFailAction[ 1 ].SetActive( true );
      successEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
      successEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
      failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
      failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
      failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
      failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
      yield return new WaitForSeconds( delayTime );
      successEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
      failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
      failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
      screenAni.SetBool( "Action" , false );
   }

   /// <summary>
   /// Reacts to a wrong or timed-out answer after delayTime. Exactly one actor wins and gains an
   /// actorWinCnt point, with the success effect in its slot (0 for actor 0, 2 for actor 1) and
   /// fail effects elsewhere. The caller has already raised turnCnt. While turnCnt is below 6 the
   /// winner follows the picks; from 6 on, the actor ahead in actorWinCnt wins, and ties go to
   /// actor 1.
   /// </summary>
   IEnumerator RandomChoiceWrong()
   {
      yield return new WaitForSeconds( delayTime );
		
      wrongSE.Play( );
		
      if ( bRandomCar )
      {
         // Draws a random order of 0 and 1 by rejection, as AlphaRandomNum does.
         for ( int cnt = 0 ; cnt < 2 ; cnt++ )
         {
            rChoiceNum[ cnt ] = Random.Range( 0 , 2 );
            for ( int cnt2 = 0 ; cnt2 < cnt ; cnt2++ )
            {
               if ( rChoiceNum[ cnt ] == rChoiceNum[ cnt2 ] )
               {
                  cnt--;
                  break;
               }		
            }
         }
         // Car mode names the winner by hitNum: the actorWinCnt entry at the player's index gains
         // a point, and hitNum 0 shows actor 0 as the winner, while any other value shows actor 1.
         if ( mMgr.turnCnt < 6 )
         {
            medalMgr.actorWinCnt[ hitNum ]++;
            if ( hitNum == 0 )
            {
               actorSuccessAction[ 0 ].SetActive( true );
               actorFailAction[ 1 ].SetActive( true );
               successEff[ hitNum ].GetComponent<Animator>( ).SetBool( "Action" , true );
               successEff[ hitNum ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
               failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               screenAni.SetBool( "Action" , true );
               screenAni.SetInteger( "state" , 2 );
               ShowChoiceObject( );
               yield return new WaitForSeconds( delayTime );
               successEff[ hitNum ].GetComponent<Animator>( ).SetBool( "Action" , false );
               failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               screenAni.SetBool( "Action" , false );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            }
            else
            {
               actorSuccessAction[ 1 ].SetActive( true );
               actorFailAction[ 0 ].SetActive( true );
               successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
               failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               screenAni.SetBool( "Action" , true );
               screenAni.SetInteger( "state" , 2 );
               ShowChoiceObject( );
               yield return new WaitForSeconds( delayTime );
               successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               screenAni.SetBool( "Action" , false );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            }
         }
         else if ( medalMgr.actorWinCnt[ 0 ] > medalMgr.actorWinCnt[ 1 ] )
         {
            // From turnCnt 6 on the leader keeps winning; on a tie the else branch gives actor 1
            // the point.
            medalMgr.actorWinCnt[ 0 ] += 1;
            actorSuccessAction[ 0 ].SetActive( true );
            actorFailAction[ 1 ].SetActive( true );
            successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            successEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
            failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            screenAni.SetBool( "Action" , true );
            screenAni.SetInteger( "state" , 2 );
            ShowChoiceObject( );
            yield return new WaitForSeconds( delayTime );
            successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            screenAni.SetBool( "Action" , false );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
         }
         else
         {
            medalMgr.actorWinCnt[ 1 ] += 1;
            actorSuccessAction[ 1 ].SetActive( true );
            actorFailAction[ 0 ].SetActive( true );
            successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
            failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            screenAni.SetBool( "Action" , true );
            screenAni.SetInteger( "state" , 2 );
            ShowChoiceObject( );
            yield return new WaitForSeconds( delayTime );
            successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            screenAni.SetBool( "Action" , false );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
         }
      }
      else if ( bRandomAlpha )
      {
         // The player's pick is marked chosen so the actors never repeat it. The do-loop redraws
         // both slots until one holds the answer, and chosen flags persist between passes, so each
         // pass narrows the pool. With four buttons, player 0 and answer 3, pass one may draw 1
         // and 2. Pass two can then only draw 3 into slot 0, and slot 1 keeps 2 after its cap.
         sMgr.bChoice[ hitNum ] = true;
         bool isLoop = true;
         int wCnt = 0;
         do
         {
            for ( int cnt = 0 ; cnt < rChoiceNum.Length ; cnt++ )
            {						
               while ( isLoop )
               {
                  int rand = Random.Range( 0 , buttonObj.Length );
                  if ( sMgr.bRight[ rand ] == false && sMgr.bChoice[ rand ] == false )
                  {
                     if ( rand == mMgr.rQuizNum[ mMgr.rCnt ] )
                     {
                        sMgr.bRight[ rand ] = true;
                     }
                     rChoiceNum[ cnt ] = rand;
                     sMgr.bChoice[ rand ] = true;
                     isLoop = false;
                     break;
                  }
                  wCnt++;
                  if ( wCnt > 1000 )
                  {
                     break;
                  }
               }
               isLoop = true;
               wCnt = 0;
            }
         }
         while ( sMgr.bRight[ rChoiceNum[ 0 ] ] == false && sMgr.bRight[ rChoiceNum[ 1 ] ] == false );
         for ( int cnt = 0 ; cnt < 4 ; cnt++ )
         {
            sMgr.bChoice[ cnt ] = false;
            sMgr.bArr[ cnt ] = false;
            sMgr.bRight[ cnt ] = false;
         }
         // While turnCnt is below 6, the slot that drew the answer decides the winner: slot 0
         // gives actor 0 the point, otherwise actor 1 gets it.
         if ( mMgr.turnCnt < 6 )
         {
            if ( rChoiceNum[ 0 ] == mMgr.rQuizNum[ mMgr.rCnt ] )
            {
               medalMgr.actorWinCnt[ 0 ] += 1;
               actorSuccessAction[ 0 ].SetActive( true );
               actorFailAction[ 1 ].SetActive( true );
               successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               successEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
               failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               screenAni.SetBool( "Action" , true );
               screenAni.SetInteger( "state" , 2 );
               ShowChoiceObject( );
               yield return new WaitForSeconds( delayTime );
               successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               screenAni.SetBool( "Action" , false );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            }
            else
            {
               medalMgr.actorWinCnt[ 1 ] += 1;
               actorSuccessAction[ 1 ].SetActive( true );
               actorFailAction[ 0 ].SetActive( true );
               successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
               failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
               failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
               screenAni.SetBool( "Action" , true );
               screenAni.SetInteger( "state" , 2 );
               ShowChoiceObject( );
               yield return new WaitForSeconds( delayTime );
               successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
               screenAni.SetBool( "Action" , false );
               failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            }
         }
         else if ( medalMgr.actorWinCnt[ 0 ] > medalMgr.actorWinCnt[ 1 ] )
         {
            // Moves the answer into slot 0 so the shown choices match actor 0 winning.
            if ( rChoiceNum[ 1 ] == mMgr.rQuizNum[ mMgr.rCnt ] )
            {
               int temp = rChoiceNum[ 0 ];
               rChoiceNum[ 0 ] = rChoiceNum[ 1 ];
               rChoiceNum[ 1 ] = temp;
            }
            medalMgr.actorWinCnt[ 0 ] += 1;
            actorSuccessAction[ 0 ].SetActive( true );
            actorFailAction[ 1 ].SetActive( true );
            successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            successEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
            failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            screenAni.SetBool( "Action" , true );
            screenAni.SetInteger( "state" , 2 );
            ShowChoiceObject( );
            yield return new WaitForSeconds( delayTime );
            successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            screenAni.SetBool( "Action" , false );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
         }
         else
         {
            // Moves the answer into slot 1 so the shown choices match actor 1 winning.
            if ( rChoiceNum[ 0 ] == mMgr.rQuizNum[ mMgr.rCnt ] )
            {
               int temp = rChoiceNum[ 0 ];
               rChoiceNum[ 0 ] = rChoiceNum[ 1 ];
               rChoiceNum[ 1 ] = temp;
            }
            medalMgr.actorWinCnt[ 1 ] += 1;
            actorSuccessAction[ 1 ].SetActive( true );
            actorFailAction[ 0 ].SetActive( true );
            successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
            failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
            failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
            screenAni.SetBool( "Action" , true );
            screenAni.SetInteger( "state" , 2 );
            ShowChoiceObject( );
            yield return new WaitForSeconds( delayTime );
            successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , false );
            screenAni.SetBool( "Action" , false );
            failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , false );
         }
      }
      else
      {
         // Draws the same way as the alpha branch, against successNum. Here the winner and effects
         // are set inside the draw as soon as the right entry comes up; while turnCnt is below 6,
         // slot cnt names the winning actor.
         sMgr.bChoice[ hitNum ] = true;
         bool isLoop = true;
         int wCnt = 0;
         do
         {
            for ( int cnt = 0 ; cnt < rChoiceNum.Length ; cnt++ )
            {						
               while ( isLoop )
               {
                  int rand = Random.Range( 0 , buttonObj.Length );
                  if ( sMgr.bRight[ rand ] == false && sMgr.bChoice[ rand ] == false )
                  {
                     rChoiceNum[ cnt ] = rand;
                     if ( rand == successNum )
                     {
                        sMgr.bRight[ rand ] = true;
                        if ( mMgr.turnCnt < 6 )
                        {
                           medalMgr.actorWinCnt[ cnt ]++;
                           if ( cnt == 0 )
                           {
                              actorSuccessAction[ 0 ].SetActive( true );
                              actorFailAction[ 1 ].SetActive( true );
                              successEff[ cnt ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              successEff[ cnt ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
                              failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                              failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                              screenAni.SetBool( "Action" , true );
                              screenAni.SetInteger( "state" , 2 );
                           }
                           else
                           {
                              actorSuccessAction[ 1 ].SetActive( true );
                              actorFailAction[ 0 ].SetActive( true );
                              successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
                              failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                              failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                              failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                              screenAni.SetBool( "Action" , true );
                              screenAni.SetInteger( "state" , 2 );
                           }
                        }
                        else if ( medalMgr.actorWinCnt[ 0 ] > medalMgr.actorWinCnt[ 1 ] )
                        {
                           // From turnCnt 6 on the point goes to the leader, with ties to actor 1,
                           // whichever slot drew the answer.
                           medalMgr.actorWinCnt[ 0 ]++;
                           actorSuccessAction[ 0 ].SetActive( true );
                           actorFailAction[ 1 ].SetActive( true );
                           successEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           successEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
                           failEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           failEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                           failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                           screenAni.SetBool( "Action" , true );
                           screenAni.SetInteger( "state" , 2 );
                        }
                        else
                        {
                           medalMgr.actorWinCnt[ 1 ]++;
                           actorSuccessAction[ 1 ].SetActive( true );
                           actorFailAction[ 0 ].SetActive( true );
                           successEff[ 2 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           successEff[ 2 ].GetComponent<Animator>( ).SetInteger( "state" , 1 );
                           failEff[ 0 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           failEff[ 0 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                           failEff[ 1 ].GetComponent<Animator>( ).SetBool( "Action" , true );
                           failEff[ 1 ].GetComponent<Animator>( ).SetInteger( "state" , 2 );
                           screenAni.SetBool( "Action" , true );
                           screenAni.SetInteger( "state" , 2 );
                        }
                     }
                     sMgr.bChoice[ rand ] = true;
                     isLoop = false;
                     break;
                  }
                  wCnt++;
                  if ( wCnt > 1000 )
                  {
                     break;
                  }
               }
               isLoop = true;
               wCnt = 0;
            }
         }
         while ( sMgr.bRight[ rChoiceNum [ 0] ] == false && sMgr.bRight[ rChoiceNum[ 1 ] ] == false );
         // The flags are cleared only after the loop, because the loop's exit test reads them.
         for ( int cnt = 0 ; cnt < 4 ; cnt++ )
         {
            sMgr.bChoice[ cnt ] = false;
            sMgr.bArr[ cnt ] = false;
            sMgr.bRight[ cnt ] = false;
         }

         ShowChoiceObject( );

         yield return new WaitForSeconds( delayTime );
         // Clears every effect's Action flag; failEff must be at least as long as successEff.
         for ( int cnt = 0 ; cnt < successEff.Length ; cnt++ )
         {
            successEff[ cnt ].GetComponent<Animator>( ).SetBool( "Action" , false );
            failEff[ cnt ].GetComponent<Animator>( ).SetBool( "Action" , false );
         }
         screenAni.SetBool( "Action" , false );
      }
   }

   void ActivateSuccessButton()
   {
   }

   /// <summary>
   /// Shows the result object for the current round's entry.
   /// </summary>
   void ResultAction()
   {
      resultAction[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
   }

   /// <summary>
   /// Ends this round. It clears the time-out flag, hides every button and moves alpha mode to the
   /// next entry. It then activates nextScene and deactivates this object, which stops its Update
   /// calls and running coroutines.
   /// </summary>
   void NextScene()
   {
      bTimeOver = false;
      for ( int cnt = 0 ; cnt < buttonObj.Length ; cnt++ )
      {
         buttonObj[ cnt ].SetActive( false );
      }
      if ( bRandomAlpha )
      {
         mMgr.rCnt++;
      }
      nextScene.SetActive( true );
      this.gameObject.SetActive( false );
   }

   /// <summary>
   /// First idle stage: after waitTime without an answer it shows a wait dialog (the current
   /// entry's in alpha mode, a random one otherwise). It then hands over to TimeCheck_Next by
   /// clearing bFtime and stops itself.
   /// </summary>
   void TimeCheck()
   {
      limitTime -= Time.deltaTime;
      if ( bTime && limitTime < 0 )
      {
         limitTime = waitTime;
         if ( bRandomAlpha )
         {
            waitDialog[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
         }
         else
         {
            waitDialog[ Random.Range( 0 , waitDialog.Length ) ].SetActive( true );
         }
         bFtime = false;
         bTime = false;
      }
   }

   /// <summary>
   /// Second idle stage: after nextTime more it shows another wait dialog and schedules
   /// CountActionStart countTime seconds later. Setting bFtime first keeps this from firing twice.
   /// </summary>
   void TimeCheck_Next()
   {
      limitTime2 -= Time.deltaTime;
      if ( !bFtime && limitTime2 < 0 )
      {
         bFtime = true;
         limitTime2 = nextTime;
         if ( bRandomAlpha )
         {
            waitDialog[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
         }
         else
         {
            waitDialog[ Random.Range( 0 , waitDialog.Length ) ].SetActive( true );
         }
         // Invoke takes the method name as a string, so CountActionStart must keep its name.
         Invoke( "CountActionStart" , countTime );
      }
   }

   /// <summary>
   /// Final stage: when the countdown runs out, it marks the time-out, stops input and answers
   /// wrongly on the player's behalf through WaitFailAction.
   /// </summary>
   void TimeCheck_Last()
   {
      limitTime3 -= Time.deltaTime;
      if ( bCtime && limitTime3 < 0 )
      {
         bTimeOver = true;
         bCtime = false;
         limitTime3 = nextTime;
         ClickDisable( );
         WaitFailAction( );
      }
   }

   /// <summary>
   /// Starts the final countdown: bCtime lets TimeCheck_Last run, countAction plays if assigned,
   /// and twinkleAction is told to start.
   /// </summary>
   void CountActionStart()
   {
      bCtime = true;
      if ( bCtime )
      {
         if ( countAction != null )
         {
            countAction.SetActive( true );
         }
      }
      twinkleAction.SendMessage( "TwinkleStart" , SendMessageOptions.DontRequireReceiver );
		
   }

   /// <summary>
   /// Treats a time-out as a wrong answer. It counts the turn, picks a random wrong button as the
   /// player's choice, shows a wait-fail dialog and runs RandomChoiceWrong. bTimeOver, already set,
   /// makes the centre slot show questionMark. No result is passed to EngQuizResultCon on this
   /// path.
   /// </summary>
   void WaitFailAction()
   {
      bTime = false;
      twinkleAction.SendMessage( "TwinkleStop" , SendMessageOptions.DontRequireReceiver );
      mMgr.turnCnt++;
      bool isLoop = true;
      int cnt = 0;
      if ( bRandomAlpha )
      {
         while ( isLoop )
         {
            int rand = Random.Range( 0 , buttonObj.Length );
            // Accepts any button except the current entry's; if the draw cap is hit, hitObj and
            // hitNum keep their earlier values.
            if ( buttonObj[ rand ] != buttonObj[ mMgr.rQuizNum[ mMgr.rCnt ] ] )
            {
               hitObj = buttonObj[ rand ];
               hitNum = rand;
               isLoop = false;
               break;
            }
            cnt++;
            if ( cnt > 1000 )
            {
               break;
            }
         }
      }
      else if ( bRandomCar )
      {
         while ( isLoop )
         {
            int rand = Random.Range( 0 , buttonObj.Length );
            // Applies the car rule from InputListener in reverse, accepting any button that is not
            // the right one for carNum.
            if ( carNum == 2 && buttonObj[ rand ] != buttonObj[ 0 ] || carNum == 0 && buttonObj[ rand ] != buttonObj[ 1 ] || carNum == 1 && buttonObj[ rand ] != buttonObj[ 1 ] )
            {
               hitObj = buttonObj[ rand ];
               hitNum = rand;
               isLoop = false;
               break;
            }
            cnt++;
            if ( cnt > 1000 )
            {
               break;
            }
         }
      }
      else
      {
         while ( isLoop )
         {
            int rand = Random.Range( 0 , buttonObj.Length );
            if ( buttonObj[ rand ] != successObj )
            {
               hitObj = buttonObj[ rand ];
               hitNum = rand;
               isLoop = false;
               break;
            }
            cnt++;
            if ( cnt > 1000 )
            {
               break;
            }
         }
      }
      if ( bRandomAlpha )
      {
         // Each dialog lookup is skipped when waitFailDialog is empty.
         if ( waitFailDialog.Length != 0 )
         {
            waitFailDialog[ mMgr.rQuizNum[ mMgr.rCnt ] ].SetActive( true );
         }
      }
      else if ( bRandomCar ) 
      {
         if ( hitObj == buttonObj[ 0 ] )
         {
            if ( waitFailDialog.Length != 0 )
            {
               waitFailDialog[ 1 ].SetActive( true );
            }
         }
         else if ( hitObj == buttonObj[ 1 ] )
         {
            if ( waitFailDialog.Length != 0 )
            {
               waitFailDialog[ 0 ].SetActive( true );
            }
         }
      }
      else
      {
         if ( waitFailDialog.Length != 0 )
         {
            waitFailDialog[ Random.Range( 0 , waitFailDialog.Length ) ].SetActive( true );
         }
         // The fixed mode then replaces the random pick with button 2 as the player's choice.
         hitObj = buttonObj[ 2 ];
         hitNum = 2;
      }
      StartCoroutine( "RandomChoiceWrong" );
      failAction.SetActive( true );
   }

   /// <summary>
   /// Turns on input polling and the first idle countdown together.
   /// </summary>
   void ClickEnable()
   {	//터치 on
      bStart = true;
      bTime = true;
   }

   /// <summary>
   /// Turns both off; it runs whenever an answer is judged or time runs out.
   /// </summary>
   void ClickDisable()
   {	//터치 off
      bStart = false;
      bTime = false;				
   }
		
		
		
}
