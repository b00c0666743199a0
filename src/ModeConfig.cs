/*
 * Describes a game mode as a name, title and ordered list of level names read from a mode element.
 * Loaders mirror LevelConfig's, taking the first mode element from each text asset, and the helper
 * methods answer questions by position in levelNames. ModeList wraps loaded modes with lookup by
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

class ModeConfig
{
	public static ArrayList masterList = new ArrayList();
	
	public string Name = string.Empty;
	public string Title = string.Empty;
    public List<string> levelNames = new List<string>();
	
	public ModeConfig() {}
	/// <summary>
	/// Parses its own children rather than using XmlHelper; a null node leaves an empty mode, and a
	/// repeated Name or Title keeps the last one.
	/// </summary>
	public ModeConfig(XmlNode configNode)
	{
		if (configNode == null) { return; }
		
        if (configNode.HasChildNodes)
        {
            foreach (XmlNode ChildNode in configNode.ChildNodes)
            {
				if (ChildNode.Name == "Name")
				{
                	Name = ChildNode.InnerText;
				}
				
				if (ChildNode.Name == "Title")
				{
                	Title = ChildNode.InnerText;
				}

				// The document order of LevelName elements sets the level order that every
				// index-based lookup uses; other children of Levels are skipped.
				if (ChildNode.Name == "Levels" && ChildNode.HasChildNodes)
                {
                    foreach (XmlNode childChildNode in ChildNode.ChildNodes)
                    {
                        if (childChildNode.Name == "LevelName")
                        {
                            levelNames.Add(childChildNode.InnerText);
                        }
                    }
                }
            }
        }
	}

	public static ModeList LoadMasterList()
	{
		ModeList list = new ModeList();
        object[] levels = Resources.LoadAll("XML/Modes", typeof(TextAsset));

        foreach (TextAsset level in levels)
        {
            XmlDocument lvlDoc = new XmlDocument();
            lvlDoc.LoadXml(level.text);
            XmlNodeList tmpList = lvlDoc.GetElementsByTagName("mode");
            ModeConfig mode = new ModeConfig(tmpList[0]);

            list.modes.Add(mode);
		}
		
		return list;
	}
	
    public static List<ModeConfig> LoadMasterList(string directory)
    {
        List<ModeConfig> list = new List<ModeConfig>();
        object[] levels = Resources.LoadAll(directory, typeof(TextAsset));

        foreach (TextAsset level in levels)
        {
            XmlDocument lvlDoc = new XmlDocument();
            lvlDoc.LoadXml(level.text);
            XmlNodeList tmpList = lvlDoc.GetElementsByTagName("mode");
            ModeConfig mode = new ModeConfig(tmpList[0]);

            list.Add(mode);
        }

        return list;
    }

    /// <summary>
    /// With A, B, C, "A" gives "B", while "C" or a name not in the list gives an empty string.
    /// </summary>
    public string NextLevelName(string currentLevel)
    {
        for (int i = 0; i < this.levelNames.Count; i++)
        {
            if (this.levelNames[i] == currentLevel)
            {
                if (i+1 < this.levelNames.Count)
                {
                    return this.levelNames[i+1];
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Same clamping as ConfigManager.LevelNames: with 3 names, start 1 and length 5, length
    /// becomes 2 and names 1 and 2 come back; a start at or past the end gives an empty list.
    /// </summary>
    public ArrayList LevelNames(int startIndex, int length)
    {
        ArrayList list = new ArrayList();

        if (startIndex < this.levelNames.Count)
        {
            if (startIndex + length >= this.levelNames.Count)
            {
                length = this.levelNames.Count - startIndex;
            }

            for (int i = startIndex; i < (startIndex + length); i++)
            {
                if (i < this.levelNames.Count)
                {
                    list.Add(this.levelNames[i]);
                }
            }
        }
        
        return list;
    }

    /// <summary>
    /// First position of the name, or -1 when absent.
    /// </summary>
    public int LevelIndexFromName(string levelName)
    {
        for (int i = 0; i < this.levelNames.Count; i++)
        {
            if (this.levelNames[i] == levelName)
            {
                return i;
            }
        }

        return -1;
    }

    public int LevelCount()
    {
        return this.levelNames.Count;
    }
}

class ModeList
{
	public ArrayList modes = new ArrayList();
	
	public ModeList() {}
	
	public ModeConfig FindByName(string targetName)
	{
		// First mode with a matching Name, or null.
		foreach (ModeConfig mode in modes) { if (mode.Name == targetName) { return mode; } }
		return null;
	}
	
	public ArrayList NameList()
	{
		ArrayList names = new ArrayList();
		// Names come back in the order the modes were added.
		foreach (ModeConfig mode in modes) { names.Add(mode.Name); }
		return names;
	}
}
