/*
 * Reads grid size in tiles and tile settings from XML, keeping a 3 by 3 grid and default tiles
 * when elements are absent.
 */
using UnityEngine;
using System.Xml;

class GridConfig : XmlHelper
{
    public int Width = 3; // in tiles
    public int Height = 3; // in tiles
    public TileConfig Tile = new TileConfig(); // tile setting

    public GridConfig() {}
    public GridConfig(XmlNode n)
    {
        ProcessNodes(n);
    }

    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

        if (nodeName == "Width")
        {
            Width = IntVal();
        }

        if (nodeName == "Height")
        {
            Height = IntVal();
        }
        
        if (nodeName == "Tile")
        {
            // The whole TileConfig is replaced, so fields missing here revert to its defaults.
            Tile = new TileConfig(n);
        }
    }
}
