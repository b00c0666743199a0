/*
 * Reads Min and Max float values from a node's child elements; elements that are absent leave 0,
 * and other names are ignored.
 */
using UnityEngine;
using System.Xml;

class DelayConfig : XmlHelper
{
    public float Min = 0f;
    public float Max = 0f;

	public DelayConfig() {}
	public DelayConfig(XmlNode n)
	{
		ProcessNodes(n);
	}

    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

        if (nodeName == "Min")
        {
            Min = FloatVal();
        }

        if (nodeName == "Max")
        {
            Max = FloatVal();
        }
    }
}
