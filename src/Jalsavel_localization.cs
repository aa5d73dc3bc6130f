/*
 * At start, treats the label's own text as a lookup key, picks a language from the saved
 * preference or the system language, and replaces the label text with that language's value.
 */
using UnityEngine;
using SmartLocalization;
public class Jalsavel_localization : MonoBehaviour {
	string jalsavel_lang = "Default";
	void Start () {

		string textkey = GetComponent<UILabel> ().text;
		jalsavel_lang = PlayerPrefs.GetString ("jalsavel_lang", Application.systemLanguage.ToString ());

		if(jalsavel_lang == "Korean"){
			SmartLocalization.LanguageManager.Instance.ChangeLanguage ("ko");
		}else if(jalsavel_lang == "Japanese"){
			SmartLocalization.LanguageManager.Instance.ChangeLanguage ("ja");
		} else if(jalsavel_lang == "Chinese"|| jalsavel_lang == "ChineseSimplified"){
			SmartLocalization.LanguageManager.Instance.ChangeLanguage ("zh-CN");
		}else{
			// Any other language name falls back to "en".
			SmartLocalization.LanguageManager.Instance.ChangeLanguage ("en");
		}

		GetComponent<UILabel>().text = SmartLocalization.LanguageManager.Instance.GetTextValue (textkey);
	}
}
