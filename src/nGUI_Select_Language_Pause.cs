using UnityEngine;


public class nGUI_Select_Language_Pause : MonoBehaviour
{
    public string Key;
    private UILabel thisLabel;
    void Start()
    {
        thisLabel = GetComponent<UILabel>();
        // An unset (null or empty) Key falls back to the label's own text, so the inspector text
        // doubles as the lookup key.
        if (string.IsNullOrEmpty(Key)) Key = thisLabel.text;
        // Any stored value other than 0 selects Russian.
        if (PlayerPrefs.GetInt("Language", 0) == 0) LanguageManager.LoadLanguageFile(Language.English);
        else LanguageManager.LoadLanguageFile(Language.Russian);
        thisLabel.text = LanguageManager.GetText(Key);
    }


}
