/*
 * Deals food cards into shells in random order: CreateQuestion shuffles _QUESTIONCOUNT indices and
 * tells each shell which card it holds and to place it.
 */
using UnityEngine;

public class FoodCard_Manager_lv1_Review_3rd_C1 : MonoBehaviour
{
	public Transform[] cards;
	public Transform[] shells;
	public int[] questionArray; 
	private int _QUESTIONCOUNT;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	//Designated initializer. Can be used to assign default values
	public FoodCard_Manager_lv1_Review_3rd_C1()
	{
		questionArray = new int[_QUESTIONCOUNT];
		this._QUESTIONCOUNT = 9;
	}
	
	public virtual void CreateQuestion()
	{
		int j = 0;
		int i = 0;
		
		//shuffle
		questionArray = Shuffle(this._QUESTIONCOUNT);
		
		for(i = 0;i < this._QUESTIONCOUNT;i++)
		{
			// For example, if questionArray[0] is 4, shells[0] receives cards[4]; both arrays need
			// nine entries.
			j = questionArray[i];
			shells[i].SendMessage("SetMyFoodCard", cards[j].gameObject);
			shells[i].SendMessage("SetMyFoodCardPosition");
		}
	}
	
	public virtual int[] Shuffle(int size)
	{
		int[] arr = new int[size];
		int n = 0;
		int i = 0;
		int temp = 0;
		
		for(i = 0;i < size;i++)
		{
			arr[i] = i;
		}
		
		// Each position swaps with a random position n in 0..i, because Random.Range's integer
		// upper bound is exclusive. The result is a permutation of 0..size-1.
		for(i = 0;i<arr.Length;i++)
		{
		    n = Random.Range(0,i+1);
		    temp = arr[n];
		    arr[n] = arr[i];
		    arr[i] = temp;
		}
		return arr;
	}
}
