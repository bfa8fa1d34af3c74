/*
 * Records the build variant in PlayerPrefs, starts the Chartboost Android plugin, checks internet
 * access by downloading a web page, and shows an interstitial on request. Other scripts read the
 * static isInternet flag and the "TypeGame" key set here.
 */
using UnityEngine;
using System.Collections;

public class ChartBoostSystem : MonoBehaviour {

	public enum Type 
	{
		Test,
		Lite,
		Full
	}
	
	public Type VersionGame;		//Version game
	static bool Active = false;		//Активна ли реклама?
	public static bool isInternet = false;
	
	ChartBoostSystem INSTANCE;
	
	void Awake()
	{
		INSTANCE = this;
		
		// Stored codes are Test 0, Full 1 and Lite 2, so Full and Lite do not follow enum order;
		// the level and rate menus test for 2.
		switch(VersionGame)
		{
			case Type.Test:
				PlayerPrefs.SetInt("TypeGame", 0);
			break;
			
			case Type.Full:
				PlayerPrefs.SetInt("TypeGame", 1);
			break;
			
			case Type.Lite:
				PlayerPrefs.SetInt("TypeGame", 2);
			break;
		}
		
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
	}
	
	IEnumerator Start()
	{
		WWW www = new WWW("https://www.google.com");

		yield return www;
		
		if (www.error != null)  
		{  
			isInternet = false;
		}  
		
		else
		{
			isInternet = true;
		}
		
		print(isInternet);
	}

	//Полноэкранная реклама
	static void Show()
	{
		// Active is static and set only here, so at most one interstitial appears per run.
		if(!Active)
		{
			ChartboostAndroid.showInterstitial(null);
			
			Active = true;
		}
	}
	
	public static void ShowAds()
	{
		// The ad is shown one second after the call.
		vp_Timer.In(1, delegate 
		{                   
			Show();
		});
	}

	//Получить статус доступности интернета
	public IEnumerator GetInternet()
	{
		WWW www = new WWW("https://www.google.com");
		
		yield return www;
		
		if (www.error != null)  
		{  
			isInternet = false;
		}  
		
		else
		{
			isInternet = true;
		}
		
		print(isInternet);
	}
}
