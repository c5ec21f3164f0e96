/*
 * Shows the average frame rate on the attached GUIText. It samples every fourth frame and
 * refreshes the text every updateInterval seconds, 0.5 by default.
 */
using System;
using UnityEngine;


[Serializable]
[RequireComponent(typeof(GUIText))]
public class FPS : MonoBehaviour
{
	public float updateInterval;

	private float accum;
	private int frames;
	private float timeleft;
	public FPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		if(!guiText)
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}

	public virtual void Update() 
	{
		timeleft -= Time.deltaTime;

		if(Time.frameCount%4 != 0)
			return;

		// Each sample is timeScale/deltaTime, so at timeScale 1 a 0.02 s frame adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		if( timeleft <= 0.0f )
		{
			guiText.text = (accum/frames).ToString();
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	public virtual void Main (){}
}
