/*
 * Picks the menu language, English or Russian, saves the choice and fills every menu label with
 * localized text. On first launch Start follows the system language. After that it uses the saved
 * "Language" key, where 0 is English and 1 is Russian. Clicking this label switches the language.
 * Each path loads the language file through LanguageManager before SetText reads strings. This
 * label's own text, "Eng" or "Rus", is the state that OnClick toggles on.
 */
using UnityEngine;

public class nGUI_Select_Language : MonoBehaviour {

	UILabel thisLabel;
	
	public UILabel Newgame;
	public UILabel SelectLevel;
	public UILabel Options;
	public UILabel Helps;
	public UILabel Quit;
	
	public UILabel SelectLevelBack;
	public UILabel[] ComingSoon;
	
	public Menu Sensitivity;
	public UILabel DisableAllSound;
	public UILabel GamepadConfig;
	public UILabel OptionsBack;
	
	public UILabel MoveUp;
	public UILabel MoveDown;
	public UILabel MoveLeft;
	public UILabel MoveRight;
	public UILabel LookUp;
	public UILabel LookDown;
	public UILabel LookLeft;
	public UILabel LookRight;
	public UILabel Jump;
	public UILabel ButtonA;
	public UILabel ButtonB;
	public UILabel PickUp;
	public UILabel ShowGUI;
	public UILabel ResetInputs;
	public UILabel GamepadConfigBack;
	
	public UILabel[] HelpText;
	public UILabel HelpBack;
	
	public UILabel RateLabel;
	public UILabel RateNow;
	public UILabel RateLater;
	public UILabel RateNo;
	
	void Start ()
	{
		// Start must run before OnClick, because OnClick reads this label.
		thisLabel = GetComponent<UILabel>();
		
		// On first run the language follows the system language and is saved as the "Language" key.
		if(PlayerPrefs.GetInt("Start1Game", 0) == 0)
		{
			//First start game
			PlayerPrefs.SetInt("Start1Game", 1);
			
			GetDefaultLanguage();
		}
		
		else
		{
			// Any stored value other than 0 selects Russian.
			if(PlayerPrefs.GetInt("Language", 0) == 0)
			{
				LanguageManager.LoadLanguageFile(Language.English);
				thisLabel.text = "Eng";
				SetText();
			}
			else
			{
				LanguageManager.LoadLanguageFile(Language.Russian);
				thisLabel.text = "Rus";
				SetText();
			}
		}
	}
	
	void OnClick()
	{
		// The choice is made from the label text, not the saved key. "Rus" switches to English,
		// and any other text switches to Russian.
		if(thisLabel.text == "Rus")
		{
			LanguageManager.LoadLanguageFile(Language.English);
			thisLabel.text = "Eng";
			PlayerPrefs.SetInt("Language", 0);
			SetText();
		}
		else
		{
			LanguageManager.LoadLanguageFile(Language.Russian);
			thisLabel.text = "Rus";
			PlayerPrefs.SetInt("Language", 1);
			SetText();
		}
	}
	
	//Get default language
	void GetDefaultLanguage()
	{
		// Only a Russian system language gives Russian. Every other language falls back to
		// English.
		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			LanguageManager.LoadLanguageFile(Language.Russian);
			thisLabel.text = "Rus";
			PlayerPrefs.SetInt("Language", 1);
		}
		else
		{
			LanguageManager.LoadLanguageFile(Language.English);
			thisLabel.text = "Eng";
			PlayerPrefs.SetInt("Language", 0);
		}
		
		SetText();
	}
	
	//Set text
	void SetText()
	{
		//Start
		Newgame.text = LanguageManager.GetText("NewGame");
		SelectLevel.text = LanguageManager.GetText("SelectLevel");
		Options.text = LanguageManager.GetText("Options");
		Quit.text = LanguageManager.GetText("Quit");

		//Select level
		SelectLevelBack.text = LanguageManager.GetText("Back");
		
		// Every ComingSoon label gets the same string.
		for(int i = 0; i < ComingSoon.Length; i++)
		{
			ComingSoon[i].text = LanguageManager.GetText("ComingSoon");
		}
		
		//Options
		Sensitivity.SenName = LanguageManager.GetText("Sensitivity");
		DisableAllSound.text = LanguageManager.GetText("DisableAllSound");
		GamepadConfig.text = LanguageManager.GetText("GamePadConfig");
		OptionsBack.text = LanguageManager.GetText("Back");
		
		
		//Gamepad Config
		MoveUp.text = LanguageManager.GetText("MoveUp");
		MoveDown.text = LanguageManager.GetText("MoveDown");
		MoveLeft.text = LanguageManager.GetText("MoveLeft");
		MoveRight.text = LanguageManager.GetText("MoveRight");
		LookUp.text = LanguageManager.GetText("LookUp");
		LookDown.text = LanguageManager.GetText("LookDown");
		LookLeft.text = LanguageManager.GetText("LookLeft");
		LookRight.text = LanguageManager.GetText("LookRight");
		Jump.text = LanguageManager.GetText("Jump");
		ButtonA.text = LanguageManager.GetText("ButtonA");
		ButtonB.text = LanguageManager.GetText("ButtonB");
		PickUp.text = LanguageManager.GetText("PickUp");
		ShowGUI.text = LanguageManager.GetText("ShowGUI");
		ResetInputs.text = LanguageManager.GetText("ResetInputs");
		// All four back labels share the one "Back" key.
		GamepadConfigBack.text = LanguageManager.GetText("Back");
		
		//Help
		for(int i = 0; i < HelpText.Length; i++)
		{
			// Help labels map to keys by index. HelpText[0] reads "CubeUI0" and HelpText[2] reads
			// "CubeUI2", so the array order in the Inspector must match the key numbering.
			HelpText[i].text = LanguageManager.GetText("CubeUI" + i);
		}
		HelpBack.text = LanguageManager.GetText("Back");
		Helps.text = LanguageManager.GetText("Help");

		//Rate
		RateLabel.text = LanguageManager.GetText("RateLabel");
		RateNow.text = LanguageManager.GetText("RateNow");
		RateLater.text = LanguageManager.GetText("Later");
		RateNo.text = LanguageManager.GetText("NoThanks");
	}
}
