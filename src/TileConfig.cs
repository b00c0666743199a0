/*
 * Reads Turnable and Movable integers from XML child elements, both defaulting to 1 when absent;
 * other names are ignored.
 */
using UnityEngine;
using System.Xml;

class TileConfig : XmlHelper
{
    public int Turnable = 1;
    public int Movable = 1;
	
	public TileConfig() {}
    public TileConfig(XmlNode n)
    {
        ProcessNodes(n);
    }

    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

        if (nodeName == "Turnable")
        {
            Turnable = IntVal();
        }

        if (nodeName == "Movable")
        {
            Movable = IntVal();
        }
    }
}
