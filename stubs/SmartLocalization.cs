// Stand-in for SmartLocalization: a language is a key=value text file, Resources/Localization/<code>.txt.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public static LanguageManager Instance = new LanguageManager ();
		Dictionary<string, string> texts = new Dictionary<string, string> ();

		public void ChangeLanguage (string languageCode)
		{
			texts.Clear ();
			TextAsset file = Resources.Load ("Localization/" + languageCode) as TextAsset;
			foreach (string line in file.text.Split ('\n')) {
				string[] pair = line.Trim ().Split (new[] { '=' }, 2);
				if (pair.Length == 2) {
					texts [pair [0]] = pair [1];
				}
			}
		}

		public string GetTextValue (string key)
		{
			string text;
			return texts.TryGetValue (key, out text) ? text : null;
		}
	}
}
