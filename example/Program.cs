// The start: it does the engine's part. It builds the scene, calls OnEnable then Start on each object,
// and turns each line of standard input into one frame: `tap X Y`, `key Escape`, `wait SECONDS` or
// `OBJECT METHOD [ARG|ARG...]`.
using System;
using System.Linq;
using Prime31;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Builds the scene once, then turns each input line into one frame until end of input; an
	/// exception from a line is printed as its type name and message, and the loop goes on with the
	/// next line.
	/// </summary>
	public static void Main ()
	{
		Load();
		string line;
		while((line = Console.ReadLine()) != null){
			try{
				Frame(line);
			}catch(Exception e){
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Each GameObject constructor adds itself to Engine.Scene, so creation order is scene order,
	/// and Raycast and Find follow that order.
	/// </summary>
	public static void Load ()
	{
		var moreGames = new GameObject("BribeviaMoreGames").AddComponent<BribeviaMoreGames>();
		var popup = new GameObject("BribeviaPopupAd").AddComponent<BribeviaPopupAd>();
		// With size 5 and aspect 1.6, the view spans x from -8 to 8 over 1280 pixels. A tap at x
		// 1250 maps to (1250/1280 - 0.5) * 16 = 7.625, and a tap at x 640 maps to 0.
		popup.PopupCamera = new GameObject("PopupCamera").AddComponent<Camera>();
		popup.PopupCamera.orthographicSize = 5;
		popup.PopupCamera.aspect = 1.6f;
		popup.PopupCamera.pixelWidth = 1280;
		popup.PopupCamera.pixelHeight = 800;
		popup.LeftIcon = Icon("LeftIcon");
		popup.RightIcon = Icon("RightIcon");
		popup.MoreGames = Icon("MoreGames");

		var ads = new GameObject("BribeviaAdsManager").AddComponent<BribeviaAdsManager>();
		ads.PublisherName = "SamplePublisher";
		ads.NeedMoreGames = true;
		ads.MoreGamesURL = "https://example.com/moregames";
		ads.ExitPageURL = "https://example.com/exit";
		ads.LeftURL = "https://example.com/left";
		ads.RightURL = "https://example.com/right";
		ads.LeftIconTexture = new Texture2D();
		ads.RightIconTexture = new Texture2D();
		ads.MoreGamesIconTexture = new Texture2D();
		ads.MoreGames = moreGames;
		ads.PopupAd = popup;

		var pgs = new GameObject("BribeviaPGS").AddComponent<BribeviaPGS>();
		pgs.LeaderBoardID = "sample-leaderboard";
		pgs.AchievementIDs = new[] { "achievement-1", "achievement-2" };
		var inApps = new GameObject("BribeviaInApps").AddComponent<BribeviaInApps>();
		inApps.key = "sample-key";
		inApps.allSkus = new[] { "sku1", "sku2", "sku3", "sku4", "sku5", "sku6" };
		new GameObject("GPlus").AddComponent<GPlus>();
		new GameObject("GPGManager").AddComponent<GPGManager>();

		// Every object gets OnEnable before any object gets Start; ToList copies the scene, so
		// objects made during these calls are not visited.
		foreach(GameObject g in Engine.Scene.ToList())
			g.SendMessage("OnEnable");
		foreach(GameObject g in Engine.Scene.ToList())
			g.SendMessage("Start");
	}

	static GameObject Icon (string name)
	{
		var icon = new GameObject(name);
		// Scale 2 gives a box reaching 1 unit on each side of the position, which is what
		// Physics.Raycast tests against.
		icon.transform.localScale = new Vector3(2, 2, 2);
		icon.AddComponent<Collider>();
		return icon;
	}

	public static void Frame (string line)
	{
		// Split keeps at most three parts, so an argument keeps its spaces: "BribeviaMoreGames
		// ShowPromoPopup New level" passes "New level".
		string[] words = line.Split(' ', 3);
		var touches = new Touch[0];
		var key = KeyCode.None;
		// Touches and key last only this frame; if no active object has the name, Find returns
		// null and SendMessage throws.
		if(words[0] == "tap")
			touches = new[] { new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) } };
		else if(words[0] == "key")
			key = Enum.Parse<KeyCode>(words[1]);
		else if(words[0] == "wait")
			Engine.Wait(float.Parse(words[1]));
		else
			GameObject.Find(words[0]).SendMessage(words[1], words.Length > 2 ? words[2].Split('|') : new object[0]);
		Engine.Frame(touches, key);
	}
}
