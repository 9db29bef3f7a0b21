/*
 * Stores named string arguments in a dictionary keyed by the lower-cased name, so lookups, adds,
 * removals and existence checks all ignore case. Enumerating yields only the values, never the
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace BrideVan.SolutionCenter.Client
{
	public class Arguments : IEnumerable<string>
	{
		Dictionary<string, string> arguments = new Dictionary<string, string>();
		public IEnumerator<string> GetEnumerator()
		{
			foreach (var item in arguments.Values)
			{
				yield return item;
			}
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		public string this[string Argument]
		{
			get
			{
				// A missing name yields an empty string instead of throwing, so an absent argument
				// looks the same as one set to empty; Exists tells them apart.
				if (arguments.ContainsKey(Argument.ToLower()))
				{
					return arguments[Argument.ToLower()];
				}
				else
				{
					return string.Empty;
				}
			}
		}
		public void Add(string Argument, string Value)
		{
			// Adding an existing name replaces its value: Add("Mode","a") then Add("MODE","b")
			// leaves one entry holding "b".
			if (arguments.ContainsKey(Argument.ToLower()))
			{
				arguments.Remove(Argument.ToLower());
			}
			arguments.Add(Argument.ToLower(), Value);
		}
		public void Remove(string Argument)
		{
			if (arguments.ContainsKey(Argument.ToLower()))
			{
				arguments.Remove(Argument.ToLower());
			}
		}
		public bool Exists(string Argument)
		{
			return arguments.ContainsKey(Argument.ToLower());
		}
		public int Count
		{
			get
			{
				return arguments.Count;
			}
		}
	}
}
