/*
 * Pairs a stage number with an input block number as plain data.
 */
using UnityEngine;

public class PDStageData {
	public int stageNum {get; set;}
	public int inputBlock {get; set;}
}
