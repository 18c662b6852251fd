/*
 * Localized string lookup from an XML text asset. StringTableManager parses the asset into named
 * tables of name to value entries, loading on first use through the singleton if needed and
 * keeping the object across scene loads. StringTableValue is a serializable table and name key
 * that fetches its text lazily and caches it; changing either key part drops the cache. Equality
 * and the string conversion all compare or return the looked-up text.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniXML;

[System.Serializable]
public class StringTableValue
{
	[HideInInspector][SerializeField] public string table;
	[HideInInspector][SerializeField] public string name;
	/// <summary>
	/// Cached lookup; null means not yet fetched.
	/// </summary>
	string stringValue;
	
	public StringTableValue(){}
	
	public string Table
	{
		get { return table; }
		// Clearing the cache makes the next Value read fetch again with the new key.
		set { table = value; stringValue = null; }
	}
	
	public string Name
	{
		get { return name; }
		set { name = value; stringValue = null; }
	}
	
	public string Value
	{
		get
		{
			if(stringValue == null)
			{
				// Fetching with a table or name not in the loaded data throws.
				stringValue = StringTableManager.GetValue(table, name);
			}
			return stringValue;
		}
	}
	
	//override object.Equals
	public override bool Equals (object obj)
	{
		if(obj == null)
            return false;
        // A string or another StringTableValue can match. Any other type returns false.
        StringTableValue other = obj as StringTableValue;
        if ((object)other != null)
            return Equals(other);
        string str = obj as string;
        if ((object)str == null)
            return false;
        
        // Matches a plain string by the looked-up text.
        return Value == str;
	}
	
	public bool Equals (StringTableValue stv)
	{
		if ((object)stv == null)
            return false;
 
        // Two keys with different table or name are equal if they resolve to the same text.
        return (Value == stv.Value);
	}
	
	public bool Equals (string str)
	{
		return Value == str;
	}
	
    public override int GetHashCode()
    {
        // Hashes the key pair, so table and name must both be set.
        return table.GetHashCode() ^ name.GetHashCode();
    }
    
    public static implicit operator string(StringTableValue stringTableValue)
    {
        return stringTableValue.Value;
    }
	
    public static bool operator == (StringTableValue a, StringTableValue b) //http://msdn.microsoft.com/en-us/library/5b87749z.aspx
    {      
        // Handles both sides null or the same object before touching Value.
        if (object.ReferenceEquals(a, b))
            return true;

        if (((object)a == null) || ((object)b == null))
            return false;

		return a.Value == b.Value;
    }

	public static bool operator == (StringTableValue a, string b) 
    {      
		// Reads a.Value, so a must not be null.
		return a.Value == b;
    }

	public static bool operator == (string a, StringTableValue b) 
    {      
		return a == b.Value;
    }

	public static bool operator != (StringTableValue a, StringTableValue b)
    {
        return !(a == b);
    }

	public static bool operator != ( StringTableValue a, string b )
    {
        return !(a == b);
    }
    
    public static bool operator != (string a, StringTableValue b)
    {
        return !(a == b);
    }
}

public class StringTableManager : SingeltonBehaviour<StringTableManager> 
{
	public const string AttributeNameString = "name";
	public const string AttributeValueString = "value";

	public TextAsset xmlAsset;
	
	public static Dictionary<string, Dictionary<string, string>> tables;
	
	public static bool loaded = false;
	
	public override void Init() 
	{
		tables = new Dictionary<string, Dictionary<string, string>>();
		// Init rebuilds the tables, so running it again reloads the asset.
		Load();
		DontDestroyOnLoad(gameObject);
	}
	
	void Load() 
	{
		// Expects a root element whose element children are tables with a name attribute, each
		// holding element children with name and value attributes; other node types are skipped.
		XMLElement xml = MiniXML.XML.Parse(xmlAsset.text);
		foreach(XMLNode node in xml.Children)
		{
			if(node.type == XMLNodeType.Element)
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				// Dictionary.Add throws on a repeated table name or a repeated entry name within a
				// table.
				tables.Add(node.Attributes[AttributeNameString], dictionary);
				foreach(XMLNode child in node.Children)
				{
					if(child.type == XMLNodeType.Element)
					{
						dictionary.Add(child.Attributes[AttributeNameString], child.Attributes[AttributeValueString]);
					}
				}
			}
		}
		loaded = true;
	}
	
	public static string GetValue(string table, string name)
	{
		// Loads on demand through the singleton instance if nothing has loaded yet.
		if(!loaded) instance.Init();
		return tables[table][name];
	}

	public static void SetValue(string table, string name, string value) 
	{
	}
}
