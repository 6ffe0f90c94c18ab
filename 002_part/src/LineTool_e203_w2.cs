/*
 * Serializable line tool settings holding a width that defaults to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class LineTool_e203_w2
{
	public float width;

	public LineTool_e203_w2()
	{
		width = 1f;
	}
}
