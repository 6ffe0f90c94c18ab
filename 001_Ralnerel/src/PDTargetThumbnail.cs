/*
 * Pairs a stage number with a thumbnail number as plain data.
 */
using UnityEngine;

public class PDTargetThumbnail{
	public int stageNum {get; set;}
	public int thumbnailNum {get; set;}
}
