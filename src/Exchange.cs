using UnityEngine;

/// <summary>
/// Values passed from one scene to the next.
/// </summary>
public class Exchange{
	
	// Set once a screen has offered its share prompt, so that the next Back leaves.
	public static bool HaveSave;
	
	// The screen a share comes from: 1 colouring, 2 drawing.
	public static int shareCreateBy;
	
	// The single pen's colour, kept between visits of the drawing screen.
	public static Color drawSaveColorSingleC=Color.red;
	
}
