// Stand-in for the Play Games and in-app billing plug-ins, which can't be had here. Each call prints one
// line. The sign-in answer arrives later as a message to the GPGManager object in the scene. Billing
// answers unpaid: purchaseSucceededEvent is raised by nothing but a test's own call.
using System;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		internal static bool signedIn;

		static void Print (string call, params object[] args)
		{
			Debug.Log("PlayGameServices." + call + "(" + string.Join(", ", args) + ")");
		}

		public static void init (string clientId, bool option1, bool option2, bool option3) { Print("init", clientId, option1, option2, option3); }
		// Only asks: the answer comes as authenticationSucceeded or authenticationFailed to GPGManager.
		public static void authenticate () { Print("authenticate"); }
		public static bool isSignedIn () { return signedIn; }
		public static void signOut () { Print("signOut"); signedIn = false; }
		public static void showLeaderboards () { Print("showLeaderboards"); }
		public static void showLeaderboard (string leaderboardId) { Print("showLeaderboard", leaderboardId); }
		public static void showAchievements () { Print("showAchievements"); }
		public static void submitScore (string leaderboardId, long score, string tag) { Print("submitScore", leaderboardId, score, tag); }
		public static void unlockAchievement (string achievementId, bool option) { Print("unlockAchievement", achievementId, option); }
	}

	public class GPGManager : MonoBehaviour
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		void authenticationSucceeded (string param)
		{
			PlayGameServices.signedIn = true;
			authenticationSucceededEvent?.Invoke(param);
		}

		void authenticationFailed (string error)
		{
			authenticationFailedEvent?.Invoke(error);
		}
	}

	public static class GoogleIAB
	{
		public static void init (string publicKey)
		{
			Debug.Log("GoogleIAB.init(" + publicKey + ")");
		}
	}

	public static class GoogleIABManager
	{
		public static Action<GooglePurchase> purchaseSucceededEvent;
	}

	public class GooglePurchase
	{
		public string productId;
	}
}
