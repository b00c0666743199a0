/*
 * Builds level definitions from XML: each text asset or string contributes the first level element
 * it holds, whose children fill the fields through ProcessNode. Nested Grid and Spawners elements
 * are handed to GridConfig and ObjectConfig, and Tutorial texts are collected in order. LevelList
 * is a plain container with a lookup by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Collections;


class LevelConfig : XmlHelper
{
    public string Name = string.Empty;
    public string Title = string.Empty;
    public string Description = string.Empty;
    public GridConfig Grid = new GridConfig();
    public int TileCombo = 0;
    public int Objective = 0;

    public int TileComboScore = 0;
    public int StarScore1 = 0;
    public int StarScore2 = 0;
    public int StarScore3 = 0;
    public int GoalRequired = 0;

    public int ObjectiveBonusScoreMultiplier = 0;
    public int TimeBonusScoreMultiplier = 0;
    
    public int TimeVal = 0;

    public ArrayList objectConfigs = new ArrayList();
    public ArrayList Spawners = new ArrayList();

	public ArrayList Tutorials = new ArrayList();
	
	
	public LevelConfig() {}
    public LevelConfig(XmlNode n)
    {
		// A null node leaves every default; this happens when a document has no level element,
		// since the node list then yields null for index 0.
		if (n == null) { return; }
        ProcessNodes(n);
    }

    public static LevelList LoadMasterList()
    {
        LevelList list = new LevelList();
		// Every TextAsset under this Resources folder is read; one malformed document makes
		// LoadXml throw and stops the whole load.
		object[] levels = Resources.LoadAll("XML/Levels", typeof(TextAsset));

        foreach (TextAsset level in levels)
        {
            XmlDocument lvlDoc = new XmlDocument();
            lvlDoc.LoadXml(level.text);
            XmlNodeList tmpList = lvlDoc.GetElementsByTagName("level");
            LevelConfig lvlConfig = new LevelConfig(tmpList[0]);

            list.levels.Add(lvlConfig);
        }
        
        return list;
    }

    public static List<LevelConfig> LoadMasterList(string directory)
    {
        List<LevelConfig> list = new List<LevelConfig>();
		object[] levels = Resources.LoadAll(directory, typeof(TextAsset));

		foreach (TextAsset level in levels)
        {
            XmlDocument lvlDoc = new XmlDocument();
            lvlDoc.LoadXml(level.text);
            XmlNodeList tmpList = lvlDoc.GetElementsByTagName("level");
            LevelConfig lvlConfig = new LevelConfig(tmpList[0]);
			
			list.Add(lvlConfig);
		}
		
		return list;
    }

    public static LevelConfig LevelFromXmlString(string xmlString)
    {
        XmlDocument lvlDoc = new XmlDocument();
        // Without a resolver, external entities and DTDs referenced by the string are not fetched.
        lvlDoc.XmlResolver = null;
        lvlDoc.LoadXml(xmlString);
        XmlNodeList tmpList = lvlDoc.GetElementsByTagName("level");
        LevelConfig lvlConfig = new LevelConfig(tmpList[0]);

        return lvlConfig;
    }

    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        // Element names are matched exactly and case-sensitively; unknown names are ignored, and a
        // repeated element overwrites the earlier value.
        nodeInnerText = n.InnerText;

        if (nodeName == "Name")
        {
            Name = StringVal();
        }

        if (nodeName == "Title")
        {
            Title = StringVal();
        }

        if (nodeName == "Description")
        {
            Description = StringVal();
        }

        if (nodeName == "Grid")
        {
            Grid = new GridConfig(n);
        }

        if (nodeName == "Objective")
        {
            Objective = IntVal();
        }

        if (nodeName == "TileCombo")
        {
            TileCombo = IntVal();
        }

        if (nodeName == "StarScore1")
        {
            StarScore1 = IntVal();
        }

        if (nodeName == "StarScore2")
        {
            StarScore2 = IntVal();
        }

        if (nodeName == "StarScore3")
        {
            StarScore3 = IntVal();
        }
        
        if (nodeName == "ObjectiveBonusScoreMultiplier")
        {
            ObjectiveBonusScoreMultiplier = IntVal();
        }
        
        if (nodeName == "TimeBonusScoreMultiplier")
        {
            TimeBonusScoreMultiplier = IntVal();
        }
        
        // The XML element Time fills TimeVal.
        if (nodeName == "Time") {
            TimeVal = IntVal();
        }

        if (nodeName == "GoalRequired") {
            GoalRequired = IntVal();
        }

		if (nodeName == "Tutorials")
		{
			// Tutorials accumulate, so two Tutorials elements add both sets, while a second
			// Spawners element replaces the first list.
			ProcessTutorials(n);
		}

        if (nodeName == "Spawners")
        {
            Spawners = ObjectConfig.ProssesNodeList(n);
        }
    }

	public void ProcessTutorials(XmlNode n)
	{
		if (n == null) { return; }
		
		if (n.HasChildNodes)
        {
            foreach (XmlNode ChildNode in n.ChildNodes)
            {
				// Only children named Tutorial are kept; their inner text is stored as-is, without
				// StringVal's newline conversion.
				if (ChildNode.Name == "Tutorial")
				{
						ApplicationManager.Debug("Adding tutorial:" + ChildNode.InnerText);
                    	Tutorials.Add(ChildNode.InnerText);
				}
 	        }
        }
	}

    /// <summary>
    /// Linear search that returns the first spawner with this Type, or null.
    /// </summary>
    public ObjectConfig FindSpawnerByType(string objName)
    {
        return ObjectConfig.FindType(objName, Spawners);
    }
}

class LevelList
{
    public ArrayList levels = new ArrayList();
    
    public LevelList() {}
    
    /// <summary>
    /// First level whose Name matches, or null; the list must hold only LevelConfig objects or the
    /// loop's cast throws.
    /// </summary>
    public LevelConfig FindByName(string targetName)
    {
        foreach (LevelConfig level in levels) { if (level.Name == targetName) { return level; } }
        return null;
    }
}
