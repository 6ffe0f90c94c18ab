/*
 * Abstract base declaring one parameterless Parsing method for XML loaders to implement.
 */
using UnityEngine;

abstract class XmlDataController {		
	public abstract void Parsing();
}
