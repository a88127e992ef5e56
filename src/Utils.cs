/*
 * Scales values laid out for an 800×480 or 960×640 design to the current screen size or aspect
 * ratio, and reports network reachability.
 */
using UnityEngine;
public class Utils  {
	public Utils()
	{
	}
	
	public static float getX(float valX) {
		// Maps an 800-wide design coordinate to pixels: 400 on a 1920-wide screen gives 960.
		float x = (valX)/800*100;	
		return  (x/100)*Screen.width;
	}
	public static float getY(float valY) {
		float y = (valY)/480*100; 	
		return  (y/100)*Screen.height;
	}
	public bool isBackKeyPressed() {
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	public static float percX(float valX) {
		float x = (valX)/800f*100;	
		return  (x/100)*Screen.width;
	}
	public static float percY(float valY) {
		float y = (valY)/480f*100; 	
		return  (y/100)*Screen.height;
	}
	
	
	public static Vector3 getVector3(Vector3 vect) {
		// The factor is 0.6 × width/height: 1 on an 800×480 screen and about 1.07 on 1920×1080.
		vect.x = vect.x *480f/800 *Screen.width / Screen.height;
		return vect;
	}
	public static void makeMultiresObject( Transform obj) {
		float x = obj.localScale.x;
		float y = obj.localScale.y;
		// Only the x scale and x position change, by (640/960) × aspect: 1 at 960×640 and about
		// 1.19 at 1920×1080.
		float x1 = x * 640.0f/960 * Screen.width / Screen.height;
		float y1 = y * 960.0f /640 *Screen.width / Screen.height;
		obj.localScale = new  Vector3(x1, obj.localScale.y, obj.localScale.z);
		float pos =obj.localPosition.x *  640.0f /960.0f * Screen.width / Screen.height;
		obj.localPosition = new Vector3(pos, obj.localPosition.y, obj.localPosition.z);
	}
	
	public static float getMultiObjectX(Transform obj){
		float x = obj.localScale.x;
		float x1 = x * 640.0f/960 * Screen.width / Screen.height;
		return x1;
	}
	public static float getMultiObjectY(Transform obj){
		
		float y = obj.localScale.y;
		float y1 = y * 960.0f /640 *Screen.width / Screen.height;
		return y1;
	}
	public static float getMultiObjPosX(float x){
		float x1 = x * 640.0f/960 * Screen.width / Screen.height;
		return x1;
	}
	//check for the internet
	public static bool isInternetConnected(){
		// True for a local network or for mobile data. This checks reachability only and sends no
		// request.
		return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork 
				|| Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
	}
	
	
	}
