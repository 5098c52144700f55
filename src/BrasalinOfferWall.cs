/*
 * Connects Unity to an Android Java class that opens an offer wall. initialize must run first: it
 * binds the static Java class handle that showOfferWall checks, so calling showOfferWall earlier
 * only logs a message and returns. Both showOfferWall overloads end in one static Java call,
 * openOfferwall.
 */
using UnityEngine;

public class BrasalinOfferWall : MonoBehaviour {
	//==========================================
	// singleton
	//==========================================
	private static BrasalinOfferWall _instance = null;
	public static BrasalinOfferWall Instance {
		get {
			if(_instance == null){
				_instance = new BrasalinOfferWall();
			}
			return _instance;
		}
	}

	private static BrasalinOfferWall _brasalinOfferWallInstance;
	private static AndroidJavaClass _brasalinOfferWall;
	
	public void initialize(){
		if( _brasalinOfferWallInstance == null )
        {
            Debug.Log("#########################################");
            Debug.Log("BrasalinOfferWall GameObject Created!!!");
            // The component is kept in a static field, so only the first initialize call creates
            // this GameObject, while every call binds the Java class again.
            _brasalinOfferWallInstance = new GameObject("_brasalinOfferWallInstance").AddComponent<BrasalinOfferWall>();
        }

        _brasalinOfferWall = new AndroidJavaClass("com.brasalin.common.activity.BrasalinOfferWall");
        if (_brasalinOfferWall != null)
        {
            Debug.Log("#########################################");
            Debug.Log("_brasalinOfferWall Connected!!!");
            Debug.Log("#########################################");
        }
        else
        { 
            Debug.Log("#########################################");
            Debug.Log("_brasalinOfferWall Connect FAIL!!!");
            Debug.Log("#########################################");
        }
	}
	
	
	public void showOfferWall(string url, string extension, string userId, string appId){
		// With no title given, null is passed on as the offer wall title.
		this.showOfferWall(url, extension, userId, appId, null);
    }

	
	public void showOfferWall(string url, string extension, string userId, string appId, string offerWallTile){
        if (_brasalinOfferWall == null)
        {
            Debug.Log("not initialize!");
            return;
        }
        // The arguments are passed by position, so their order must match the Java method's
        // parameters.
        _brasalinOfferWall.CallStatic("openOfferwall",  url,  extension,  userId,  appId,  offerWallTile);
	}
}
