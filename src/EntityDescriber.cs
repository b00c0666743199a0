/*
 * Fills two optional GUI text labels and word-wraps the description onto lines of about 30
 * characters, splitting on single spaces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class EntityDescriber : MonoBehaviour
{
	public GUIText titleText;
	public GUIText descriptionText;
	
	public void SetTitle(string thisString)
	{
		if(titleText == null) return;
		titleText.text = thisString;
	}
	
	public void SetDescription(string thisString)
	{
		if(descriptionText == null) return;		
		descriptionText.text = FormatString(thisString);
	}
	
	string FormatString(string s)
	{
		char[] separators = new char[1] { ' ' };
		string[] words = s.Split(separators);
		string result = string.Empty;
		int lineLength = 0;
		foreach (string word in words)
		{
			// The +1 counts the separator placed before each word, so "aaa bbb" builds " aaa bbb"
			// with lineLength 4 and then 8. A word longer than the limit still goes alone on its
			// own line.
			if (lineLength + word.Length + 1 <= 30)
			{
				result = result + " " + word;
				lineLength += word.Length + 1;
			}
			else
			{
				result = result + "\n" + word;
				lineLength = word.Length;
			}
		}
		// Strips the space or newline placed before the first word; an empty input becomes " " and
		// so returns an empty string.
		return result.Remove(0, 1);
	}
}
