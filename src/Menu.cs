/*
 * Drives the main menu, switching panels by moving the outgoing one to x 1500 and the incoming one
 * to the origin. The sound setting and two look-sensitivity sliders persist in PlayerPrefs: slider
 * values are saved when a drag ends, and their labels refresh every frame. New game and quit first
 * start a white fade and stop the menu music; the fade's callback, named by string, then loads
 * Level1 or quits.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public GameObject mMenu;
	public GameObject mOptions;
	public GameObject mGamePad;
	public GameObject mSelectLevel;
	public GameObject mHelp;
	public UIToggle DisableSound;
	public UISlider SenX;
	public UISlider SenY;
	public UILabel SenXLabel;
	public UILabel SenYLabel;
	private AudioController cb_AudioController;
	public string SenName = "Sensitivity";

	void Start ()
	{
		
		cb_AudioController = GameObject.Find ("AudioController").GetComponent<AudioController> ();
		// DisableSound defaults to 1, meaning sound on; the toggle shows true when sound is off,
		// so a stored 0 mutes the controller.
		if (PlayerPrefs.GetInt ("DisableSound", 1) == 1) {
			DisableSound.value = false;
			AudioController.Play("MenuSound");
		} else {
			DisableSound.value = true;
			cb_AudioController.Volume = 0;
			cb_AudioController.DisableAudio = true;
			
		}
		EasyFader.instanceStartFadeOut(Color.white,0.1f);
		// Ads are shown only when TypeGame is 2 and ChartBoostSystem reports a connection.
		if(PlayerPrefs.GetInt("TypeGame") == 2)
		{
			if(ChartBoostSystem.isInternet)
			{
		ChartBoostSystem.ShowAds();

			}
		}
	}
	void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so re-enabling does not subscribe
		// SaveSen twice.
		SenX.onDragFinished += SaveSen;
		SenY.onDragFinished += SaveSen;
		// Both sliders fall back to 0.3 when nothing is stored.
		SenX.value = PlayerPrefs.GetFloat("SenX",0.3f);
		SenY.value =  PlayerPrefs.GetFloat("SenY",0.3f);
	}
	void OnDisable()
	{
		SenX.onDragFinished -= SaveSen;
		SenY.onDragFinished -= SaveSen;
	}
	void OnNewGame ()
	{
		// The string names the method called on this object when the fade completes, so renaming
		// OnStartNewGame breaks it.
		EasyFader.FadeIn(Color.white,0.2f,"OnStartNewGame",gameObject);
		AudioController.Stop ("MenuSound",2.2f);
	}

	void OnStartNewGame ()
	{
		print ("NewGame");
		Application.LoadLevel ("Level1");
	}

	void OnQuit ()
	{

		EasyFader.FadeIn(Color.white,0.2f,"OnStartQuit",gameObject);
		AudioController.Stop ("MenuSound",2.2f);
	}
void OnStartQuit ()
	{
		Application.Quit ();
		print ("Quit");
	}

	void OnMenuOptions ()
	{
		mMenu.transform.position = new Vector3 (1500, 0, 0);
		mOptions.transform.position = Vector3.zero;
	}

	void OnOptionsMenu ()
	{
		mOptions.transform.position = new Vector3 (1500, 0, 0);
		mMenu.transform.position = Vector3.zero;
	}
	void Update()
	{
		// f2 shows two decimals, e.g. 0.3 becomes 0.30.
		SenXLabel.text = SenName +" X: "+ SenX.value.ToString ("f2");
		SenYLabel.text = SenName +" Y: "+ SenY.value.ToString ("f2");
		}

	void SaveSen ()
	{
		print ("SaveSen");
		PlayerPrefs.SetFloat ("SenX", SenX.value);
		PlayerPrefs.SetFloat ("SenY", SenY.value);
	}
	void OnBackGamePad ()
	{
		mGamePad.transform.position = new Vector3(1500,0,0);
		mOptions.transform.position = Vector3.zero;
	}
	void OnDisableSound(){
		print ("asd");
		if (DisableSound.value) {
			PlayerPrefs.SetInt("DisableSound",0);
			AudioController.StopAll();
			cb_AudioController.Volume = 0;
			cb_AudioController.DisableAudio = true;
			}else{
			PlayerPrefs.SetInt("DisableSound",1);
			cb_AudioController.DisableAudio = false;
			cb_AudioController.Volume = 100;
			AudioController.Play("MenuSound");
		}
	}
	void OnGamepadConfig(){
		mOptions.transform.position = new Vector3(1500,0,0);
		mGamePad.transform.position = Vector3.zero;
	}
	void OnSelectLevelBack(){
		mSelectLevel.transform.position = new Vector3(1500,0,0);
		mMenu.transform.position = Vector3.zero;
	}
	void OnSelectLevel(){
		mMenu.transform.position = new Vector3(1500,0,0);
		mSelectLevel.transform.position = Vector3.zero;
	}
	void OnHelpBack(){
		mHelp.transform.position = new Vector3(1500,0,0);
		mMenu.transform.position = Vector3.zero;
	}
	void OnHelp(){
		mMenu.transform.position = new Vector3(1500,0,0);
		mHelp.transform.position = Vector3.zero;
	}
}
