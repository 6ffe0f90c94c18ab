/*
 * Shuffle and random-index helpers, plus a touch dispatcher that hands the first began or ended
 * touch of a frame to empty handlers.
 */
using UnityEngine;

public class myFunctionGroup {

	private void RandomGameObjectSorting(GameObject[] ary)
	{
		for (int i = 0; i<ary.Length; i++)
		{
			int toIDX = Random.Range(0, i + 1);
			GameObject abandonValue = ary[i];
			ary[i] = ary[toIDX];
			ary[toIDX] = abandonValue;
		}
	}

	private void RandomIndexSorting(int[] ary)
	{
		for (int i = 0; i<ary.Length; i++)
		{
			int toIDX = Random.Range(0, i + 1);
			int abandonValue = ary[i];
			ary[i] = ary[toIDX];
			ary[toIDX] = abandonValue;
		}
	}

	private int[] rndValGenerator(int min, int max){
		// Before the shuffle, index i - min holds i for every min ≤ i < max.
		int[] result = new int[max - min];

		for(int i = min; i < max; i++) {
			result[i - min] = i;
		}

		for (int i = 0; i<result.Length; i++)
		{
			int toIDX = Random.Range(0, i + 1);
			int abandonValue = result[i];
			result[i] = result[toIDX];
			result[toIDX] = abandonValue;
		}

		return result;
	}

	/// <summary>
	/// Splits minRange..maxRange inclusive into SectionCount consecutive sections, with the first
	/// remainCount sections one larger, and draws one value from each. Example: 0..9 with 3
	/// sections gives sizes 4, 3 and 3, so the results come from 0–3, 4–6 and 7–9. A SectionCount
	/// of zero throws on the division.
	/// </summary>
	private int[] SectionRandomIndexGen(int minRange, int maxRange, int SectionCount) {
		int WholeRange = maxRange+1-minRange;
		int[] wholeRange = new int[WholeRange];
		int[] SectionResult = new int[SectionCount];

		for(int i = 0; i < wholeRange.Length; i++) {
			wholeRange[i] = minRange + i;
		}

		int wordSizeMin = wholeRange[0];
		int wordSizeMax = wholeRange[wholeRange.Length-1];
		int CalLength = wholeRange.Length;

		int SectionSetCount = CalLength/SectionCount;
		int remainCount = CalLength%SectionCount;

		int[] sectionCals = new int[SectionCount];

		for(int i = 0; i < sectionCals.Length; i++) {
			sectionCals[i] = SectionSetCount;
		}

		for(int j = 0; j < remainCount; j++) {
			sectionCals[j] = sectionCals[j]+1;
		}

		for(int l = 0; l < sectionCals.Length; l++) {
			
			if(l == 0) {
				SectionResult[l] = Random.Range(minRange, minRange+sectionCals[l]);
			} else {
				int sectionMaxRange;
				int tmpSectionMinRange = minRange;
				for(int m = 0; m < l; m++) {
					tmpSectionMinRange += sectionCals[m];
				}

				sectionMaxRange = tmpSectionMinRange + sectionCals[l];
				SectionResult[l] = Random.Range(tmpSectionMinRange, sectionMaxRange);
			}
		}

		



		return SectionResult;
	}




	void Update () {
		if (Input.touchCount > 0)
		{
			// The break stops after the first began or ended touch, so at most one handler runs
			// per frame.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
					
					if (touch.phase == TouchPhase.Began)
					{
						touchBegan(touch.position);
						break;
					}
					
					if (touch.phase == TouchPhase.Ended)
					{
						touchRelease(touch.position);
						break;
					}
					
			}
		}

	}

	void touchBegan(Vector3 position)
	{

	}



	void touchRelease(Vector3 position)
	{

	}

}
