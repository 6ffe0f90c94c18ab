/*
 * Serializable record of a resource's id, name and version strings.
 */
using System;

[Serializable()]
public struct ResourceProperty
{
	public string id;
	public string name;
	public string ver;
}
