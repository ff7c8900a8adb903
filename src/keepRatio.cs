/*
 * Once at start, sets the background inset width from screen height and camera aspect and centres
 * it at minus half that width; e.g. h=720, aspect 4/3 gives width 320, x -160.
 */
using UnityEngine;

[System.Serializable]
public class keepRatio : MonoBehaviour {

	public GUITexture bkg;

	public int h;
	public int w;

	public virtual void Start()
	{
		h = Screen.height;
		w = Screen.width;
		
		float newWidth = h/720.0f * (1280 - 720*gameObject.camera.aspect);
		float x = -newWidth/2.0f;
		Rect r = bkg.pixelInset;

		r.x = x;
		bkg.pixelInset = r;
		r.width = newWidth;
		bkg.pixelInset=r;
	}
	
	public virtual void Update () {

	}
}
