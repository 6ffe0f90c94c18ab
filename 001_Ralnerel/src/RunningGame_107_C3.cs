/*
 * The running part of the balloon chase (107_C3). It is switched on once per run, and
 * executeThisScriptCnt counts those runs, so the path-choosing rounds can tell which run is the
 * last one.
 */
using UnityEngine;

public class RunningGame_107_C3 : MonoBehaviour 
{
	public int executeThisScriptCnt = 0;

	void OnEnable()
	{
		executeThisScriptCnt++;
	}
}
