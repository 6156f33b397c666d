/*
 * Holds the publisher name, page URLs and icon textures set on it and references the more-games
 * and popup components. In Start it copies those settings onto both components, then calls
 * SetPositions on the popup. Instance is found in the scene on first use and cached after that.
 */
using UnityEngine;

public class BribeviaAdsManager : MonoBehaviour {
	private static BribeviaAdsManager _instance;
	public string PublisherName;
	public bool NeedMoreGames;
	public string MoreGamesURL;
	public string ExitPageURL;
	public string LeftURL;
	public string RightURL;
	public Texture2D LeftIconTexture;
	public Texture2D RightIconTexture;
	public Texture2D MoreGamesIconTexture;
	public BribeviaMoreGames MoreGames;
	public BribeviaPopupAd PopupAd;
	
	public static BribeviaAdsManager Instance{
		get{
			// FindObjectOfType looks only at active objects; a null result is not cached, so the
			// next call searches again.
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<BribeviaAdsManager>();
			}
			return _instance;
		}
	}
	
	public bool IsMoreGamesShowing{
		get{ return MoreGames.IsMoreGamesShowing; }
	}
	
	// Hands the inspector's settings on to the more-games page and the popup, then places the icons.
	void Start () {
		MoreGames.MoreGamesURL = MoreGamesURL;
		MoreGames.ExitPageURL = ExitPageURL;
		PopupAd.PublisherName = PublisherName;
		PopupAd.LeftURL = LeftURL;
		PopupAd.RightURL = RightURL;
		PopupAd.LeftIconTexture = LeftIconTexture;
		PopupAd.RightIconTexture = RightIconTexture;
		PopupAd.MoreGamesIconTexture = MoreGamesIconTexture;
		PopupAd.SetPositions();
	}
	
	public void ShowMoreGames(){
		MoreGames.ShowMoreGames();
	}
}
