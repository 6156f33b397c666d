/*
 * Drives a popup ad with left and right promoted-game icons and a more-games button, picked out
 * through PopupCamera. Update casts a ray from the first touch and, on a press that frame, opens
 * the URL tied to whichever icon was hit. It ignores input while the ads manager reports more
 * games showing. SetPositions applies any textures that were supplied and places the two icons
 * mirrored about the camera's center.
 */
using UnityEngine;

public class BribeviaPopupAd : MonoBehaviour {
	public Camera PopupCamera;
	public GameObject LeftIcon;
	public GameObject RightIcon;
	public GameObject MoreGames;
	[HideInInspector]
	public string LeftURL;
	[HideInInspector]
	public string RightURL;
	[HideInInspector]
	public string PublisherName;
	[HideInInspector]
	public Texture2D LeftIconTexture;
	[HideInInspector]
	public Texture2D RightIconTexture;
	[HideInInspector]
	public Texture2D MoreGamesIconTexture;
	
	[HideInInspector]
	public float offSet=0.25f;
	
	private Ray ray;
	private RaycastHit hit;
	private Vector3 touchPosition;
	
	private float height;
	private float width;
	
	private string moreGamesURL = "market://search?q=pub:{0}";
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		if(BribeviaAdsManager.Instance.IsMoreGamesShowing) return;
		
		
		
		if(Input.touchCount > 0){
			
			
			
			touchPosition = Input.GetTouch(0).position;
			
			ray = PopupCamera.ScreenPointToRay(touchPosition);
			
			if(Physics.Raycast(ray, out hit))
			{
				
				// The touch gives the ray, but the press comes from GetMouseButtonDown(0), so a
				// held touch opens a URL only on the frame the press begins.
				if(Input.GetMouseButtonDown(0)){
					
				
					if(hit.collider.gameObject == LeftIcon){
						
						Application.OpenURL(LeftURL);
					}else if(hit.collider.gameObject == RightIcon){
						Application.OpenURL(RightURL);
					}else if(hit.collider.gameObject == MoreGames){
						// With NeedMoreGames set, the publisher store search is opened with
						// PublisherName filling the placeholder; otherwise the manager's own
						// ShowMoreGames is used.
						if(BribeviaAdsManager.Instance.NeedMoreGames){
						
							string URL = string.Format(moreGamesURL,PublisherName);	
							Debug.Log("URL : "+URL);
							Application.OpenURL(URL);
						}else{
							
							Debug.Log("Came Publisher");
							BribeviaAdsManager.Instance.ShowMoreGames();
						}
						
					}
					
				}
			}
				
			
		}
		
	}
	
	public void SetPositions(){
		// An orthographic view is twice orthographicSize tall and aspect times that wide, e.g.
		// size 5 at aspect 1.6 gives 10 by 16 world units.
		height = PopupCamera.orthographicSize * 2;
		width = PopupCamera.aspect * height;
		
		if(LeftIconTexture != null)
			LeftIcon.renderer.material.mainTexture = LeftIconTexture;
		if(RightIconTexture != null)
			RightIcon.renderer.material.mainTexture = RightIconTexture;
		
		if(MoreGamesIconTexture != null)
			MoreGames.renderer.material.mainTexture = MoreGamesIconTexture;
		
		Vector3 pos = LeftIcon.transform.position;
		
		// Places the icon inside the right edge by half its scale plus offSet, e.g. width 16,
		// scale 2, offSet 0.25 gives x = 8 - 1 - 0.25 = 6.75; y and z stay those of LeftIcon.
		pos.x = width/2 - LeftIcon.transform.localScale.x/2 - offSet;
		
		RightIcon.transform.position = pos;
		
		// Mirroring puts the left icon at x = -6.75 in that example, at the same height as the
		// right icon.
		pos.x *= -1;
		
		LeftIcon.transform.position = pos;
			
	}
}
