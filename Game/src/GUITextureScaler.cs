/*
 * Scales the GameObject's GUITexture pixel inset, both position and size, by the screen-to-layout
 * ratio that GlobalDefine computes against a 128x80 reference. For example, at 1280x800 the scale
 * is 10 on both axes, so an inset of (2,3,12,8) becomes (20,30,120,80).
 */
using UnityEngine;

public class GUITextureScaler : MonoBehaviour {
	
	void Start () 
	{
		// init is called first, because screenScale stays (0,0) until it runs, and every inset
		// would then collapse to zero.
		GlobalDefine.init();
		
		if(gameObject.guiTexture)
		{
			float temp_x = (gameObject.guiTexture.pixelInset.x * GlobalDefine.screenScale.x);
			float temp_y = (gameObject.guiTexture.pixelInset.y * GlobalDefine.screenScale.y);
			float temp_w = (gameObject.guiTexture.pixelInset.width * GlobalDefine.screenScale.x);
			float temp_h = (gameObject.guiTexture.pixelInset.height * GlobalDefine.screenScale.y);
			gameObject.guiTexture.pixelInset = new Rect(temp_x, temp_y, temp_w, temp_h);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
