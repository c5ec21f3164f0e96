/*
 * Fills the results panel after a level and shows it in either a victory or a defeat layout.
 * ShowVictory and ShowDefeat both call Init first, which copies the level's gold and kills from
 * Globals and reads the completion time from the NextLevel component on the object named _portal.
 * On victory, AnimateStars plays each earned star's tweens 1.5 seconds apart, and animationDone
 * lights the matching glow and particle effect. ButtonPress moves on to the upgrade screen when
 * stat points remain, and to the next level otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class EndLevelScreen : MonoBehaviour
{
	public UILabel title;

	public GameObject summaryGO;
	public UILabel coinLabel;
	public UILabel killsLabel;
	public UILabel timeLabel;
	public GameObject freeCoinsButton;
	public GameObject freeCoinsButtonCollider;
	public UISprite[] summaryGlows = new UISprite[2];

	public GameObject starsGO;
	public UISprite[] stars = new UISprite[Constants.MAX_STARS];
	public UISprite[] starGlows = new UISprite[Constants.MAX_STARS]; 	
	public GameObject effectsCamera;
	public ParticleSystem[] starEffects = new ParticleSystem[Constants.MAX_STARS];
	
	GameObject globalsTarget;
	Globals globals;
	
	public virtual void Start()
	{
		// Start must run before ButtonPress, which uses the Globals component cached here from the
		// camera object.
		globalsTarget = GameObject.Find("_Main Camera");
		globals = globalsTarget.GetComponent(typeof(Globals)) as Globals;
	}

	public virtual void Init()
	{
		coinLabel.text = Globals.levelGold.ToString(); 
		killsLabel.text = Globals.levelKills.ToString();
		timeLabel.text = TimeToString((GameObject.Find("_portal").GetComponent(typeof(NextLevel)) as NextLevel).finalCompletionTime);
	}
	
	public virtual void ShowVictory(int levelStars)
	{
		Init();
		title.text = Localization.instance.Get("STR_VICTORY");
		// Stars and glows begin at zero alpha, so they become visible only through their tweens
		// and animationDone.
		for(int i=0; i<stars.Length; i++)
		{
			stars[i].alpha = 0;
			starGlows[i].alpha = 0;
		}

		summaryGO.transform.localPosition = new Vector3(summaryGO.transform.localPosition.x, 12, summaryGO.transform.localPosition.z);

		StartCoroutine(AnimateStars(levelStars));

		EasyAnalytics.Instance.sendEventWith(Constants.ANALYTICS_CAT_LEVEL, Constants.ANALYTICS_ACT_LEVEL_COMPLETED, PlayerPrefs.GetString("lastloadedlevel"), levelStars); 
		// The first, fourth and seventh levels of world 0 request the rate-game placement, and
		// every other win requests the win promotion.
		if( PlayerPrefs.GetString("lastloadedlevel") == "world 0 level 1" || 
			PlayerPrefs.GetString("lastloadedlevel") == "world 0 level 4" ||
			PlayerPrefs.GetString("lastloadedlevel") == "world 0 level 7"
		)
			PlayHavenPlugin.instance.Request(Constants.PLAYHAVEN_RATE_GAME);
		else
			PlayHavenPlugin.instance.Request(Constants.PLAYHAVEN_PROMO_WIN);

		Globals.ChangeMusic(MUSIC_TYPE.VICTORY);

		if(!Constants.PAID_VERSION)
		{
			freeCoinsButton.SetActive(true);
			freeCoinsButtonCollider.SetActive(true);
		}
		else
		{
			freeCoinsButton.SetActive(false);
			freeCoinsButtonCollider.SetActive(false);
		}
	}
	
	public virtual void ShowDefeat()
	{
		Init();
		title.text = Localization.instance.Get("STR_DEFEAT");

		starsGO.SetActiveRecursively(false);
		for(int i=0; i<summaryGlows.Length; i++)
			summaryGlows[i].alpha = 0;
		summaryGO.transform.localPosition = new Vector3(summaryGO.transform.localPosition.x, 80, summaryGO.transform.localPosition.z);
		EasyAnalytics.Instance.sendEventWith(Constants.ANALYTICS_CAT_LEVEL, Constants.ANALYTICS_ACT_LEVEL_FAILED, PlayerPrefs.GetString("lastloadedlevel"), 0);
		Globals.ChangeMusic(MUSIC_TYPE.DEFEAT);
		PlayHavenPlugin.instance.Request(Constants.PLAYHAVEN_PROMO_LOSE);

		freeCoinsButton.SetActive(false);
		freeCoinsButtonCollider.SetActive(false);
	}
	
	public virtual void Update(){}
	
	public virtual IEnumerator AnimateStars (int levelStars){ //a coroutine method

		if(!effectsCamera.active)
			effectsCamera.SetActive(true);
		// levelStars must not exceed stars.Length, since stars[i] is indexed directly.
		for(int i=0; i<levelStars; i++)
		{
			foreach (Component star in stars[i].GetComponents(typeof(UITweener))) {
				(star as UITweener).Play(true);
			}
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	/// <summary>
	/// Finds the finished tween's star by comparing game objects, so a tween on an object outside
	/// stars changes nothing.
	/// </summary>
	public virtual void animationDone(UITweener star)
	{
		for(int i=0; i<stars.Length; i++)
		{
			if (star.gameObject == stars[i].gameObject)
			{
				starGlows[i].alpha = 1;
		
				starEffects[i].Play(); 
			}
		}
	}
	
	public virtual void ButtonPress()
	{
		effectsCamera.SetActive(false);

		if(Profile.statPoints > 0)
		{
			gameObject.SetActiveRecursively(false);
			globals.ShowUpgrade(true);
		}
		else
			StartCoroutine(globals.NextLevel());
	}
	
	/// <summary>
	/// Minutes and Seconds are parts of the span, so 3725 seconds shows as 02:05 and the hour is
	/// dropped.
	/// </summary>
	public virtual string TimeToString(float time)
	{
		TimeSpan span = TimeSpan.FromSeconds(time);
		return String.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);		
	}
	
	public virtual void Main (){}
}
