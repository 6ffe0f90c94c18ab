/*
 * Holds a stage's evaluation index and star count, read by PfMapEvaluation.
 */
using UnityEngine;

public class PDMapEvaluation {
	public int evaluationNumber {get; set;}
	public int starPoint {get; set;}
}
