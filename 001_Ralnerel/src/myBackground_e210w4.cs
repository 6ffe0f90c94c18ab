/*
 * One piece of the endless background chain of LoopBackground_Edge. After MovingStart it slides
 * left at the chain's speed. Tail marks its right end, where the next piece is attached: once Tail
 * has come in past the chain's ToPos, the piece asks the chain for the next piece
 * (createNextBg), and once it has slid removeDistance further it removes itself.
 */
using UnityEngine;

public class myBackground_e210w4 : MonoBehaviour {
	public Transform Tail;
	public LoopBackground_Edge loopBackground;
	public float removeDistance = 30.0f;

	bool isMoving;
	bool isNextCreated;

	public void MovingStart(){
		isMoving = true;
		isNextCreated = false;
	}

	void Update(){
		if(!isMoving)
			return;

		transform.Translate(Vector3.left * loopBackground.speed * Time.deltaTime, Space.World);

		if(!isNextCreated && Tail.position.x <= loopBackground.ToPos.position.x){
			isNextCreated = true;
			loopBackground.createNextBg();
		}

		if(Tail.position.x <= loopBackground.ToPos.position.x - removeDistance)
			Destroy(gameObject);
	}
}
