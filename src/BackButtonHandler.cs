/*
 * Maps Escape and Space to the UI's back action. On each press it looks up open panels by name and
 * sends "Send" to the back button of the highest-priority active one, falling back to the pause
 * button.
 */
using UnityEngine;

public class BackButtonHandler : MonoBehaviour
{
	private GameObject popUp;
	private GameObject forge;
	private GameObject about;
	private GameObject pauseButton;
	private GameObject tutorial;
	
	void Update ()
	{
		// In Unity, Escape is also the Android hardware back button.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Space))
		{
			
			tutorial = GameObject.Find ("Tutorial");
			// While the tutorial is showing, the key press is ignored entirely.
			if(tutorial != null && tutorial.activeSelf)
			{
				return;	
			}
			
      popUp = GameObject.Find("PopUp");
      forge = GameObject.Find("ItemForge");
      about = GameObject.Find("Panel_about");
      pauseButton = GameObject.Find("btnPause");
			
      // Priority order is PopUp, then ItemForge, then Panel_about, then any object tagged
      // BackButton, and finally btnPause.
      if (popUp != null && popUp.activeSelf)
			{
          SendClick (FindFirstChildActiveBackButton (popUp));
			}
	    else if (forge != null && forge.activeSelf)
	    {
	      SendClick (FindFirstChildActiveBackButton (forge));
	    }
	    else if (about != null && about.activeSelf)
	    {
	      SendClick (FindFirstChildActiveBackButton (about));
	    }
	    else
	    {
				GameObject backButton = GameObject.FindWithTag ("BackButton");
				
				if (backButton != null)
				{
					SendClick (backButton);
				}
				else if (pauseButton != null && Time.timeScale != 0)
				{
					SendClick (pauseButton);
				}
	    }
		}
	}

	void SendClick (GameObject button)
	{
		if (button == null)
		{
			return;
		}

		// DontRequireReceiver keeps a button with no Send handler from raising an error.
		button.SendMessage ("Send", SendMessageOptions.DontRequireReceiver);
	}

	GameObject FindFirstChildActiveBackButton (GameObject go)
	{
		// By default the result includes go itself and skips inactive children; the first active
		// match in that order wins.
		Transform[] childTransforms = go.transform.GetComponentsInChildren<Transform>();

		foreach (Transform child in childTransforms)
		{
			if (child.tag == "BackButton" && child.gameObject.activeSelf)
			{
				return child.gameObject;
			}
		}

		return null;
	}
}
