using UnityEngine;

public class GoBackScript : MonoBehaviour
{
	KeyCode backKey = KeyCode.Escape;
	KeyCode backButton = KeyCode.Joystick1Button1;
	
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame of the press, so holding the key loads the scene
		// once.
		if((Input.GetKeyDown(backKey))||(Input.GetKeyDown(backButton)))
		{
			Application.LoadLevel("StarterScene");
		}
	}
}
