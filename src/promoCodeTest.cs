/*
 * Sends a fixed code to a promo web service on start, waits for the reply and prints an unlock
 * message when the reply text equals a stored value.
 */
using UnityEngine;
using System.Collections;
	
public class promoCodeTest : MonoBehaviour {

    WWW 		web_receivedCode;
	
	string 		s_sendCode 			= "PROMO_CODE_PLACEHOLDER";
    string 		s_secretGC2013 		= "PROMO_SECRET_PLACEHOLDER";
	
	IEnumerator Start() 
	{		
		web_receivedCode = new WWW("http://www.promo-service.example/jellyjiggle/app_promocheck.php?code="+s_sendCode.ToString());
 		
		yield return web_receivedCode;
 
		Debug.Log("Promo code check finished");
			
		if (web_receivedCode.text == s_secretGC2013){
			print ("GC2013-Promo Unlocked");
		}
	} 
}
