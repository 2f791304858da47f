/*
 * Drives the front-end scenes through Player commands and checks what they show, load and log.
 * Every test starts through Start, which resets the static test hooks that outlive a test in the
 * process: the billing answer, the analytics sessions and the fetch counter. It also sets
 * EXTERNAL_STORAGE and, when asked, isTealPurchased, which decides the menu's buttons. xUnit
 * disposes each test's instance after it runs, so Dispose clears the variable and the billing
 * answer again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The front end played from its scenes: OBB boot, splash video, front menu, Tealc purchase screen, logo splash.
public class FrontTests : IDisposable
{
	/// <summary>
	/// The 5 in this name is the version that the present-file test checks with
	/// Caching.IsVersionCached. Each test that wants the file writes it into its own storage
	/// folder.
	/// </summary>
	const string Obb = "main.5.com.raldania.sgapp.obb";

	// A scene with no billing switch, no analytics yet, isTealPurchased set when teal >= 0, and EXTERNAL_STORAGE
	// (this machine plays an Android device with that external storage when it is set).
	static Player Start(string scene, int teal = -1, string storage = null)
	{
		// teal -1 leaves isTealPurchased unset. A null storage removes EXTERNAL_STORAGE from the
		// process environment.
		return Play.Start(scene, () => {
			Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
			IABAndroid.testAnswerPurchased = false;
			FlurryAndroid.Sessions.Clear();
			GooglePlayDownloader.fetchRequests = 0;
			if (teal >= 0)
				PlayerPrefs.SetInt("isTealPurchased", teal);
		});
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", null);
		IABAndroid.testAnswerPurchased = false;
	}

	static string Folder()
	{
		// A new GUID-named folder under the temp path on each call, so no test sees another test's
		// OBB; the folder is not deleted afterwards.
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void DownloadObbOnThisMachineOnlySaysItNeedsAndroid()
	{
		Player p = Start("DownloadObb");
		// Without EXTERNAL_STORAGE the scene shows only its message and stays, with no fetch
		// asked, even after 7 s.
		List<string> shown = p.Run("wait 7", "show");
		Assert.Contains("label GUI: Use GooglePlayDownloader only on Android device!", shown);
		Assert.Equal("DownloadObb", p.Scene());
		Assert.Equal(0, GooglePlayDownloader.fetchRequests);
	}

	[Fact]
	public void DownloadObbLoadsThePresentObbThenTheSplash()
	{
		string dir = Folder();
		File.WriteAllText(Path.Combine(dir, Obb), "bundle");
		Player p = Start("DownloadObb", storage: dir);
		// With the OBB present, no GUI message shows in 5 s, and the splash movie plays within a
		// further second.
		Assert.DoesNotContain(p.Run("wait 5", "show"), l => l.StartsWith("label GUI"));
		Assert.Equal("DownloadObb", p.Scene());
		Assert.Contains("movie: VALRALIN_ZENVATEC_IPAD.mp4", p.Run("wait 1", "show"));
		Assert.True(Caching.IsVersionCached("file://" + Path.Combine(dir, Obb), 5));
		Assert.Equal(0, GooglePlayDownloader.fetchRequests);
	}

	// With no OBB the fetch is asked once, and the polling goes on until the file is there.
	[Fact]
	public void DownloadObbWithoutTheFileFetchesOnceAndKeepsPolling()
	{
		string dir = Folder();
		Player p = Start("DownloadObb", storage: dir);
		Assert.Contains(p.Run("wait 10", "show"), l => l.StartsWith("log: GooglePlayDownloader.FetchOBB"));
		Assert.Equal("DownloadObb", p.Scene());
		Assert.Equal(1, GooglePlayDownloader.fetchRequests);
		// The file appears only after the first fetch. The next 6 s of polling find it and reach
		// the movie without a second fetch.
		File.WriteAllText(Path.Combine(dir, Obb), "bundle");
		Assert.Contains("movie: VALRALIN_ZENVATEC_IPAD.mp4", p.Run("wait 6", "show"));
		Assert.Equal(1, GooglePlayDownloader.fetchRequests);
	}

	[Fact]
	public void SpecialSplashInitsBillingPlaysTheMovieAndOpensTheMenu()
	{
		List<string> shown = Start("SpecialSplash").Run("show");
		Assert.Equal("scene: SpecialMenu", shown[1]);
		Assert.Contains("purchase: init YOUR_GOOGLE_PLAY_PUBLIC_KEY", shown);
		Assert.Contains("movie: VALRALIN_ZENVATEC_IPAD.mp4", shown);
	}

	// The purchase button shows until isTealPurchased is set, Play only after.
	[Theory]
	[InlineData(-1, "TealcPurchase", "TealcPlay")]
	[InlineData(0, "TealcPurchase", "TealcPlay")]
	[InlineData(1, "TealcPlay", "TealcPurchase")]
	public void SpecialMenuShowsTheGroupOfThePurchase(int teal, string shownButton, string hiddenButton)
	{
		List<string> shown = Start("SpecialMenu", teal).Run("wait 0.1", "show");
		// -1 (key unset) and 0 both give the purchase button; only 1 swaps it for Play. Command
		// and Golf show in every case.
		Assert.Contains(shown, l => l.StartsWith("active ") && l.EndsWith("/" + shownButton));
		Assert.DoesNotContain(shown, l => l.EndsWith("/" + hiddenButton));
		Assert.Contains("active UI Root/Command", shown);
		Assert.Contains("active UI Root/Golf", shown);
	}

	[Theory]
	[InlineData("Command", 0, "loadScene", "Command Center Started")]
	[InlineData("Golf", 0, "loadSceneMinigolf", "MiniGolf Started")]
	[InlineData("TealcPurchase", 0, "SpecialTealPurchase", "TealC Purchase Screen Started")]
	[InlineData("TealcPlay", 1, "MainMenu", "Tealc Play Started")]
	public void SpecialMenuButtonsLogTheirEventAndLoadTheirScene(string button, int teal, string scene, string analytics)
	{
		List<string> shown = Start("SpecialMenu", teal).Run("wait 0.1", "click " + button, "show");
		// The first scene line after the click is the scene this button loads.
		Assert.Equal("scene: " + scene, shown.First(l => l.StartsWith("scene: ")));
		Assert.Contains("event: " + analytics, shown);
	}

	[Fact]
	public void SpecialMenuCreditsOpenScrollAndCloseAndFacebookOpensItsPage()
	{
		Player p = Start("SpecialMenu");
		Assert.DoesNotContain(p.Run("wait 0.1", "show"), l => l.Contains("CreditsText"));
		Assert.Contains("label UI Root/CreditsPanel/CreditsText: Credits", p.Run("click Credits", "show"));
		float y = GameObject.Find("CreditsText").transform.position.y;
		p.Run("wait 1");
		// The credits text is expected to have scrolled upward after one second.
		Assert.True(GameObject.Find("CreditsText").transform.position.y > y);
		Assert.DoesNotContain(p.Run("click CreditsBack", "show"), l => l.Contains("CreditsText"));
		Assert.Contains("url: http://www.facebook.com/officialstargatesg1", p.Run("click Facebook", "show"));
	}

	// The Plugins object is kept across loads: coming back neither makes a second one, starts a second session
	// nor lowers the quality again.
	[Fact]
	public void ReturningToSpecialMenuKeepsOnePluginsDirAndOneSession()
	{
		Player p = Start("SpecialMenu");
		p.Run("wait 0.1", "click TealcPurchase", "wait 0.1", "click Back", "wait 0.1");
		Assert.Equal("SpecialMenu", p.Scene());
		// Skip(1) drops the first line of the where output, leaving one line per Plugins_Dir
		// found.
		Assert.Single(p.Do("where Plugins_Dir").Skip(1));
		Assert.Single(FlurryAndroid.Sessions);
		Assert.Equal(2, QualitySettings.GetQualityLevel());	// one level below Good, once a run
	}

	// Billing answers not purchased: nothing is unlocked and the screen stays.
	[Fact]
	public void TealPurchaseAndRestoreAnsweredNotPurchasedUnlockNothing()
	{
		Player p = Start("SpecialTealPurchase");
		// With testAnswerPurchased false, both purchase and restore come back cancelled and the
		// key stays 0.
		List<string> shown = p.Run("wait 0.1", "click Purchase", "wait 0.2", "click Restore", "wait 0.2", "show");
		Assert.Contains("purchase: com.raldania.sgapp.tealc cancelled", shown);
		Assert.Contains("purchase: restore cancelled", shown);
		Assert.Equal("scene: SpecialTealPurchase", shown.First(l => l.StartsWith("scene: ")));
		Assert.Equal(0, PlayerPrefs.GetInt("isTealPurchased", 0));
	}

	// When billing answers purchased the key is set and saved (a new run finds it) and MainMenu loads.
	[Fact]
	public void TealPurchaseAnsweredPurchasedUnlocksTheGame()
	{
		Player p = Start("SpecialTealPurchase");
		IABAndroid.testAnswerPurchased = true;
		List<string> shown = p.Run("wait 0.1", "click Purchase", "wait 0.2", "show");
		Assert.Contains("purchase: com.raldania.sgapp.tealc purchased", shown);
		Assert.Equal("MainMenu", p.Scene());
		IABAndroid.testAnswerPurchased = false;
		// A new Player made without Start's setup reads the saved prefs, so TealcPlay showing
		// there means isTealPurchased was stored.
		Player again = new Player("SpecialMenu");
		Assert.Contains("active UI Root/TealPurchased/TealcPlay", again.Run("wait 0.1", "show"));
	}

	// Only the Tealc product unlocks: the trailer's test purchase succeeding leaves the key alone.
	[Fact]
	public void TrailerLogsPlaysTheMovieAndItsTestPurchaseUnlocksNothing()
	{
		Player p = Start("SpecialTealPurchase");
		IABAndroid.testAnswerPurchased = true;
		// The trailer buys the test product, not the Tealc one, so even a purchased answer leaves
		// the key at 0 and the screen in place.
		List<string> shown = p.Run("wait 0.1", "click Trailer", "wait 0.2", "show");
		Assert.Contains("event: Trailer started", shown);
		Assert.Contains("movie: TR_Trailer.mp4", shown);
		Assert.Contains("purchase: android.test.purchased purchased", shown);
		Assert.Equal("SpecialTealPurchase", p.Scene());
		Assert.Equal(0, PlayerPrefs.GetInt("isTealPurchased", 0));
		p.Run("click Back");
		Assert.Equal("SpecialMenu", p.Scene());
	}

	[Fact]
	public void SplashShowsTheLogoForTwoSecondsThenTheMenu()
	{
		Player p = Start("Splash");
		// At 1.9 s the output past its first two lines is only the scene line; by 2.1 s the logo
		// is hidden and the menu shows.
		Assert.Equal(new[] { "scene: Splash" }, p.Run("wait 1.9", "show").Skip(2));
		Assert.EndsWith("active", p.Do("where Logo")[1]);
		List<string> shown = p.Run("wait 0.2", "show");
		Assert.EndsWith("inactive", p.Do("where Logo")[1]);
		Assert.Contains("active UI Root/Menu/Start", shown);
		Assert.Contains("active UI Root/Social/Facebook", shown);
		Transform text = UnityEngine.Object.FindObjectOfType<CreditsInteraction>().textLabel;
		Vector3 start = text.position;
		Assert.Contains("label UI Root/CreditsPanel/CreditsText: Credits", p.Run("click Credits", "show"));
		p.Run("wait 1");
		Assert.True(text.position.y > start.y);
		p.Run("click CreditsBack");
		Assert.EndsWith("inactive", p.Do("where CreditsPanel")[1]);
		// CreditsBack puts the text back where it started, within 1e-4.
		Assert.True(Vector3.Distance(start, text.position) < 1e-4f);
		Assert.Contains("url: http://www.facebook.com/officialstargatesg1", p.Run("click Facebook", "show"));
		p.Run("click Start");
		Assert.Equal("loadScene", p.Scene());
	}
}
