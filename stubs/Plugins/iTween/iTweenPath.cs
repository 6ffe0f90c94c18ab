// Stand-in for the iTween visual path add-on (not the original): a named list of path nodes that registers itself by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void Awake()
	{
		Register();
	}

	void OnEnable()
	{
		Register();
	}

	void OnDestroy()
	{
		iTweenPath known;
		if (paths.TryGetValue(pathName, out known) && known == this)
		{
			paths.Remove(pathName);
		}
	}

	void Register()
	{
		if (!string.IsNullOrEmpty(pathName))
		{
			paths[pathName] = this;
		}
	}

	/// <summary>The nodes of the path registered under name, or null when there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && paths.TryGetValue(requestedName, out path) && path != null)
		{
			return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
