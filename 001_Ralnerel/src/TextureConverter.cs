/*
 * Loads thumbnails from Resources/ThumbnailIcon, falling back to the UITexture's current texture
 * when the name is not found.
 */
using UnityEngine;

public class TextureConverter{
	public static Texture2D ThumbNailImageSet(UITexture texture,string pTextureStr){
		Texture2D tex = Resources.Load("ThumbnailIcon/"+ pTextureStr) as Texture2D;
		if(tex==null){
			return (Texture2D)texture.mainTexture;
		}
		// Center-crops the image to the widget's aspect ratio. The source must be readable for
		// GetPixels.
		float origRatio = (float)tex.width / (float)tex.height;
		float targetRatio = (float)texture.width / (float)texture.height;
		int startWidth = 0;
		int startHeight = 0;
		int convertWidth = 0;
		int convertHeight = 0;
		if(origRatio > targetRatio){
			// An image wider than the widget keeps full height and has its width cropped, e.g.
			// 400x200 into a square widget gives a 200x200 area starting at x 100.
			convertWidth = (int)(tex.height * targetRatio);
			convertHeight = tex.height;
			startWidth = (int)(tex.width  * 0.5f - convertWidth * 0.5f);
			startHeight = 0;
		}else{
			// An image that is taller or equal keeps full width and has its height cropped, e.g.
			// 200x400 gives 200x200 starting at y 100.
			float targetRatio2 = (float)texture.height/ (float)texture.width;
			convertWidth = tex.width;
			convertHeight = (int)(tex.width * targetRatio2);
			startWidth = 0;
			startHeight = (int)(tex.height  * 0.5f - convertHeight * 0.5f);
		}

		Color[] colors = tex.GetPixels(startWidth,startHeight,convertWidth,convertHeight,0);

		// The crop becomes a new RGB texture without mipmaps, so alpha is dropped.
		Texture2D convertTexture = new Texture2D(convertWidth,convertHeight,TextureFormat.RGB24,false);
		convertTexture.SetPixels(colors);
		convertTexture.Apply();
		return convertTexture;
	}
	public static Texture2D ThumbNailImageOrigin(UITexture texture,string pTextureStr){
		Texture2D tex = Resources.Load("ThumbnailIcon/"+ pTextureStr) as Texture2D;
		if(tex==null){
			return (Texture2D)texture.mainTexture;
		}
		return tex;
	}
	public static void UnloadUnusedAssets(){
		Resources.UnloadUnusedAssets();
	}
}
