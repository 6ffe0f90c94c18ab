using UnityEngine;
using System.IO;

/// <summary>
/// 기기에 저장된 리소스 파일 처리.
/// </summary>
public static class IOUtil
{
	/// <summary>
	/// Deletes the resource saved on the device under that name (persistentDataPath): its file or folder, and
	/// the files that are its name plus an extension.
	/// </summary>
	public static void DeleteResource(string resName)
	{
		if (string.IsNullOrEmpty(resName))
		{
			return;
		}

		string path = Path.Combine(Application.persistentDataPath, resName);
		if (Directory.Exists(path))
		{
			Directory.Delete(path, true);
		}
		if (File.Exists(path))
		{
			File.Delete(path);
		}

		string dir = Path.GetDirectoryName(path);
		if (Directory.Exists(dir))
		{
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				File.Delete(file);
			}
		}
	}
}
