/*
 * Sets up a GUI text: picks a font by screen width, applies the colour and word-wraps the text to
 * characterWrap characters per line. With wrapMonitor set, it keeps rewrapping newly assigned text
 * and reapplying the colour every frame.
 */
using UnityEngine;

internal class TextFont : MonoBehaviour {
	
	public Font r480x320;
	public Font r1024x768;
	public int characterWrap;
	public bool wrapMonitor;
	public Color fontColor = Color.white;
	public string newLineString = string.Empty;
	private string originalText = string.Empty;
	
	private void Awake() {	
		// Screens at least 900 pixels wide get r1024x768; narrower screens get r480x320.
		if (Screen.width >= 900) {
			guiText.font = r1024x768;
		}else{
			guiText.font = r480x320;
		}
		
		guiText.material.color = fontColor;
		
		enabled = wrapMonitor;
		UpdateWrapping();
	}
	
	private void Update() {
		UpdateWrapping();
		guiText.material.color = fontColor;
	}
	
	private void UpdateWrapping() {
		if (characterWrap == 0) return;
		// originalText holds the last wrapped output, so unchanged text is not wrapped again each
		// frame.
		if (originalText == guiText.text) return;
		
		originalText = FormatParagraph(guiText.text);
		guiText.text = originalText;
	}
	
	private string FormatParagraph(string s) {
		string result = string.Empty;
		
		char[] expr = { '\n' };
		string[] splittedStrings = s.Split(expr);
		
		foreach(string substring in splittedStrings) {
			// Leading empty lines add no break, since nothing has been appended yet.
			if (result != string.Empty) result += "\n";
			result += FormatString(substring);
		}
		
		return result;
	}

	/// <summary>
	/// Greedy wrap that counts one space before each word: with characterWrap 10, "aaa bbb cccc"
	/// becomes "aaa bbb" then "cccc". Continuation lines begin with newLineString, which is not
	/// counted, and the final Remove drops the leading space or line break.
	/// </summary>
	private string FormatString(string s) {
		
		char[] expr = { ' ' };
		string[] splittedStrings = s.Split(expr);
		string result = string.Empty;
		int len = 0;
		foreach(string substring in splittedStrings) {
			if (len + substring.Length + 1 <= characterWrap) {
				result += " " + substring;
				len += substring.Length + 1;
			}else{
				result += "\n" + newLineString + substring;
				len = substring.Length;
			}
		}
		return result.Remove(0, 1);
	}
	
}
