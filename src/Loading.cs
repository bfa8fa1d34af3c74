/*
 * Starts a black fade-out, waits one second, then starts a white fade-in whose completion calls
 * StartNewLevel to load Menu.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	IEnumerator Start ()
	{
		EasyFader.instanceStartFadeOut(Color.black,0.7f);
		yield return new WaitForSeconds (1);
		EasyFader.FadeIn(Color.white,1f,"StartNewLevel",gameObject);
	}
	void StartNewLevel()
	{
		Application.LoadLevel ("Menu");
		}
}
