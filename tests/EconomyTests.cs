/*
 * Covers the money and progress bookkeeping kept in Globals, Profile and PlayerPrefs: gold and
 * score counters and their labels, achievements and saving and resetting prefs. It also checks
 * that store purchases, offer-wall gold and video offers only change gold through their success
 * callbacks, along with ad pacing and the back key's priority. Output.Of captures what a call
 * prints, which stands in for the external services.
 */
using UnityEngine;
using Xunit;

public class EconomyTests
{
	[Fact]
	public void GoldScoreAndPrefs()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		PlayerPrefs.SetInt("totalStars", 17);
		// AddGold raises both the profile gold and the level gold and pads the labels to five
		// digits. The stars label is refreshed from totalStars at the same time.
		Globals.AddGold(42);
		Assert.Equal(42, Profile.gold);
		Assert.Equal(42, Globals.levelGold);
		Assert.Equal("00042", globals.balanceLabel.text);
		Assert.Equal("Your Balance: 00042 chests", globals.balanceTxt.text);
		Assert.Equal("017/036", globals.starsLabel.text);
		// With portal cleared, AddScore finds _portal again, and each call also counts one level
		// kill.
		Globals.portal = null;
		Globals.AddScore(5);
		Assert.Equal(5, Globals.score);
		Assert.Equal(1, Globals.levelKills);
		Assert.Equal("_portal", Globals.portal.name);
		// Saving submits the gold total as a high score and writes the score to the score key.
		Assert.Contains("SubmitHighScore 42 to " + Globals.OPENFEINT_LD_GOLD_COLLECTED, Output.Of(Globals.SavePlayerPrefs));
		Assert.Equal(5, PlayerPrefs.GetInt("score"));
		PlayerPrefs.SetInt(Globals.WEAPONS_PREF_NAME + 1, 1);
		// Weapon flags are read from WEAPONS_PREF_NAME plus the index, four of them, and loading
		// leaves gold as it was.
		Globals.LoadPlayerPrefs();
		Assert.Equal(new[] { false, true, false, false }, Globals.weaponsUnlocked);
		Assert.Equal(42, Profile.gold);
		Globals.ResetPlayerPrefs();
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		PlayerPrefs.SetInt("post_facebook", 1);
		globals.OnApplicationQuit();
		Assert.Equal(0, PlayerPrefs.GetInt("post_facebook"));
	}

	[Fact]
	public void KillsUnlockTheNextAchievementUntilTheLast()
	{
		Launch.Dungeon(firstGame: true);
		// From score 8, reaching 9 unlocks nothing and reaching 10 unlocks achievement 0. That
		// stores the next index (1) and the next threshold (20) and shows the message from the
		// matching OPENFEINT_ACHIEVEMENTS_MESSAGE entry.
		Globals.score = 8;
		Assert.DoesNotContain("UnlockAchievement", Output.Of(() => Globals.AddScore(1)));
		Assert.Contains("UnlockAchievement " + Globals.OPENFEINT_ACHIEVEMENTS[0], Output.Of(() => Globals.AddScore(1)));
		Assert.True(Globals.achievementMsg.activeSelf);
		Assert.Equal(Globals.OPENFEINT_ACHIEVEMENTS_MESSAGE[0], (Globals.achievementMsg.GetComponentInChildren(typeof(UILabel)) as UILabel).text);
		Assert.Equal(1, PlayerPrefs.GetInt("Current Achievement"));
		Assert.Equal(20, Globals.currentAchievementScore);
		// Once currentAchievement is past the last entry, no further score unlocks anything.
		Globals.currentAchievement = Globals.OPENFEINT_ACHIEVEMENTS.Length;
		Globals.score = 100000;
		Assert.DoesNotContain("UnlockAchievement", Output.Of(() => Globals.AddScore(1)));
	}

	[Fact]
	public void PurchasesAreAskedForAndOnlyTheBillingSuccessGrantsGold()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		// The buy calls only request the product, and gold is unchanged until PurchasedItemPack(2)
		// grants 5000.
		Assert.Contains("BuyProduct gold_pack_1: not purchased", Output.Of(globals.PurchasePack1));
		Assert.Contains("BuyProduct gold_pack_2", Output.Of(globals.PurchasePack2));
		Assert.Contains("BuyProduct gold_pack_3", Output.Of(globals.PurchasePack3));
		Assert.Equal(0, Profile.gold);
		globals.PurchasedItemPack(2);
		Assert.Equal(5000, PlayerPrefs.GetInt("gold"));
	}

	[Fact]
	public void FreeGoldFromTheOfferWall()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		Assert.Contains("ShowOfferWall", Output.Of(globals.FreeGold));
		// Offer-wall gold is saved and announced in a popup that shows only OK.
		globals.FreeGoldReceived(30);
		Assert.Equal(30, PlayerPrefs.GetInt("gold"));
		PopUpManager popUp = PopUpManager.GetInstance();
		Assert.Equal("Gold received: 30", popUp.message.text);
		Assert.True(popUp.okButton.activeSelf);
		Assert.False(popUp.cancelButton.activeSelf);
		Launch.Scene(1);
		Assert.Contains("ShowOfferWall", Output.Of(Launch.Get<FreeGoldButton>("ButtonFreeGoldVungle").FreeGold));
	}

	[Fact]
	public void AVideoIsOfferedAndNoneIsAvailable()
	{
		Launch.Scene(1);
		PopUpManager popUp = PopUpManager.GetInstance();
		Program.Click("ButtonFreeGoldVungle");
		Assert.Equal("Watch a video to get 50 gold?", popUp.message.text);
		Program.Click("Cancel");
		// Cancel closes the popup within two frames. OK leaves time running, and the next frame
		// shows the no-video message with time frozen.
		Program.Frames(2);
		Assert.False(popUp.gameObject.activeSelf);
		Program.Click("ButtonFreeGoldVungle");
		Program.Click("OK");
		Assert.Equal(1f, Time.timeScale);
		Program.Frames(1);
		Assert.True(popUp.gameObject.activeSelf);
		Assert.Equal("No video is available right now.", popUp.message.text);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void AdsFromTheThirdMatchOn()
	{
		// The first two calls show nothing. The third requests an interstitial and the fourth
		// another request. totalMatches counts every call, reaching 4.
		Assert.DoesNotContain("AdMob", Output.Of(() => { AdsManager.ShowAds("a"); AdsManager.ShowAds("a"); }));
		Assert.Contains("AdMob.requestInterstital", Output.Of(() => AdsManager.ShowAds("a")));
		Assert.Contains("PlayHaven.Request a", Output.Of(() => AdsManager.ShowAds("a")));
		Assert.Equal(4, PlayerPrefs.GetInt("totalMatches"));
	}

	[Fact]
	public void TheBackKeyPressesTheFirstBackButtonInPriorityOrder()
	{
		Globals globals = Launch.Dungeon(firstGame: true);
		PopUpManager popUp = PopUpManager.GetInstance();
		// While the tutorial is open, Back does nothing. After it closes, Back toggles the pause
		// menu. An open popup is dismissed first without running its SimplePause action, then the
		// forge closes. With time frozen, Back no longer opens the pause menu. In the menu scene
		// it closes the About panel.
		Back();
		Assert.False(globals.pauseMenu.activeSelf);
		Launch.Get<Tutorial>("TutorialManager").Close();
		Back();
		Assert.True(globals.pauseMenu.activeSelf);
		Back();
		Assert.False(globals.pauseMenu.activeSelf);
		globals.ShowForge(null);
		ButtonAction action = new ButtonAction();
		action.Init(globals.gameObject, "SimplePause", null);
		popUp.Show("", "", PopUpManager.PopUpButtons.OkCancel, action);
		Back();
		Assert.False(popUp.gameObject.activeSelf);
		Assert.False(Globals.paused);
		Assert.True(globals.itemForge.activeSelf);
		Back();
		Assert.False(globals.itemForge.activeSelf);
		Time.timeScale = 0;
		Back();
		Assert.False(globals.pauseMenu.activeSelf);
		Launch.Scene(1);
		Menu menu = Launch.Get<Menu>("Menu");
		menu.About();
		Back();
		Assert.False(menu.panelAbout.activeSelf);
	}

	static void Back()
	{
		// The press is only read on a frame update, hence the one-frame wait.
		Host.Press(KeyCode.Escape);
		Program.Frames(1);
	}
}
