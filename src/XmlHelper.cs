/*
 * Base for XML-backed configs: ProcessNodes passes each direct child to the overridden
 * ProcessNode, which stores its name and text so the typed getters can parse it.
 */
using UnityEngine;
using System;
using System.Xml;

class XmlHelper {
	public string nodeName = string.Empty;
	public string nodeInnerText = string.Empty;
	
	public XmlHelper() {}
    public float FloatVal() { return Convert.ToSingle(nodeInnerText); }
    /// <summary>
    /// Parses as a 16-bit value, so text outside -32768 to 32767 throws OverflowException and
    /// non-numeric text throws FormatException.
    /// </summary>
    public int IntVal() { return Convert.ToInt16(nodeInnerText);}
    /// <summary>
    /// Turns the two characters backslash and n into a real newline.
    /// </summary>
    public string StringVal() { return nodeInnerText.Replace("\\n", "\n");}
    public bool BoolVal() { return (Convert.ToInt16(nodeInnerText) > 0); }
	
    public void ProcessNodes(XmlNode n)
    {
        if (n == null) { return; }

        if (n.HasChildNodes)
        {
            foreach (XmlNode ChildNode in n.ChildNodes)
            {
                ProcessNode(ChildNode);
            }
        }
    }
    
    public virtual void ProcessNode(XmlNode n) {}
}
