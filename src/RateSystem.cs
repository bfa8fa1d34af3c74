using UnityEngine;
using System.Collections;

public class RateSystem : MonoBehaviour {

	public GameObject mRate;
	public GameObject mMenu;
	
	void Start()
	{
		//Если имеется интерент 
		if(ChartBoostSystem.isInternet &&		//Доступен ли конект к интернету
		PlayerPrefs.GetInt("Rate", 0) >= 3 && 	//Если были "походы" в меню
		!PlayerPrefsPlus.GetBool("RateOk", false))		//Если не нажато Rate Now
		{
			// Panels are swapped by position: the visible one sits at the origin, the other 1500
			// units to the side.
			mRate.transform.position = Vector3.zero;
			mMenu.transform.position = new Vector3(1500, 0, 0);
		}
	}
	
	IEnumerator OnRateNow()
	{
		mMenu.transform.position = Vector3.zero;
		mRate.transform.position = new Vector3(1500, 0, 0);
		
		//Rate OK!
		PlayerPrefsPlus.SetBool("RateOk", true);
		
		if(PlayerPrefs.GetInt("TypeGame") == 2)
		{
			// The downloaded text is opened as the store link; a failed download opens nothing.
			WWW www = new WWW("https://downloads.example/CubediseLite.txt");
			
			yield return www;
			
			if (string.IsNullOrEmpty(www.error))
				Application.OpenURL(www.text);
		}
		else
		{
			WWW www = new WWW("https://downloads.example/CubediseFull.txt");
			
			yield return www;
			
			if (string.IsNullOrEmpty(www.error))
				Application.OpenURL(www.text);
		}
	}
	
	void OnLater()
	{
		mMenu.transform.position = Vector3.zero;
		mRate.transform.position = new Vector3(1500, 0, 0);
		
		// Random.value lies in [0, 1], so this nearly always writes 0 and restarts the count.
		PlayerPrefs.SetInt("Rate", Mathf.FloorToInt(Random.value));
	}
	
	void OnNo()
	{
		mMenu.transform.position = Vector3.zero;
		mRate.transform.position = new Vector3(1500, 0, 0);
		
		// "No" sets the same flag as Rate Now, so the prompt is not shown again.
		PlayerPrefsPlus.SetBool("RateOk", true);
	}
}
