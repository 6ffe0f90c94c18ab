/*
 * Names the stage and evaluation whose lock PfMapEvaluation.UnlockBlock removes.
 */
using UnityEngine;

public class PDTargetEvaluation {
	public int stageNum {get; set;}
	public int evaluationNum {get; set;}
}
