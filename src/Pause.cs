/*
 * Toggles the in-game pause menu, handles its buttons, and hides the on-screen touch controls on
 * the "ShowGUI" input. Escape, Resume, Reset and Exit all pass through Set, which flips both
 * panels, the touch-control flag and the player's pause state together. Reset and Exit then fade
 * the screen and load a scene from the fader's callback.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public GameObject mButtons;
	public GameObject mPause;
	
	public bool isPause;
	public vp_FPPlayerEventHandler Player;
	
	private bool  ShowGUI = false;
	
	void Awake()
	{
		// Only in the Windows editor, so a level started without the menu scene still gets an
		// AudioController.
		if(Application.platform == RuntimePlatform.WindowsEditor && GameObject.Find ("AudioController") == null)
		{
			Object.Instantiate(Resources.Load("Prefabs/Other/AudioController", typeof(GameObject)));
		}
	}
	
	void Start()
	{
		AudioController.PlayMusicPlaylist();
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isPause = !isPause;
			Set();
		}
		
		if(cInput.GetKeyDown("ShowGUI"))
		{
			ShowGUI = !ShowGUI;
			OnShowGUI();
		}
	}
	
	//Set pause
	void Set()
	{
		// Set inverts the current states instead of reading isPause, so the panels and isPause
		// stay in step only while every toggle goes through here.
		mButtons.SetActive(!mButtons.activeSelf);
		mPause.SetActive(!mPause.activeSelf);
		
		// Touch input follows the new active state of mButtons.
		tControl.Enabled = mButtons.activeSelf;
		Player.Pause.Set(!Player.Pause.Get());
	}
	
	//Resume button
	void OnResume()
	{
		isPause = !isPause;
		Set();
	}
	
	//Reset level button
	void OnResetLevel()
	{
		isPause = !isPause;
		Set();
		// The fader calls OnStartResetLevel on this object when the 0.4 second fade ends.
		EasyFader.FadeIn(Color.white, 0.4f, "OnStartResetLevel", gameObject);
		CheckPointSystem.Clean();
		AudioController.StopAll(0.7f);
	}
	
	/// <summary>
	/// Run if <see cref="OnResetLevel"/> is Complete
	/// </summary>
	void OnStartResetLevel()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	//Exit button
	void OnExit()
	{
		isPause = !isPause;
		Set();
		EasyFader.FadeIn(Color.white, 0.4f, "OnStartExit", gameObject);
		CheckPointSystem.Clean();
		AudioController.StopAll(0.7f);
	}
	
	void OnStartExit()
	{
		Application.LoadLevel("Menu");
	}
	
	//Inputs GUI
	void OnShowGUI()
	{
		// ShowGUI true hides these four buttons, and false shows them again.
		VCButtonBase.GetInstance("Drag").gameObject.SetActive(!ShowGUI);
		VCButtonBase.GetInstance("ButtonJump").gameObject.SetActive(!ShowGUI);
		VCButtonBase.GetInstance("ButtonB").gameObject.SetActive(!ShowGUI);
		VCButtonBase.GetInstance("ButtonA").gameObject.SetActive(!ShowGUI);
	}
}
