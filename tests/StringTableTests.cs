/*
 * Loads string tables from an XML asset on the first lookup. It checks lookups by table and entry
 * name, the KeyNotFoundException for unknown tables or entries, and StringTableValue's conversions
 * and equality.
 */
using System.Collections.Generic;
using UnityEngine;

// String tables parsed from XML.
public class StringTableTests
{
	public StringTableTests() { Host.Reset(); }

	[Fact]
	public void TablesLoadOnFirstLookupAndUnknownNamesThrow()
	{
		var manager = new GameObject("strings").AddComponent<StringTableManager>();
		// The XML includes a comment and loose text inside a table, and only entry elements become
		// values.
		manager.xmlAsset = new TextAsset(
			"<tables><!-- menus --><table name=\"menu\">text<entry name=\"play\" value=\"Play\"/>" +
			"<entry name=\"quit\" value=\"Quit\"/></table><table name=\"hud\"><entry name=\"lap\" value=\"Lap\"/></table></tables>");
		// Clearing the static loaded flag makes the next GetValue parse this asset.
		StringTableManager.loaded = false;

		Assert.Equal("Play", StringTableManager.GetValue("menu", "play"));
		Assert.Equal("Lap", StringTableManager.GetValue("hud", "lap"));
		// Entries belong to one table: lap exists only in hud, so looking it up in menu throws.
		Assert.Throws<KeyNotFoundException>(() => StringTableManager.GetValue("menu", "lap"));
		Assert.Throws<KeyNotFoundException>(() => StringTableManager.GetValue("none", "play"));

		var value = new StringTableValue { Table = "menu", Name = "quit" };
		// A value compares equal to a string through the text it names.
		Assert.True(value == "Quit");
		value.Name = "play";
		Assert.Equal("Play", (string)value);
		// As an object too, a value equals itself and any value naming the same text.
		Assert.True(value.Equals((object)value));
		Assert.Contains(value, new List<object> { new StringTableValue { Table = "menu", Name = "play" } });
	}
}
