/*
 * Wraps Google Play Game Services sign-in, leaderboard, score and achievement calls. Start
 * initializes the service and signs in automatically only if a PlayerPrefs key records an earlier
 * success; the auth event handlers set or delete that key. When a leaderboard or the achievements
 * view is requested while signed out, sign-in is started and a flag is set. The success handler
 * then opens the requested view and clears both flags, while failure only clears them.
 */
using UnityEngine;
using Prime31;

public class BribeviaPGS : MonoBehaviour {

	private static BribeviaPGS _instance;
	public string LeaderBoardID;
	public string[] AchievementIDs;

	
	public static BribeviaPGS Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<BribeviaPGS>();
			}
			return _instance;
		}
	} 
	
	void Start () {
		PlayGameServices.init(AdIDs.ClientID,true,true,true);	
		
		// The key exists only after a successful sign-in, so a player who never signed in, or
		// whose last attempt failed, is not prompted at startup.
		if(PlayerPrefs.HasKey("AuthenticatedPGS")){
			AuthenticatePlayer();
		}
	}
	
	/// <summary>
	/// Set by the Show methods while signed out and consumed by the authentication handlers.
	/// </summary>
	private bool showLeaderBoardOnLoggedIn;
	private bool showAchievementsOnLoggedIn;
	void OnEnable(){
		GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
	}

	void HandleauthenticationFailedEvent (string obj)
	{
		Debug.Log("PlayGames Authentication failed");
		
		PlayerPrefs.DeleteKey("AuthenticatedPGS");
		
		showLeaderBoardOnLoggedIn = false;
		showAchievementsOnLoggedIn = false;
	}

	void HandleauthenticationSucceededEvent (string obj)
	
	{
		Debug.Log("PlayGames Authentication successful");
		
		PlayerPrefs.SetString("AuthenticatedPGS","true");
		
		// Opens whichever views were requested before sign-in completed.
		if(showLeaderBoardOnLoggedIn)
			ShowLeaderBoard();
		if(showAchievementsOnLoggedIn)
			ShowAchievements();
		
		showLeaderBoardOnLoggedIn = false;
		showAchievementsOnLoggedIn = false;
	}
	
	void OnDisable(){
		GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
	}
	
	public void AuthenticatePlayer(){
		
		if(!PlayGameServices.isSignedIn())
			PlayGameServices.authenticate();
	}
	
	public void SignInOut(){
		if(!PlayGameServices.isSignedIn())
			PlayGameServices.authenticate();
		else
			PlayGameServices.signOut();
	}
	
	/// <summary>
	/// Opens the list of all leaderboards when signed in; otherwise it sets the same flag as
	/// ShowLeaderBoard, and the success handler acts on that flag by calling ShowLeaderBoard.
	/// </summary>
	void ShowLeaderBoards(){
		
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboards();
		else{
			AuthenticatePlayer();
			showLeaderBoardOnLoggedIn = true;
		}
	}
	
	public void ShowLeaderBoard(){
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboard(LeaderBoardID);
		else{
			AuthenticatePlayer();
			showLeaderBoardOnLoggedIn = true;
		}
	}
	
	public void ShowAchievements(){
		
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showAchievements();
		else{
			AuthenticatePlayer();
			showAchievementsOnLoggedIn = true;
		}
	}
	
	public void SubmitScore(long score){
		// Every score goes to the single LeaderBoardID board.
		Prime31.PlayGameServices.submitScore(LeaderBoardID,score,"BestScore");
	}
	
	public void UnlockAchievement(string id){
		PlayGameServices.unlockAchievement(id,true);
	}
	
	public void UnlockAchievements(){
		// Unlocks every configured achievement, one UnlockAchievement call per id in array order.
		foreach(string id in AchievementIDs)
			UnlockAchievement(id);
	}
}
