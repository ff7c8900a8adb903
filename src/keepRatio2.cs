/*
 * Every frame, sizes and centres the background inset like keepRatio, but with 1280 and 720
 * swapped and the width truncated to an int.
 */
using UnityEngine;

[System.Serializable]
public class keepRatio2 : MonoBehaviour {

	public GUITexture bkg;

	public int h;
	public int w;
	public int aux;

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		h = Screen.height;
		w = Screen.width;

		aux = (int)(h/1280.0f * (720 - 1280*gameObject.camera.aspect));
		int x = -aux/2;
		Rect r = bkg.pixelInset;

		r.x = x;
		bkg.pixelInset = r;
		r.width = aux;
		bkg.pixelInset=r;
	}
	
}
