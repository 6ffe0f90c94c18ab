/*
 * Keeps one screen per child of this object, indexed by child order, and shows or hides screens by
 * number for MainButtonScrollController. Start caches the children and any ScreenMovieTextureBox
 * on a child named Movie. OpenScreen activates the screen and then enables its movie. CloseScreen
 * disables the movie first and then hides the screen.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {

	public int count;
	public GameObject[] gobA;
	public ScreenMovieTextureBox[] movieTextures;

	// Use this for initialization
	void Start () {
		count = gameObject.transform.childCount;
		gobA = new GameObject[count];
		movieTextures = new ScreenMovieTextureBox[count];

		Transform tempMovieTexture = null;

		for(int i = 0; i < count; i++){
		
			gobA[i] = gameObject.transform.GetChild (i).gameObject;

			if(gobA[i] != null){

				tempMovieTexture = gobA[i].transform.FindChild("Movie");
				if(tempMovieTexture != null){
					movieTextures[i] =  tempMovieTexture.gameObject.GetComponent<ScreenMovieTextureBox> ();
				}
			}


		}
	}
	
	public void OpenScreen(int screenNum){
		Debug.Log ("OpenScreen : " + gobA[screenNum]);
		gobA[screenNum].SetActive (true);
		// Screens without a Movie child leave a null slot, which this check skips.
		if (movieTextures [screenNum] != null) {
						movieTextures [screenNum].OnEnable ();
		
				}
	}

	public void CloseScreen(int screenNum){
		if (movieTextures [screenNum] != null) {
						movieTextures [screenNum].OnDisable ();
		}
		
		gobA[screenNum].SetActive (false);
	}
	void Update () {
		UICamera tempCamera = NGUITools.FindCameraForLayer (gameObject.layer).GetComponent<UICamera>();
		if(tempCamera == null){
			return;
		}
	}
}
