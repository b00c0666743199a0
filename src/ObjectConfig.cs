/*
 * Describes one spawnable object type read from XML: delays, reward triggers, spawn counts,
 * movement values and collision effects. ProcessNode maps each child element to a field, handing
 * nested elements to DelayConfig, TriggerConfig or CollisionConfig, which parse their own
 * children. ProssesNodeList turns a list element into one config per child, and FindType picks one
 * out by Type.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;

class ObjectConfig : XmlHelper
{
    public string Type = string.Empty;

    /// <summary>
    /// Nested settings start as empty configs, so callers can read them without null checks when
    /// the XML omits an element.
    /// </summary>
    public DelayConfig SpawnDelay = new DelayConfig();
	public DelayConfig SubDelay = new DelayConfig();

    public TriggerConfig OnSpawn = new TriggerConfig();
    public TriggerConfig OnCollect = new TriggerConfig();
    public TriggerConfig OnDestroy = new TriggerConfig();
    public TriggerConfig OnKill = new TriggerConfig();
    public TriggerConfig OnTileCombo = new TriggerConfig();
    
    public int MinForLevel = 0;
    public int MaxForLevel = 0;
    
    public int MinSameTime = 0;
    public int MaxSameTime = 0;
    
    public int CountAtStart = 0;
    public int OnObjective = 0;
    public int OnTime = 0;
    public int OnTile = 0;
    
    public float Boost = 0f;
    public int Dizzy = 0;

    /// <summary>
    /// Unlike the other numbers, Speed has a nonzero default of 3.0 when the element is absent.
    /// </summary>
    public float Speed = 3.0f;
    public string Description = string.Empty;
    
    public CollisionConfig Collision = new CollisionConfig();


    public ObjectConfig() {}
    public ObjectConfig(XmlNode n)
    {
		ProcessNodes(n);
	}

    /// <summary>
    /// Every child node becomes an entry regardless of its name; a null node or one with no
    /// children gives an empty list.
    /// </summary>
    public static ArrayList ProssesNodeList(XmlNode n)
    {
        ArrayList a = new ArrayList();

        if (n == null)
        {
            return a;
        }

        if (n.HasChildNodes)
        {
            foreach (XmlNode ChildNode in n.ChildNodes)
            {
                a.Add(new ObjectConfig(ChildNode));
            }
        }

        return a;
    }

    /// <summary>
    /// Linear scan returning the first config whose Type matches exactly, or null; every list entry
    /// must be an ObjectConfig or the loop's cast throws.
    /// </summary>
    public static ObjectConfig FindType(string typeName, ArrayList thisList)
    {
        foreach (ObjectConfig oConfig in thisList)
        {
            if (oConfig.Type == typeName)
            {
                return oConfig;
            }
        }

        return null;
    }

	/// <summary>
	/// A nested element replaces its whole sub-config, so fields it leaves out revert to defaults
	/// rather than keeping earlier values; a repeated scalar element overwrites the earlier one.
	/// </summary>
	public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

		if (nodeName == "Type")
		{
			Type = StringVal();
		}

		if (nodeName == "SpawnDelay")
		{
            SpawnDelay = new DelayConfig(n);
		}

		if (nodeName == "SubDelay")
		{
            SubDelay = new DelayConfig(n);
        }

        if (nodeName == "OnSpawn")
        {
            OnSpawn = new TriggerConfig(n);
        }

        if (nodeName == "OnCollect")
        {
            OnCollect = new TriggerConfig(n);
        }

        if (nodeName == "OnDestroy")
        {
            OnDestroy = new TriggerConfig(n);
        }

        if (nodeName == "OnKill")
        {
            OnKill = new TriggerConfig(n);
        }

        if (nodeName == "OnTileCombo")
        {
            OnTileCombo = new TriggerConfig(n);
        }

        if (nodeName == "MinForLevel")
        {
            MinForLevel = IntVal();
        }

        if (nodeName == "MaxForLevel")
        {
            MaxForLevel = IntVal();
        }

        if (nodeName == "MinSameTime")
        {
            MinSameTime = IntVal();
        }

        if (nodeName == "MaxSameTime")
        {
            MaxSameTime = IntVal();
        }

        if (nodeName == "CountAtStart")
        {
            CountAtStart = IntVal();
        }

        if (nodeName == "OnObjective")
        {
            OnObjective = IntVal();
        }

        if (nodeName == "Description")
        {
            Description = StringVal();
        }

        if (nodeName == "OnTime")
        {
            OnTime = IntVal();
        }

        if (nodeName == "OnTile")
        {
            OnTile = IntVal();
        }

        if (nodeName == "Boost")
        {
            Boost = FloatVal();
        }

        if (nodeName == "Dizzy")
        {
            Dizzy = IntVal();
        }

        if (nodeName == "Speed")
        {
            Speed = FloatVal();
        }

        if (nodeName == "Collision")
        {
            Collision = new CollisionConfig(n);
        }
    }
}
