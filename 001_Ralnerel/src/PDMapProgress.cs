/*
 * Holds a stage's road length, the highest road index PfMapProgress shows.
 */
using UnityEngine;

public class PDMapProgress 
{
	public int roadLength{get; set;}
}
