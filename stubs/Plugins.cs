// Stand-ins for the game's ad, analytics, social, tournament and store plug-ins (Vungle, AdMob, PlayHaven,
// ChartBoost, EasyAnalytics, Nextpeer, OpenFeint, Flurry, Skillz, StartApp, TapJoy, in-app billing).
// No service is reached from here: each call prints what it would have done. No ad is ever ready,
// billing and the offer wall never grant anything by themselves, Skillz has no tournament in progress.
using UnityEngine;

static class PluginLog
{
	public static void Print(string call) { Debug.Log("[plug-in] " + call); }
}

public static class Vungle
{
	public static bool isAdvertAvailable() { return false; }
	public static void displayAdvert(bool showCloseButton) { PluginLog.Print("Vungle.displayAdvert"); }
}

public static class AdMob
{
	public static void init(string androidId, string iosId) { PluginLog.Print("AdMob.init " + androidId); }
	public static void requestInterstital(string androidUnit, string iosUnit) { PluginLog.Print("AdMob.requestInterstital " + androidUnit + ": no ad"); }
}

public class PlayHavenPlugin
{
	public static readonly PlayHavenPlugin instance = new PlayHavenPlugin();
	public void Request(string placement) { PluginLog.Print("PlayHaven.Request " + placement + ": no content"); }
	public void MoreGames() { PluginLog.Print("PlayHaven.MoreGames"); }
}

public static class ChartBoostAndroid
{
	public static void init(string appId, string signature) { PluginLog.Print("ChartBoost.init " + appId); }
}

public class EasyAnalytics
{
	public static readonly EasyAnalytics Instance = new EasyAnalytics();
	public void trackerWithTrackingId(string id) { PluginLog.Print("Analytics.tracker " + id); }
	public void setStartSession(bool start) { PluginLog.Print("Analytics.startSession " + start); }
	public void sendView(string view) { PluginLog.Print("Analytics.view " + view); }
	public void sendEventWith(string category, string action, string label, long value) { PluginLog.Print("Analytics.event " + category + "/" + action + "/" + label + "/" + value); }
}

public enum NPRankingDisplayStyle { Solo, DisplayAfterEveryTournament }
public enum NPNotificationPosition { TOP, BOTTOM_CENTER }
public class NPGameSettings
{
	public NPRankingDisplayStyle RankingDisplayStyle;
	public NPNotificationPosition NotificationPosition;
}

public static class Nextpeer
{
	public static void Init(string gameKey, NPGameSettings settings) { PluginLog.Print("Nextpeer.Init " + gameKey + " " + settings.RankingDisplayStyle + " " + settings.NotificationPosition); }
	public static void ReportForfeitForCurrentTournament() { PluginLog.Print("Nextpeer.ReportForfeitForCurrentTournament"); }
}

public static class OpenFeint
{
	public static void SubmitHighScore(long score, string leaderboard) { PluginLog.Print("OpenFeint.SubmitHighScore " + score + " to " + leaderboard); }
	public static void UnlockAchievement(string achievement) { PluginLog.Print("OpenFeint.UnlockAchievement " + achievement); }
	public static void SendSocialNotification(string text, string network) { PluginLog.Print("OpenFeint.SendSocialNotification " + network + ": " + text); }
}

public static class FlurryAndroid
{
	public static void logEvent(string name, bool timed) { PluginLog.Print("Flurry.logEvent " + name); }
	public static void onEndSession() { PluginLog.Print("Flurry.onEndSession"); }
}

public static class Skillz
{
	public static bool tournamentIsInProgress() { return false; }
	public static void notifyPlayerAbortWithCompletion() { PluginLog.Print("Skillz.notifyPlayerAbortWithCompletion"); }
}

/// <summary>StartApp's exit ad: shows nothing, then quits.</summary>
public class StartApp : MonoBehaviour
{
	public void StartAppQuit() { PluginLog.Print("StartApp exit ad"); Application.Quit(); }
}

/// <summary>TapJoy's offer-wall manager: it opens nothing and grants no points by itself.</summary>
public class TapJoy : MonoBehaviour
{
	public void ShowOfferWall() { PluginLog.Print("TapJoy.ShowOfferWall"); }
	public void DestroyBanner() { PluginLog.Print("TapJoy.DestroyBanner"); }
}

/// <summary>The in-app billing manager: a purchase is never granted by itself.</summary>
public class IAP : MonoBehaviour
{
	public static IAP instance;
	public string[] productsIOS = new string[0];
	void Awake() { instance = this; }
	public void BuyProduct(string product) { PluginLog.Print("IAP.BuyProduct " + product + ": not purchased"); }
	public void RequestProducts(string[] products) { PluginLog.Print("IAP.RequestProducts " + products.Length); }
}
