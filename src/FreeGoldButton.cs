/*
 * Offers free gold through a Tapjoy offer wall or a Vungle video. Both Vungle entry points open an
 * OK/Cancel popup whose OK action names ShowVideo on a target object. ShowVideo then plays the
 * video or shows a not-available popup.
 */
using System.Collections;
using UnityEngine;

public class FreeGoldButton : MonoBehaviour
{
	public TapJoy tapjoy;
    
	void Start ()
	{
		// If both managers exist, the Android one wins because it is assigned second; if neither
		// exists, tapjoy keeps its inspector value.
		if (GameObject.Find ("TapjoyManager") != null) tapjoy = GameObject.Find("TapjoyManager").GetComponent<TapJoy>();
    
		if (GameObject.Find ("TapjoyAndroidManager") != null) tapjoy = GameObject.Find("TapjoyAndroidManager").GetComponent<TapJoy>();
	}

	public void FreeGold ()
	{
		tapjoy.ShowOfferWall ();
	}

  /// <summary>
  /// Static, so each call to either Vungle method replaces the action shared by all instances.
  /// </summary>
  public static ButtonAction actionOK;

	public void FreeGoldVungle ()
	{
		actionOK = new ButtonAction ();
		// This variant finds its target by the object name ButtonFreeGoldVungle.
		actionOK.Init (GameObject.Find ("ButtonFreeGoldVungle")
                       , "ShowVideo"
                       , null);
    
    // The localized question is a format string that receives VUNGLE_GOLD_REWARD.
    string message = string.Format (Localization.instance.Get ("STR_MAT_WATCH_VIDEO_QUESTION"), Constants.VUNGLE_GOLD_REWARD);
    
    PopUpManager.GetInstance ().Show (Localization.instance.Get ("STR_MAT_WATCH_VIDEO_TITLE")
                                      , message
                                      , PopUpManager.PopUpButtons.OkCancel
                                      , actionOK);
	}
	
	public void FreeGoldVungleInGame()
	{
		actionOK = new ButtonAction ();
	    // The in-game variant targets this button's own object instead of searching by name.
	    actionOK.Init (gameObject
                     , "ShowVideo"
                     , null);
    
	    string message = string.Format (Localization.instance.Get ("STR_MAT_WATCH_VIDEO_QUESTION"), Constants.VUNGLE_GOLD_REWARD);
	    
	    PopUpManager.GetInstance ().Show (Localization.instance.Get ("STR_MAT_WATCH_VIDEO_TITLE")
	                                      , message
	                                      , PopUpManager.PopUpButtons.OkCancel
	                                      , actionOK);
	}
	
	public IEnumerator ShowVideo ()
	{
		if (Vungle.isAdvertAvailable ())
		{
			Vungle.displayAdvert (false);
		}
		else
		{
	        //turn time back on temporarily to get some feedback on video availability
	        Time.timeScale = 1f;
	        // WaitForFixedUpdate does not finish while timeScale is 0, which is why time is
	        // switched back on before waiting.
	        yield return new WaitForFixedUpdate();
	        
			PopUpManager.GetInstance ().Show (Localization.instance.Get ("STR_MAT_WATCH_VIDEO_TITLE")
			                                  , Localization.instance.Get ("STR_MAT_VIDEO_NOT_AVAILABLE")
			                                  , PopUpManager.PopUpButtons.Ok);
	        
	        //turn time off again
	        Time.timeScale = 0f;
    }
	}
}
