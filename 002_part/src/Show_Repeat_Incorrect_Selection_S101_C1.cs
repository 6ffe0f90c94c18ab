/*
 * Extends ShowObjectManager to count wrong answers and, in random mode, shows an extra hint
 * object on the second one. Each play shows one random entry of obj_Shows, or all entries outside
 * random mode, and resets and restarts each one shown. The count is static, so every instance
 * shares it until ShowAction clears it two seconds after the hint is triggered.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Show_Repeat_Incorrect_Selection_S101_C1 : ShowObjectManager
{
    private static int incorrectCnt = 0;

	public GameObject when_Repeat_Incorrect_Show_Obj;
	
	public override void ActionPlay ()
	{
            incorrectCnt++;
            if (bRandomMode)
            {
                int rndInt = UnityEngine.Random.Range(0, obj_Shows.Length);
                Debug.Log("ActionPlay RandomIndex = " + rndInt);
                obj_Shows[rndInt].SetActive(true);
                obj_Shows[rndInt].SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
                obj_Shows[rndInt].SendMessage("Restart", SendMessageOptions.DontRequireReceiver);

                // Example: the first wrong answer brings the count to 1, and the second brings it
                // to 2 and starts ShowAction. Outside random mode the count still rises, but no
                // hint is started here.
                if (incorrectCnt == 2)
                {
                    StartCoroutine(ShowAction());
                    
                }
            }
            else
            {
                for (int i = 0; i < obj_Shows.Length; i++)
                {
                    obj_Shows[i].SetActive(true);
                    obj_Shows[i].SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
                    obj_Shows[i].SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
                }
            }

	}
    public virtual IEnumerator ShowAction()
    {
        yield return new WaitForSeconds(2.0f);

        if (when_Repeat_Incorrect_Show_Obj)
        {
            when_Repeat_Incorrect_Show_Obj.SetActive(true);
            when_Repeat_Incorrect_Show_Obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
            when_Repeat_Incorrect_Show_Obj.SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
        }
 
        incorrectCnt = 0;
    }
	
}
