/*
 * Draws a fixed controls help box on each GUI pass and loads scene 0 when Escape is pressed.
 */
using UnityEngine;

public class HowTo : MonoBehaviour {
	

	void OnGUI ()
	{
		GUI.TextArea  (new Rect (20, 20, 300, 135), "\n  How to play\n\n   - Shoot :Left Mouse\n   - Zoom :Right Mouse\n   - Zoom Scale:Key E \n   - Keep Breath :Hold Left Shift\n   - Exit :Esc");
    
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
}
