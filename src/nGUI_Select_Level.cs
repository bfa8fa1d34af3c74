/*
 * Menu label for one level: it parses the level number from its own text, stays locked until the
 * previous level is saved as passed, and loads that level on click.
 */
using UnityEngine;

public class nGUI_Select_Level : MonoBehaviour {

	public int Level;					//Номер уровня
	public bool Open = false;			//Доступен ли уровень
	
	UILabel nLabel;
	bool LiteLabel = false;
	
	void Start () {
		
		nLabel = GetComponent<UILabel>();
		// Parsing comes before the "Buy Full" relabel, so Level keeps the number.
		Level = int.Parse(nLabel.text);
		
		if(PlayerPrefs.GetInt("TypeGame") == 2 && nLabel.text != "1" && nLabel.text != "2" && nLabel.text != "3" && nLabel.text != "4")
		{
			nLabel.text = "Buy Full";
			LiteLabel = true;
		}
		
		//Проверяем, пройден ли предыдущий уровень
		if(!Open && !LiteLabel)
		{
			int nLevel = Level - 1;
			// For example, level 3 opens when "Level2" is 1. Level 1 reads "Level0", so it opens
			// only if that key is 1 or Open is preset.
			Open = PlayerPrefs.GetInt("Level" + nLevel, 0) == 1 ? true : false;
			
			if(!Open)
			{
				nLabel.color = new Color(nLabel.color.r, nLabel.color.g, nLabel.color.b, 0.5f);
			}
		}
	}
	
	void OnClick()
	{
		//Если нажимаем на лейбл то
		if(Open)
		{
			// LoadLevel runs when the fade ends.
			EasyFader.FadeIn(Color.white, 0.2f, "LoadLevel", gameObject);
			AudioController.Stop("MenuSound", 2.2f);
		}
		
		if(LiteLabel)
			Application.OpenURL("https://www.google.ru/"); 
	}
	

	//Загружаем уровень
	void LoadLevel()
	{
		Application.LoadLevel("Level" + Level.ToString());
	}
}
