/*
 * Runs Program.Load once and drives the scene with the same command lines the console start reads,
 * comparing the console output of each step. All tests share one scene, one clock, the pending
 * Invokes and the sign-in flag. For that reason, tests put back what they change or first bring
 * the state to a known point.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

// The scripts cache Instance and the stand-ins keep the scene in static state: one scene, one class.
public class JobTests
{
	/// <summary>
	/// AndroidJavaObject prints its name before each call, and GetStatic appends the field name,
	/// which gives the "mContext." prefix seen below.
	/// </summary>
	const string Java = "com.bribevia.moregames.webViewClass.";
	static readonly string started;

	static JobTests ()
	{
		// The output of the start, including the init calls, is kept for the tests that assert on
		// it.
		started = Capture(Program.Load);
	}

	/// <summary>
	/// Console.Out is left on this writer afterwards, and each new Capture replaces it; Debug.Log
	/// and print write to the console, so their output is captured too.
	/// </summary>
	static string Capture (Action action)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	/// <summary>
	/// Unlike Main, this calls Frame directly, so an exception fails the test instead of being
	/// printed.
	/// </summary>
	static string Run (params string[] lines)
	{
		return Capture(() => { foreach(string line in lines) Program.Frame(line); });
	}

	static void SignOut ()
	{
		// Toggling only when signed in leaves the test signed out whatever an earlier test did.
		if(PlayGameServices.isSignedIn()) Run("BribeviaPGS SignInOut");
	}

	[Fact]
	public void PopupIconsStandAtTheEdgesAndOpenTheirUrls ()
	{
		var popup = BribeviaAdsManager.Instance.PopupAd;
		// A box of width 2 centred at 6.75 covers 5.75 to 7.75, which holds the tap at 7.625; the
		// tap at 100 lands on -6.75. The tap at 400 maps to -3, where no box lies.
		Assert.Equal(6.75f, popup.RightIcon.transform.position.x);
		Assert.Equal(-6.75f, popup.LeftIcon.transform.position.x);
		Assert.Same(BribeviaAdsManager.Instance.LeftIconTexture, popup.LeftIcon.renderer.material.mainTexture);
		Assert.Equal("OpenURL https://example.com/right\nOpenURL https://example.com/left\n", Run("tap 1250 400", "tap 100 400"));
		Assert.Equal("", Run("tap 400 400"));
	}

	[Fact]
	public void MoreGamesIconFollowsNeedMoreGames ()
	{
		Assert.Contains("URL : market://search?q=pub:SamplePublisher\nOpenURL market://search?q=pub:SamplePublisher", Run("tap 640 400"));
		BribeviaAdsManager.Instance.NeedMoreGames = false;
		// The flag lives on the shared manager, so it is set back to true afterwards.
		Assert.Equal("Came Publisher\nOpenURL market://search?q=pub:SamplePublisher\n", Run("tap 640 400"));
		BribeviaAdsManager.Instance.NeedMoreGames = true;
	}

	[Fact]
	public void MoreGamesPageShowsAndTapsWaitForIt ()
	{
		Assert.Equal(Java + "mContext.setupViewStatic()\n", Run("BribeviaMoreGames AndroidCallNonStatic"));
		Assert.Equal(Java + "showWebView(https://example.com/moregames, com.example.samplegame)\n", Run("BribeviaMoreGames AndroidCallStatic", "tap 1250 400"));
		Assert.DoesNotContain("showWebView", Run("key Escape"));
		Assert.Equal("OpenURL market://search?q=pub:SamplePublisher\n", Run("BribeviaMoreGames ShowMoreGames"));
	}

	[Fact]
	public void EscapeOpensTheExitPageOrClosesWhatShows ()
	{
		// Hides the page first so that Escape starts from nothing showing; at the end the page is
		// hidden again for later tests.
		Run("BribeviaMoreGames unityhideWebView x");
		Assert.Contains(Java + "showWebView(https://example.com/exit", Run("key Escape"));
		Assert.Contains(Java + "hideWebView()", Run("key Escape"));
		Assert.EndsWith(Java + "hideWebView()\n", Run("BribeviaMoreGames AndroidCallStatic", "key Escape"));
		Run("key Escape");
		Assert.Contains("exit", Run("BribeviaMoreGames unityhideWebView x", "key Escape"));
		Run("BribeviaMoreGames unityhideWebView x");
	}

	[Fact]
	public void SharingJoinsTextAndLink ()
	{
		Assert.Equal(Java + "WhatsAppShare(Hi\\nhttps://x)\n" + Java + "shareTwitter(Hi\\nhttps://x)\n" + Java + "shareFBMessenger(Hi\\nhttps://x)\n" + Java + "nativeshare(https://example.com/samplegame, Sample Game\\nA sample game.)\n",
			Run("BribeviaMoreGames WhatsappShare Hi|https://x", "BribeviaMoreGames TwitterShare Hi|https://x", "BribeviaMoreGames FBMessangerShare Hi|https://x", "BribeviaMoreGames Share"));
	}

	[Fact]
	public void PopupsReachTheAndroidSideAndThePromoAnswerComesBack ()
	{
		Assert.Contains(Java + "showRatePopup(Sample Game)", Run("BribeviaMoreGames ShowRatePopup"));
		Assert.Contains(Java + "showPromo(Sample Game, BribeviaMoreGames, PromoCallBack, New level)", Run("BribeviaMoreGames ShowPromoPopup New level"));
		Assert.Contains("yes", Run("BribeviaMoreGames PromoCallBack yes"));
		Assert.Contains(Java + "showToastMessage(Saved)", Run("BribeviaMoreGames ShowToast Saved"));
	}

	[Fact]
	public void GplusHidesAfterTwoSecondsAndShowsAgain ()
	{
		GameObject gplus = GPlus.Instance.gameObject;
		Run("BribeviaMoreGames HideGplus");
		Assert.False(gplus.activeSelf);
		// ShowGplus shows the object and unityhideGplus schedules an Invoke. The object is still
		// active after 1.9 seconds, hidden by 2.1, and shown again by 2.6, because Wait runs every
		// Invoke that falls due.
		Run("BribeviaMoreGames ShowGplus", "BribeviaMoreGames unityhideGplus x", "wait 1.9");
		Assert.True(gplus.activeSelf);
		Run("wait 0.2");
		Assert.False(gplus.activeSelf);
		Run("wait 0.5");
		Assert.True(gplus.activeSelf);
	}

	[Fact]
	public void SignInIsRetriedAtStartOnlyAfterASuccess ()
	{
		// Start already ran during Load, so its init call is in the captured start output.
		Assert.Contains("PlayGameServices.init(sample-client-id, True, True, True)", started);
		SignOut();
		Assert.Contains("authenticate()", Run("BribeviaPGS AuthenticatePlayer"));
		// This is the message that completes a sign-in that was asked for.
		Run("GPGManager authenticationSucceeded ok");
		Assert.Contains("signOut()", Run("BribeviaPGS SignInOut"));
		Assert.Contains("authenticate()", Run("BribeviaPGS Start"));
		Run("GPGManager authenticationFailed no");
		// After a failed answer, Start no longer asks to sign in.
		Assert.DoesNotContain("authenticate()", Run("BribeviaPGS Start"));
	}

	[Fact]
	public void PagesOpenAtOnceOrAfterTheNextSignInOnce ()
	{
		SignOut();
		Assert.DoesNotContain("showLeaderboard", Run("BribeviaPGS ShowLeaderBoard"));
		// A page asked for while signed out opens when the next sign-in succeeds, and only once,
		// as the last assert checks.
		Assert.Contains("showLeaderboard(sample-leaderboard)", Run("GPGManager authenticationSucceeded ok"));
		Assert.Equal("PlayGameServices.showAchievements()\nPlayGameServices.showLeaderboards()\n", Run("BribeviaPGS ShowAchievements", "BribeviaPGS ShowLeaderBoards"));
		Assert.DoesNotContain("show", Run("BribeviaPGS SignInOut", "GPGManager authenticationSucceeded ok"));
	}

	[Fact]
	public void AFailedSignInDropsThePagesAskedFor ()
	{
		SignOut();
		Run("BribeviaPGS ShowAchievements", "GPGManager authenticationFailed no");
		Assert.DoesNotContain("show", Run("BribeviaPGS AuthenticatePlayer", "GPGManager authenticationSucceeded ok"));
	}

	[Fact]
	public void ScoresAndAchievementsAreSubmitted ()
	{
		// "42" arrives as a string and Engine.Call converts it to the parameter type.
		Assert.Equal("PlayGameServices.submitScore(sample-leaderboard, 42, BestScore)\nPlayGameServices.unlockAchievement(achievement-1, True)\nPlayGameServices.unlockAchievement(achievement-2, True)\n",
			Run("BribeviaPGS SubmitScore 42", "BribeviaPGS UnlockAchievements"));
	}

	[Fact]
	public void APurchaseRaisedByTheTestReachesTheHandler ()
	{
		Assert.Contains("GoogleIAB.init(sample-key)", started);
		// Invoking the delegate directly throws if no handler was added during Load.
		Assert.Equal("Purchased successfully\n", Capture(() => GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "sku6" })));
	}
}
