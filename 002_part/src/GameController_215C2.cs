/*
 * Runs a color-matching round in which a shuffled letter must be dragged onto the nest of a
 * shuffled color. Start hides the touch controller, builds the random orders, shows the guide,
 * sends the letters to their base positions and asks the first question two seconds later. An
 * outside drag controller then calls HitObject on grab, DragObject while moving and ActionObject
 * on release, and these share the grabbed object in hitObject. completeCount indexes both shuffled
 * orders, so it picks the letter and color of the current round. NextQuestion advances it until
 * every nest has had a round, then End runs.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GameController_215C2 : MonoBehaviour
{
	public GameController_215C2 ()
	{
		// The order here fixes what each index means (0 blue, 1 red, 2 yellow), and nestPosition,
		// nest, dialogFail and the success arrays are read with the same index, so they must be
		// filled in the inspector in this order.
		this.nestColor = new UnityScript.Lang.Array(new object[]{"blue", "red", "yellow"});
		// Largest distance in world units at which a letter counts as on a nest; distance()
		// accepts it inclusively, so exactly 0.3 still matches.
		this.goodDistance = 0.3F;
	}
	
	public virtual void Start () 
	{
		this.touchController.transform.gameObject.SetActive(false);
		this.SetRandom();
		this.dialogGuide.SetActive(true);
		this.SetLetterStartPosition();
		// The delay lets the guide dialog and the letters' return to base positions show before
		// the first letter is marked.
		this.Invoke("Question", 2F);
	}
	
	public virtual void Update () 
	{
	}
	
	public virtual void HitObject (Transform t)
	{
		// The grabbed object is kept because ActionObject judges the drop by it, not by the
		// transform passed at release.
		this.hitObject = t.transform.gameObject;
	}
	
	public virtual void DragObject (Transform t)
	{
		int i = 0;
		for (i = 0; i < this.nestPosition.Length; i++)
		{
			// Each nest is tested on its own, so several nests can twinkle at once if their
			// positions are closer together than goodDistance.
			if (this.distance(this.nestPosition[i].gameObject.transform.position, t.gameObject.transform.position, this.goodDistance))
			{
				this.nest[i].TwinkleStart();
			}
			else
			{
				this.nest[i].TwinkleStop();
			}
		}
	}
	
	public virtual void ActionObject (Transform t)
	{
		bool isQuestion = true;
		for (int i = 0; i < this.nestPosition.Length; i++)
		{
			// Twinkling is cleared on every release, before the outcome is known, so no nest stays
			// lit after a drop.
			this.nest[i].TwinkleStop();
		}
		// Only the letter that Question flagged can score; dropping any other letter takes the
		// fail branch even when it lies on the right nest.
		if (this.hitObject.gameObject.GetComponent<letter_215C2>().Get_isQuestion() == isQuestion)
		{
			this.nowQuestionColor = this.nestRandom[this.completeCount];
			int questionColorIndex = 0;
			// The shuffled nest index is turned into a color name and back to a fixed index; for
			// example nestRandom[completeCount] = 2 gives "yellow" and so questionColorIndex 2.
			string colorName = this.nestColor[this.nowQuestionColor].ToString();
			if (colorName == "blue")
			{
				questionColorIndex = 0;
			}
			else if (colorName == "red")
			{
				questionColorIndex = 1;
			}
			else if (colorName == "yellow")
			{
				questionColorIndex = 2;
			}
			// Success needs the letter within goodDistance of the target nest; any other spot,
			// including another nest, is a fail.
			if (this.distance(this.nestPosition[questionColorIndex].gameObject.transform.position, this.hitObject.transform.position, this.goodDistance))
			{
				// The nest position becomes the letter's success return position, so it settles on
				// the nest instead of going back to its base.
				this.hitObject.gameObject.GetComponent<letter_215C2>().Set_SuccessReturnPosition(this.nestPosition[questionColorIndex].position);
				this.nest[this.nowQuestionColor].SuccessAction();
				this.hitObject.gameObject.GetComponent<letter_215C2>().StopQuestionAnimation();
				this.hitObject.gameObject.GetComponent<letter_215C2>().SuccessAction();
				this.successEffect[questionColorIndex].SetActive(true);
				this.successFeedback[questionColorIndex].SetActive(true);
				this.successFeedbackAnimation[questionColorIndex].SetActive(true);
			}
			else
			{
				// The fail dialog is chosen from where the letter was dropped, so a drop away from
				// every nest shows no dialog but still returns the letter.
				this.SetDialogFail(this.hitObject.transform.position);
				this.hitObject.gameObject.SendMessage("Goto_BasePosition");
				this.hitObject = null;
			}
		}
		else
		{
			this.SetDialogFail(this.hitObject.transform.position);
			this.hitObject.gameObject.SendMessage("Goto_BasePosition");
			this.hitObject = null;
		}
	}
	
	public virtual void SetDialogFail (Vector3 hitObjectPos)
	{
		// The first three nests are checked independently, so the dialogs of several nests can
		// open at once if the drop is near more than one.
		if (this.distance(this.nestPosition[0].gameObject.transform.position, hitObjectPos, this.goodDistance))
		{
			this.dialogFail[0].SetActive(true);
		}
		if (this.distance(this.nestPosition[1].gameObject.transform.position, hitObjectPos, this.goodDistance))
		{
			this.dialogFail[1].SetActive(true);
		}
		if (this.distance(this.nestPosition[2].gameObject.transform.position, hitObjectPos, this.goodDistance))
		{
			this.dialogFail[2].SetActive(true);
		}
	}
	
	public virtual void SetLetterStartPosition ()
	{
		// DontRequireReceiver stops children that lack Goto_BasePosition from raising an error.
		this.letterParent.BroadcastMessage("Goto_BasePosition", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Question ()
	{
		// The same round index picks the letter and the color, pairing them at random, so
		// letterRandom needs at least as many entries as there are rounds (nest.Length).
		int completeLetter = this.letterRandom[this.completeCount];
		int completeDialog = this.nestRandom[this.completeCount];
		this.letter[completeLetter].Set_isQuestion(true);
		this.letter[completeLetter].PlayQuestionAnimation();
		this.dialogQuestion[completeDialog].SetActive(true);
	}
	
	public virtual void NextQuestion ()
	{
		this.completeCount++;
		// With three nests, the third call makes completeCount 3 and schedules End one second
		// later instead of another question.
		if (this.completeCount >= this.nest.Length)
		{
			this.Invoke("End", 1F);
		}
		else
		{
			this.Invoke("Question", 1F);
		}
	}
	
	public virtual void End ()
	{
		this.dialogEnd.SetActive(true);
		// Only the first letter not yet complete gets EndZoomAction; the break skips any later
		// ones.
		letter_215C2[] tempLetter = this.letter;
		int i = 0;
		for (int length = tempLetter.Length; i < length; i++)
		{
			letter_215C2 iter = tempLetter[i];
			if (!iter.Get_isComplete())
			{
				iter.EndZoomAction();
				break;
			}
		}
	}
	
	public virtual string Get_NowColor ()
	{
		// Valid only while completeCount is below nest.Length; after the last round the index is
		// out of range.
		return this.nestColor[this.nestRandom[this.completeCount]].ToString();
	}
	
	public virtual void SetRandom ()
	{
		this.nestRandom = this.Shuffle(this.nest.Length);
		this.letterRandom = this.Shuffle(this.letter.Length);
	}
	
	/// <summary>
	/// Builds the identity order and swaps each position p with a random position from 0 to p;
	/// Random.Range with integers excludes the upper bound, so p + 1 allows p itself. For size 3,
	/// [0,1,2] first swaps slot 1 with slot 0 or 1, then slot 2 with any slot.
	/// </summary>
	public virtual int[] Shuffle (int size)
	{
		int[] shuffled = new int[size];
		int RandomNumber = 0;
		int tempNumber = 0;
		int p = 0;
		for (p = 0; p < size; p++)
		{
			shuffled[p] = p;
		}
		for (p = 0; p < shuffled.Length; p++)
		{
			RandomNumber = UnityEngine.Random.Range(0, p + 1);
			tempNumber = shuffled[RandomNumber];
			shuffled[RandomNumber] = shuffled[p];
			shuffled[p] = tempNumber;
		}
		return shuffled;
	}
	
	public virtual bool distance (Vector3 target1, Vector3 target2, float dis)
	{
		float getDis = Vector3.Distance(target1, target2);
		// Returns true when the points are at most dis apart.
		return (dis < getDis ? 0 : 1) != 0;
	}
	
	public Touch_Controller_Multi touchController;
	
	public WaitingMessage waitingMessageObject;
	
	public GameObject letterParent;
	
	public letter_215C2[] letter;
	
	private int[] letterRandom;
	
	public nest_215C2[] nest;
	
	public Transform[] nestPosition;
	
	private UnityScript.Lang.Array nestColor;
	
	private int[] nestRandom;
	
	public GameObject[] dialogQuestion;
	
	public GameObject[] dialogFail;
	
	public GameObject dialogGuide;
	
	public GameObject dialogEnd;
	
	public GameObject[] successEffect;
	
	public GameObject[] successFeedback;
	
	public GameObject[] successFeedbackAnimation;
	
	/// <summary>
	/// Null between a release and the next grab.
	/// </summary>
	private GameObject hitObject;
	
	private int completeCount;
	
	private float goodDistance;
	
	private int nowQuestionColor;
}
