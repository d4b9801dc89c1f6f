/*
 * Looks up localized strings and a matching font for the active SystemLanguage, falling back to
 * defaultLanguage when the active one has no entry. Awake chooses the language (the device
 * language in AUTO mode, otherwise the serialized value) and caches the font once, so later
 * changes to language do not update the font. translate maps an id to an index, then scans that
 * word's translations twice: first for the active language, then for the default.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {
	public enum Mode {
		AUTO,
		MANUAL
	}

	[System.Serializable]
	public struct Translated {
		public SystemLanguage lang;
		[TextArea]
		public string str;
	}

	[System.Serializable]
	public struct Word {
		public string id;
		public Translated[] str;
	}

	public Mode mode;
	public Word[] words;
	public SystemLanguage language;
	public SystemLanguage defaultLanguage;

	[System.Serializable]
	public struct Fonts {
		public SystemLanguage lang;
		public Font font;
	}

	public Fonts[] fonts;
	private Font currentFont;
	public static LanguageManager instance { get; set; }

	void Awake () {
		// Only the first instance to wake registers itself; later ones still run but are not
		// reachable through instance.
		if (instance == null) instance = this;

		if (mode.Equals (Mode.AUTO)) {
			this.language = Application.systemLanguage;
		}

		setCurrentFont ();
	}

	/// <summary>
	/// If neither the active nor the default language has a font entry, currentFont stays null and
	/// getLanguageFont returns null.
	/// </summary>
	void setCurrentFont () {
		for (int i = 0; i < fonts.Length; i++) {
			if (fonts [i].lang.Equals (language)) {
				currentFont = fonts [i].font;
				return;
			}
		}

		for (int i = 0; i < fonts.Length; i++) {
			if (fonts [i].lang.Equals (defaultLanguage)) {
				currentFont = fonts [i].font;
				Debug.Log ("Set current font FAIL, Set Default font");
				return;
			}
		}
	}
	public string translate (string id) {
		int index = indexOf (id);
		// Unknown ids give an empty string rather than null, so callers can assign the result
		// directly.
		if (index.Equals (-1)) {
			Debug.Log ("Invalid word ID");
			return string.Empty;
		}

		return getTranslated (index);
	}

	int indexOf (string id) {
		for (int i=0; i<words.Length; i++) {
			// The first match wins, so a duplicated id hides every later entry with the same id.
			if (words[i].id.Equals (id)) {
				return i;
			}
		}
		return -1;
	}

	string getTranslated (int index) {
		Word word = words [index];
		for (int i = 0; i < word.str.Length; i++) {
			if (word.str [i].lang.Equals (this.language)) {
				return word.str [i].str;
			}
		}

		for (int i=0; i<word.str.Length; i++) {
			if (word.str [i].lang.Equals (this.defaultLanguage)) {
				return word.str [i].str;
			}
		}

		Debug.Log ("There is no translated default words");
		return string.Empty;
	}

	public Font getLanguageFont () {
		return currentFont;
	}

	public void logAllText (SystemLanguage lang) {
		Debug.Log ("All " + lang + " Text : " + getAllText (lang));
	}

	public void logAllTextUnique (SystemLanguage lang) {
		getAllText (lang);
	}

	/// <summary>
	/// Joins every translation in lang in word order with no separator; words lacking lang add
	/// nothing.
	/// </summary>
	string getAllText (SystemLanguage lang) {
		string allText = string.Empty;
		for (int i=0; i<words.Length; i++) {
			for (int j=0; j<words[i].str.Length; j++) {
				if (words [i].str [j].lang.Equals (lang)) {
					allText += words [i].str [j].str;
				}
			}
		}
		return allText;
	}
}
