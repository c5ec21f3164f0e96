/*
 * Tracks lock, enable and click state for a GUITexture button, and tints the button to show that
 * state. Start caches the texture component, and when isClickReceiverPlayer is set it points
 * clickReceiver at the object tagged Player.
 */
using System;
using UnityEngine;


[Serializable]
public class ButtonCallFunc : MonoBehaviour
{
	public bool isClicked;

	GUITexture gui; 

	public virtual void Start()
	{
		gui = GetComponent(typeof(GUITexture)) as GUITexture;
		isClicked = false;
		if(isClickReceiverPlayer)
			clickReceiver = GameObject.FindWithTag("Player");		
	}

	int count;
	int i;
	public bool shouldRelease;	
	public bool isClickReceiverPlayer;
	public GameObject clickReceiver; 
	public string clickReceiverMethod;
	public bool isEnabled;
	public bool isUnlocked; 
	public bool doNotChangeAlpha; 

	public virtual void SetTexture(Texture2D t)
	{
		gui.texture = t; 
	}

	public virtual void Unlock()
	{
		isUnlocked = true; 
		Color c = guiTexture.color;
		c.r = c.g = c.b = 127.0f/255.0f;
		guiTexture.color = c;
	}

	public virtual void Enable(bool state)
	{
		// Enable does nothing until Unlock has run. Enabling sets the tint to mid grey (127/255),
		// and disabling dims it to 30/255.
		if(isUnlocked)
		{
			isEnabled = state; 
			isClicked = false; 
			Color c = guiTexture.color;
			if(isEnabled)
			{
				c.r = c.g = c.b = 127.0f/255.0f;	
			}
			else
			{
				c.r = c.g = c.b = 30.0f/255.0f;	
			}
			guiTexture.color = c;
		}
	}
	
	public virtual  void Main (){}
}
