/*
 * On Awake, fills this object's Text with the translation of wordId and the current language font.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translator : MonoBehaviour {
	public string wordId;

	void Awake () {
		Text text = GetComponent<Text> ();
		text.text = LanguageManager.instance.translate(wordId);
		text.font = LanguageManager.instance.getLanguageFont ();
	}


}
