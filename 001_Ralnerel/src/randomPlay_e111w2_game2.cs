/*
 * Draws distinct random indices into randNumArray and moves the doors to match that order. It then
 * activates game managers and next scenes by that order, one turn at a time.
 */
using UnityEngine;

public class randomPlay_e111w2_game2 : MonoBehaviour {

    public int[] randNumArray;
    public int rangeMin;
    public int rangeMax;
    int turnNum;
    public bool bStart = true;

    public GameObject[] gameMgr;
    public GameObject[] door;
    public GameObject[] doorPos;
    public GameObject[] nextScene;

	void Start () {
        if(bStart) {
		    SetRandomNum();
        }
	}
	
	void Update () {
	
	}
    void SetRandomNum() {
        for(int j = 0; j < randNumArray.Length; j++) {
                // Values run from rangeMin to rangeMax − 1. On a duplicate, j is stepped back so
                // the slot is drawn again. The range must hold at least randNumArray.Length
                // values, or the loop never ends.
                randNumArray[j] = Random.Range(rangeMin, rangeMax);
                    for(int z = 0; z < j; z++) {
                        if(randNumArray[j] == randNumArray[z])
                        {	
                            j -= 1;
                            break;
                        }
                    }
        }
        RandomDoor();
    }
    void RandomPlay() {
        // Activates the game whose index was drawn for the current turn, then moves on to the next
        // turn.
        gameMgr[randNumArray[turnNum]].SetActive(true);
        if (turnNum < gameMgr.Length) {
            turnNum++;
        }
    }

    void RandomDoor() {
        for(int i = 0; i < door.Length; i++) {
            // The door drawn for turn i is placed at slot i; randNumArray must be at least as long
            // as door.
            door[randNumArray[i]].transform.position = doorPos[i].transform.position;
        }
    }
    void NextAction() {
        
        nextScene[turnNum].SetActive(true);
    }
}
