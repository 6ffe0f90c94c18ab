/*
 * Places the round's items in the scene. SetRandomItem fills a pool of twelve game items by
 * category, removes the one per category chosen by randomMag and records its matching UI item.
 * AttachAllItem then puts those UI items on uiTransform slots and spreads game items over
 * gameItemTransform. Each category gets a group of slots where one random slot holds its chosen
 * item and the rest hold other pool items.
 */
using UnityEngine;
using System.Collections.Generic;

public class E301C2_GameItemAttacher : MonoBehaviour {
    public E301C2_RandomItemIndex randomMag;

    // actor object
    public GameObject[] itemBathroom;
    public GameObject[] itemBedroom;
    public GameObject[] itemKitchen;
    public GameObject[] itemLivingroom;

    // action object
    public Transform[] kitAreaTran;
    public Transform[] livAreaTran;
    public Transform[] bedAreaTran;
    public Transform[] bathAreaTran;
    public Transform[] gameItemTransform;

    public GameObject[] uiBathroom;
    public GameObject[] uiBedroom;
    public GameObject[] uiKitchen;
    public GameObject[] uiLivingroom;
    public Transform[] uiTransform;

    // actor object
    private int[] selectedIndex = new int[4];
    private GameObject[] selectedGameItem = new GameObject[4];
    private GameObject[] selectedUIItem = new GameObject[4];
    private List<GameObject> unselectedGameItem = new List<GameObject>();
      


    /// <summary>
    /// 각 카테고리별 선택된 객체 생성
    /// </summary>
    private void SetRandomItem()
    {
        // Pool order is kitchen 0-3, living room 4-6, bedroom 7-9, bathroom 10-11, so the four
        // arrays need at least 4, 3, 3 and 2 entries.
        for (int i = 0; i < 12; i++)
        {
            if (i < 4) unselectedGameItem.Add(itemKitchen[i]);
            else if (i < 7) unselectedGameItem.Add(itemLivingroom[i - 4]);
            else if (i < 10) unselectedGameItem.Add(itemBedroom[i - 7]);
            else if (i < 12) unselectedGameItem.Add(itemBathroom[i - 10]);
        }

        for (int i = 0; i < selectedIndex.Length; i++)
        {
            // Loop position i is the category number, so if GetItemIndexOf(1) returns 2,
            // itemLivingroom[2] and uiLivingroom[2] are selected.
            selectedIndex[i] = randomMag.GetItemIndexOf(i);

            switch (i)
            {
                case 0: selectedGameItem[i] = itemKitchen[selectedIndex[i]]; selectedUIItem[i] = uiKitchen[selectedIndex[i]]; break;
                case 1: selectedGameItem[i] = itemLivingroom[selectedIndex[i]]; selectedUIItem[i] = uiLivingroom[selectedIndex[i]]; break;
                case 2: selectedGameItem[i] = itemBedroom[selectedIndex[i]]; selectedUIItem[i] = uiBedroom[selectedIndex[i]]; break;
                case 3: selectedGameItem[i] = itemBathroom[selectedIndex[i]]; selectedUIItem[i] = uiBathroom[selectedIndex[i]]; break;
            }
            // Removing the chosen items leaves eight fillers, so a chosen item is never placed as
            // a filler.
            unselectedGameItem.Remove(selectedGameItem[i]);
        }

        AttachAllItem();
    }

    /// <summary>
    /// 앝 UI에 객체 붙이기
    /// </summary>
    private void AttachAllItem()
    {
        AttachUIItem();
        AttachGameItem();
    }

    private void AttachUIItem()
    {
        for (int i = 0; i < selectedIndex.Length; i++)
        {
            selectedUIItem[i].transform.position = uiTransform[i].position;
            selectedUIItem[i].transform.eulerAngles = uiTransform[i].eulerAngles;
            // Position and rotation are copied before parenting, so each UI item starts on its
            // slot and then follows it.
            selectedUIItem[i].transform.parent = uiTransform[i];
            selectedUIItem[i].SetActive(true);
        }
    }

    private void AttachGameItem()
    {
        int count = 0;
        int tempValue;
        int startIndex;
        int totalCount;

        while (true)
        {
            startIndex = 3 * count;
            // Groups start at 3*count and span Length/4 slots. With 12 slots they are 0-2, 3-5,
            // 6-8 and 9-11, and count 4 gives 12-15, which exceeds the length and ends the loop;
            // the groups tile exactly only with 12 slots.
            totalCount = startIndex + gameItemTransform.Length / 4;
            // tempValue is the slot in this group that receives the category's chosen item.
            tempValue = Random.Range(startIndex, totalCount);
            
            if (totalCount > gameItemTransform.Length) break;

            for (int i = startIndex; i < totalCount; i++)
            {
                if (tempValue == i)
                {
                    selectedGameItem[count].transform.position = gameItemTransform[i].position;
                    selectedGameItem[count].SetActive(true);
                }
                else 
                {
                    int newValue;
                    while (true)
                    {
                        newValue = Random.Range(0, unselectedGameItem.Count);
                        // A draw is retried when its pool position falls in this group's slot
                        // range or that item is already shown, so no filler is placed twice.
                        if (newValue >= startIndex && newValue < totalCount || unselectedGameItem[newValue].activeSelf) continue;

                        unselectedGameItem[newValue].transform.position = gameItemTransform[i].position;
                        unselectedGameItem[newValue].SetActive(true);
                        break;
                    }
                }
            }
            count++;
        }
    }
}
