/*
 * Hashtable-based XML node tree with path lookup. GetObject splits a path on '>' and walks it, and
 * a key whose value is a list must be followed by a numeric index. For "items>2>name",
 * node["items"] yields a list, element 2 becomes the current node, and node["name"] is returned.
 */
using System;
using System.Xml;
using System.Collections;

// Node for Xml objects
public class XMLNode : Hashtable
{
	public XMLNode()
	{
	}
	
	public XMLNodeList GetNodeList(string path)
	{
		return this.GetObject(path) as XMLNodeList;
	}
	
	public XMLNode GetNode(string path)
	{
		return this.GetObject(path) as XMLNode;
	}
	
	public string GetValue(string path)
	{
		return this.GetObject(path) as string;
	}
	
	private object GetObject(string path)
	{
		string[] elements=path.Split(new char[] {'>'});
		XMLNode node=this;
		XMLNodeList nodeList=null;
		bool nodeListActive=false;
		
		for(int i=0;i<elements.Length;i++)
		{
			if (nodeListActive)
			{
				node=(XMLNode)(nodeList[int.Parse(elements[i])]);
				nodeListActive=false;
			}
			else
			{
				object obj=node[elements[i]];
				
				if (obj is ArrayList)
				{
					nodeList=(XMLNodeList)obj;
					nodeListActive=true;
				}
				else
				{
					// Any value that is not a list ends the walk and is returned at once.
					return obj;
				}
			}
		}
		
		if (nodeListActive)
			return nodeList;
		
		return node;
	}
}

// A list of nodes
public class XMLNodeList : ArrayList
{
	public XMLNodeList()
	{
	}
	
	public XMLNode Pop()
	{
		XMLNode last=null;
		
		// On an empty list the index is -1 and this throws.
		last=(XMLNode)this[this.Count-1];
		this.Remove(last);
		
		return last;
	}
	
	public int Push(XMLNode item)
	{
		this.Add(item);
		return Count;
	}
}
