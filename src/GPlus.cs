/*
 * Shows or hides its own game object; Instance caches the first active GPlus, so hiding it later
 * leaves the cached reference in place.
 */
using UnityEngine;

public class GPlus : MonoBehaviour {
	private static GPlus _instance;
	
	public static GPlus Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<GPlus>();
			}
			return _instance;
		}
	}
	
	public void Show(){
		gameObject.SetActive(true);
	}
	
	public void Hide(){
		gameObject.SetActive(false);
	}
}
