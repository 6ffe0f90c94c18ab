/*
 * Shared pen-color state held in one lazily created instance reached through GetInstance.
 * SetPenItem registers pen UI objects and guide objects into four slots in call order. ChangeColor
 * then draws a random color not yet used and stores it as the current color. It also highlights
 * that color's pen UI, dims the pens already used and activates the color's guide object. Once all
 * four colors have been drawn, ChangeColor does nothing and the last color stays current.
 */
using UnityEngine;

[System.Serializable]

public class PenColorSingleton
{
	private static PenColorSingleton instance;
	
	// 0 : red, 1 : yellow, 2 : green, 3 : blue
	private Color[] penColorType = new Color[]{new Color(0.737f, 0.059f, 0.157f), 	// red
						  	  			  new Color(0.737f, 0.643f, 0.059f),	// yellow
						  	  			  new Color(0.435f, 0.737f, 0.059f),	// green
						  	  			  new Color(0.059f, 0.482f, 0.737f)};	// blue
	private Color curColor;
	
	private GameObject[] penUIItem;
	private GameObject[] penGuideActionItem;
	
	/// <summary>
	/// Marks colors already handed out: 1 means used and 0 means still available.
	/// </summary>
	private int[] useItemChecker = new int[4];
	private int count;
	private int randomIndex = -1;
	private int delayTime = 1;
	
	private int itemIndex;

	private PenColorSingleton()
	{
		penUIItem = new GameObject[4];
		penGuideActionItem = new GameObject[4];
	}
	
	public static PenColorSingleton GetInstance()
	{
		if(instance==null) {
			instance = new PenColorSingleton();
		}
		
		return instance;
	}
	
	// curColor variable process
	
	public virtual GameObject[] GetPenUIItem()
	{
		return penUIItem;
	}
	
	public virtual void SetPenItem(GameObject ui_item, GameObject guide_item)
	{
		penUIItem[itemIndex] = ui_item;
		penGuideActionItem[itemIndex] = guide_item;
		
		// Slots fill in registration order, and nothing here resets itemIndex.
		itemIndex++;
	}

	public virtual Color GetColor()
	{
		return curColor;
	}
	
	public virtual void SetColor(Color color)
	{
		curColor = color;
		
		Debug.Log("====== color : "+ curColor);
		count++;
	}
	
	public virtual int GetColorIndex()
	{
		return randomIndex;
	}
	
	public virtual void ChangeColor()
	{
		if (CheckSelectAllColor())	return;
		
		while (true)
		{
			// Retries until it hits an unused index; the early return above ensures one exists, so
			// the loop ends.
			int tmp = Random.Range(0, penColorType.Length);
			if (useItemChecker[tmp] == 1)	continue;
				
			randomIndex = tmp;
			useItemChecker[randomIndex] = 1;
			
			SetColor(penColorType[randomIndex]);
			SetUIItemState();

			break;
		}
	}
	
	private void SetUIItemState()
	{
		//++ move ui Item
		for(int i = 0; i < penUIItem.Length; i++)
		{
			if (i == randomIndex)
			{
				// The chosen pen is enlarged and moved to x 4.4, and the others go back to normal
				// scale at x 4.719937.
				penUIItem[i].transform.localScale = new Vector3(1.4f, 1f, 2.8f);
				
				float move_xpos = 4.4f;
				Vector3 temp_pos = penUIItem[i].transform.localPosition;
				temp_pos.x = move_xpos;
				penUIItem[i].transform.localPosition = temp_pos;
			}
			else
			{
				if (useItemChecker[i] == 1)
				{
					// Pens already used are drawn in semi-transparent grey.
					penUIItem[i].renderer.material.shader = Shader.Find("Transparent/Diffuse");
					penUIItem[i].renderer.material.color = new Color(0.3f, 0.3f, 0.3f, 0.8f);
				}
				
				penUIItem[i].transform.localScale = new Vector3(1f, 1f, 2f);
				
				float move_xpos2 = 4.719937f;
				Vector3 temp_pos2 = penUIItem[i].transform.localPosition;
				temp_pos2.x = move_xpos2;
				penUIItem[i].transform.localPosition = temp_pos2;
			}
		}
		
		penGuideActionItem[randomIndex].SetActive(true);
	}
	
	private bool CheckSelectAllColor()
	{
		bool sum = true;
		
		for (int i = 0; i < useItemChecker.Length; i++)
		{
			if (useItemChecker[i] != 1)
			{
				sum = false;
				break;
			}
		}
		
		return sum;
	}
}
