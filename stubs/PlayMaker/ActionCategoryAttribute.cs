// Stand-in for PlayMaker's ActionCategoryAttribute: names the category an action is listed under in the editor.
using System;

namespace HutongGames.PlayMaker
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
			Category = category;
		}

		public string Category { get; private set; }
	}
}
