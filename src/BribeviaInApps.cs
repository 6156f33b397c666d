/*
 * Initializes Google in-app billing with the inspector-set key when the scene starts, and reacts
 * to successful purchases only while this component is enabled. Each purchase's product id is
 * compared in turn against allSkus entries 0 through 5, so a purchase that matches none of the
 * earlier entries reads index 5.
 */
using UnityEngine;
using Prime31;

public class BribeviaInApps : MonoBehaviour
{
	private static BribeviaInApps _instance;
	
	public string[] allSkus;
	public string key;
	
	/// <summary>
	/// Found in the scene on first access and cached; it stays null when no BribeviaInApps exists.
	/// </summary>
	public static BribeviaInApps Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<BribeviaInApps>();
			}
			return _instance;
		}
	}
	void Start () {
		GoogleIAB.init(key);
	}
	
	void OnEnable(){
		// Subscribing here and removing the handler in OnDisable keeps the static event from
		// holding on to a disabled or destroyed component.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucessEvent;
	}
	
	void OnDisable(){
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucessEvent;
	}
	
	public void purchaseSucessEvent (GooglePurchase purchase)
	{
        Debug.Log("Purchased successfully");
        // The comparisons run in index order; the first entry equal to productId wins.
        if (purchase.productId == allSkus[0])
        {

        }
        else if (purchase.productId == allSkus[1])
        {

        }
        else if (purchase.productId == allSkus[2])
        {

        }
        else if (purchase.productId == allSkus[3])
        {

        }
        else if (purchase.productId == allSkus[4])
        {

        }
        else if (purchase.productId == allSkus[5])
        {

        }
    }
}
