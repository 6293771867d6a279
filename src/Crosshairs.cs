using UnityEngine;

public class Crosshairs : MonoBehaviour {

	// Store a reference to the crosshair
	// texture. This is set in the inspector.
	public Texture2D crosshairTexture;
	
	// This float variable defines how big
	// the crosshair image will be (making it
	// smaller in this case).
	float crosshairScale = 0.085f;
	
	void OnGUI()
	{
		// Nothing is drawn while the game is paused (timeScale 0).
		if (Time.timeScale != 0)
		{
			// If we have a crosshair texture, draw
			// it in the center of the screen.
			if (crosshairTexture != null)
			{
				// Draw the texture using the crosshairScale
				// variable to alter its size to match the
				// resolution of the current screen. The size
				// of the texture is the screen width multiplied
				// by the scale, and the screen height multiplied
				// by the scale. The overall crosshair image can
				// be made smaller (as a result of the scale) while
				// maintaining the same aspect ratio as the original
				// texture.
				GUI.DrawTexture(new Rect((Screen.width - 
				                          crosshairTexture.width * crosshairScale) / 2, 
				                         (Screen.height - 										  
				 crosshairTexture.height * crosshairScale) / 2, 										 
				 crosshairTexture.width * crosshairScale, 																							
				 crosshairTexture.height * crosshairScale), 									
				 crosshairTexture);
			}
		}
	}
	
	
}
