/*
 * Bridges the game to an Android Java helper class for web-view pages, share sheets, rate and
 * promo popups and toasts, mostly by calling its static methods through AndroidJavaClass. Two
 * flags track which web view is open. AndroidCallStatic sets IsMoreGamesShowing, and the Escape
 * handler in Update opens or closes an exit page. unityhideWebView, which the shown C# code never
 * calls, clears both flags. The GameObjName captured in Start is passed with the PromoCallBack
 * method name when the promo popup is shown.
 */
using UnityEngine;

public class BribeviaMoreGames : MonoBehaviour {
	[HideInInspector]
	public bool IsMoreGamesShowing;
	[HideInInspector]
	public bool IsExitShowing;
	[HideInInspector]
	public string MoreGamesURL;
	[HideInInspector]
	public string ExitPageURL;
	[HideInInspector]
	public string GameObjName;
	// Use this for initialization
	void Start () {
		// ShowPromoPopup sends this name, so it has to be set before a promo is requested.
		GameObjName = gameObject.name;
	}
	
	public void AndroidCallNonStatic()
	{
		// create the Android class
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			// Unlike the other calls, this reads the static mContext object and calls
			// setupViewStatic on that instance.
			using( var jc2 = jc.GetStatic<AndroidJavaObject>("mContext") )
			{
				jc2.Call( "setupViewStatic" );
			}
		}
	}
	public void AndroidCallStatic()
	{
		// create the Android class
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			// The flag is what makes the next Escape press close this page instead of opening the
			// exit page.
			jc.CallStatic( "showWebView", MoreGamesURL,AdIDs.GamePackageName );
			IsMoreGamesShowing = true;
		}
	}
	
	void OnGUI () {
	}
	
	public void ShowMoreGames(){
		
		
		string URL = string.Format("market://search?q=pub:{0}",BribeviaAdsManager.Instance.PublisherName);
		Application.OpenURL(URL);
		
	}
	
	public void WhatsappShare(string info,string url)
	{
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "WhatsAppShare", info+"\n"+url );
		}
	}
	public void TwitterShare(string info,string url)
	{
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "shareTwitter", info+"\n"+url );
		}
	}
	public void FBMessangerShare(string info,string url)
	{
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "shareFBMessenger", info+"\n"+url );
		}
	}
	public void Share()
	{
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "nativeshare",AdIDs.GameUrl,AdIDs.GameName + "\n"+ AdIDs.Description);
		}
	}
	public void ShowRatePopup()
	{
		Debug.Log("Showing Rate popup");
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "showRatePopup",AdIDs.GameName);
		}
	}
	public void ShowPromoPopup(string Description)
	{
		Debug.Log("Showing Rate popup");
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "showPromo",AdIDs.GameName,GameObjName,"PromoCallBack",Description);
		}
	}
	
	public void ShowToast(string message)
	{
		
		Debug.Log("Showing Rate popup");
		using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) )
		{
			jc.CallStatic( "showToastMessage",message);
		}
	}
	/// <summary>
	/// Clearing both flags means the next Escape press opens the exit page again.
	/// </summary>
	void unityhideWebView(string str)
	{
		
		
		print("---unityhidewebview---");
		
		IsMoreGamesShowing = false;
		IsExitShowing = false;
		
	}
	void PromoCallBack(string str)
	{
		print("---unity promo callback---"+str);
	}
	void unityhideGplus(string str)
	{
		print("---unity hide gplus---");
		// Hides the GPlus view after 2 seconds and shows it again half a second later.
		Invoke("HideGplus",2.0f);
		Invoke("ShowGplus",2.5f);
	}
	
	public void ShowGplus(){
		GPlus.Instance.Show();
	}
	
	public void HideGplus(){
		GPlus.Instance.Hide();
	}
	// Update is called once per frame
	void Update () {
		// Escape closes whichever web view is open, checking more games first; with neither open
		// it shows the exit page, so repeated presses alternate between opening and closing it.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			print("---pluginTest backSPace pressed");
			
			using( var jc = new AndroidJavaClass( "com.bribevia.moregames.webViewClass" ) ) {
					
				
				if(IsMoreGamesShowing){
					jc.CallStatic( "hideWebView" );
					IsMoreGamesShowing = false;
				}else if(IsExitShowing){
					Debug.Log("Is Showing already.. hiding now");
					jc.CallStatic( "hideWebView" );
					
					IsExitShowing = false;
				}else{
					Debug.Log("Is hide already.. showing now");
					jc.CallStatic( "showWebView",ExitPageURL,AdIDs.GamePackageName );
					IsExitShowing = true;
				}
				
			}
		}
		
	}
}
