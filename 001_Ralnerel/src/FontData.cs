/*
 * Describes one language's normal and bold fonts, along with a font version and a bundle address.
 */
using UnityEngine;

public struct FontData
{
	public string language;
	public string fontVersion;
	public string normalFontName;
	public string normalFontType;
	public string boldFontName;
	public string boldFontType;
	public string bundleUrl;
}
