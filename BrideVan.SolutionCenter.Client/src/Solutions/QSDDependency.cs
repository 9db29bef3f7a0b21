/*
 * Reads dependency entries from XML into QSDDependency objects and collects them in
 * QSDDependencies, keyed by the ID of the solution depended on. Each entry starts in a state taken
 * from its attributes (Missing, Optional or Unqualified). Once the matching QSDSolution is found,
 * AssignDependencySolution binds it, copies its name, description and version, and checks that
 * version against the min/max bounds. GetDependencyTree flattens direct and nested dependencies
 * into one list, and GetStringInfo renders an entry as a fixed-width text row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class QSDDependencies : IEnumerable<QSDDependency>
	{
		Dictionary<string, QSDDependency> dependencies = new Dictionary<string, QSDDependency>();
		internal QSDDependencies()
		{
		}
		public int Count
		{
			get
			{
				return dependencies.Count;
			}
		}
		public QSDDependency this[string SolutionID]
		{
			get
			{
				if (dependencies.ContainsKey(SolutionID))
				{
					return dependencies[SolutionID];
				}
				else
				{
					throw new KeyNotFoundException(string.Format(@"The requested dependent solution [ID: {0}] could not be found.", SolutionID));
				}
			}
		}
		//Indexed, used for counting through collection enumerator...
		public QSDDependency this[int Index]
		{
			get
			{
				// Valid indexes run from 0 to Count-1. The value list is rebuilt on every access,
				// so the order is the dictionary's enumeration order rather than a stored one.
				if ((Index < 0) || (Index > (dependencies.Count - 1)))
				{
					throw new IndexOutOfRangeException(@"The specified Solution dependency Index value is out of range of dependent solutions."); 
				}
				else
				{
					return dependencies.Values.ToList()[Index];
				}
			}
		}
		public IEnumerator<QSDDependency> GetEnumerator()
		{
			foreach (var Item in dependencies.Values)
			{
				yield return Item;
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
		public bool Exists(string SolutionID)
		{
			return dependencies.ContainsKey(SolutionID);
		}
		internal void Add(QSDDependency DependentSolution)
		{
			// Dictionary.Add throws ArgumentException when another entry already has the same
			// DependentID.
			dependencies.Add(DependentSolution.DependentID, DependentSolution);
		}
		internal void AssignDependencySolution(QSDSolution DependencySolution)
		{
			// Does nothing unless a dependency with this solution's ID is present; when one is,
			// that entry is bound and the supplied solution is re-marked as a Component.
			if (dependencies.ContainsKey(DependencySolution.ID))
			{								
				dependencies[DependencySolution.ID].AssignDependendcy(DependencySolution);
				DependencySolution.ComponentType = QSDComponentType.Component;
			}
		}
		/// <summary>
		/// Flattens depth-first: each direct dependency is added, then the flattened tree of its
		/// bound solution, whose not-yet-present entries are copied and flagged as inherited. The
		/// first entry for an ID wins. Example: with direct B then C, where B depends on C and D,
		/// the result is B, then C (inherited), then D (inherited), and the later direct C is
		/// skipped.
		/// </summary>
		public List<QSDDependency> GetDependencyTree()
		{
			var T = new Dictionary<string, QSDDependency>();
			//1. Install depdendencies into T...
			foreach (var D in dependencies.Values)
			{
				if (!T.ContainsKey(D.DependentID))
				{
					T.Add(D.DependentID, D);
				}
				// An unbound dependency contributes only itself.
				if (D.DependentSolution != null)
				{
					//2. Install. already installed content...
					foreach (var SD in D.DependentSolution.Dependencies.GetDependencyTree().Select(X => X.Copy()))
					{
						if (!T.ContainsKey(SD.DependentID))
						{
							SD.InheritedDependency = true;
							T.Add(SD.DependentID, SD);
						}
					}
				}
			}
			return T.Values.ToList();
		}
	}
	public class QSDDependency
	{
		private string solutionName = default(string);
		private QSDDependencyRequirement requirement;
		private bool systemComponent = false;
		private bool inheritedDependency = false;
		private QSDDependencyState state;
		//Dependency information...
		private QSDSolution dependentSolution = default(QSDSolution);
		private string dependentSolutionID = string.Empty;
		//Compatibility Information..
		private string version = @"";
		private string description = string.Empty;
		private string dependencyComments = string.Empty;
		private string minCompatVersion = string.Empty;
		private string maxCompatVersion = string.Empty;
		private string warningInfo = string.Empty;
		internal QSDDependency(XElement DependencyXMLNode)
		{
			// Missing is the starting state; it stays that way for a null element, and for a
			// required, non-system entry, until a solution is assigned.
			state = QSDDependencyState.Missing;
			if (DependencyXMLNode != null)
			{
				//Naming...
				solutionName = DependencyXMLNode.Value;
				//Identification...
				if (DependencyXMLNode.Attribute(@"ID") != null)
				{
					var SID = DependencyXMLNode.Attribute(@"ID").Value;
					if (!string.IsNullOrEmpty(SID))
					{
						try
						{
							dependentSolutionID = SID; 
						}
						catch
						{
						}
					}
				}
				//System component?
				if (DependencyXMLNode.Attribute(@"SystemComponent") != null)
				{
					// bool.Parse accepts only true or false, in any case. Any other text throws
					// FormatException and fails the constructor.
					systemComponent = bool.Parse(DependencyXMLNode.Attribute(@"SystemComponent").Value);
				}
				//Prerequisite requirement type
				if (DependencyXMLNode.Attribute(@"Requirement") != null)
				{
					// Parsed ignoring case, and an unknown name throws ArgumentException. Without
					// the attribute, the field keeps the enum's default value.
					requirement = (QSDDependencyRequirement)Enum.Parse(typeof(QSDDependencyRequirement), DependencyXMLNode.Attribute(@"Requirement").Value, true);
				}
				//Versions
				if (DependencyXMLNode.Attribute(@"MinCompatibleVersion") != null)
				{
					minCompatVersion = DependencyXMLNode.Attribute(@"MinCompatibleVersion").Value;
				}
				if (DependencyXMLNode.Attribute(@"MaxCompatibleVersion") != null)
				{
					maxCompatVersion = DependencyXMLNode.Attribute(@"MaxCompatibleVersion").Value;
				}
				//Arbitrary comments...
				if (DependencyXMLNode.Attribute(@"Comments") != null)
				{
					dependencyComments = DependencyXMLNode.Attribute(@"Comments").Value;
				}
				//Description...
				description = DependencyXMLNode.Value;
				//Setup initial state span...
				if (requirement == QSDDependencyRequirement.Optional)
				{
					state = QSDDependencyState.Optional;
				}
				// This check runs after the Optional rule, so a system component always ends as
				// Unqualified, even when it is also optional.
				if (systemComponent)
				{
					state = QSDDependencyState.Unqualified;
				}
			}
		}
		public override string ToString()
		{
			return string.Format(@"{0}; Min:{1} - Max:{2}", solutionName, minCompatVersion, maxCompatVersion);
		}
		//Public...
		public string DependentID
		{
			get
			{
				return dependentSolutionID;
			}
		}
		//Public Variables
		//Naming..
		public string SolutionName
		{
			get
			{
				return solutionName;
			}
		}
		//Compatibility Information..
		public string Version
		{
			get
			{
				return version;
			}
		}
		public string Description
		{
			get
			{
				return description;
			}
		}
		public string DependencyComments
		{
			get
			{
				return dependencyComments;
			}
		}
		public string WarningInfo
		{
			get
			{
				return warningInfo;
			}
			set
			{
				warningInfo = value;
			}
		}
		public string MinCompatibilityVersion
		{
			get
			{
				return minCompatVersion;
			}
		}
		public string MaxCompatibilityVersion
		{
			get
			{
				return maxCompatVersion;
			}
		}
		//Prerequsite Type..
		public QSDDependencyRequirement Requirement
		{
			get
			{
				return requirement;
			}
		}
		public bool SystemComponent
		{
			get
			{
				return systemComponent;
			}
			internal set
			{
				systemComponent = value;
				// Setting true moves the state to Unknown, whereas the constructor uses
				// Unqualified; setting false leaves the state unchanged.
				if (systemComponent)
				{
					state = QSDDependencyState.Unknown;
				}
			}
		}
		public QSDDependencyState State
		{
			get
			{
				return state;
			}
			internal set
			{
				state = value;
			}
		}
		//Inheritance...
		public bool InheritedDependency
		{
			get
			{
				return inheritedDependency;
			}
			internal set
			{
				inheritedDependency = value;
			}
		}
		//Inherited entries are copies, so flagging them leaves the dependent solution's own tree as it is...
		internal QSDDependency Copy()
		{
			// MemberwiseClone is shallow: the copy shares the bound QSDSolution reference and the
			// strings, and only its own field values, such as InheritedDependency, can then
			// differ.
			return (QSDDependency)MemberwiseClone();
		}
		//Dependency Installation...
		public QSDSolution DependentSolution
		{
			get
			{
				return dependentSolution;
			}
		}
		internal void AssignDependendcy(QSDSolution solution)
		{
			dependentSolution = solution;
			solutionName = solution.Name;
			description = solution.Description;
			version = solution.Version;
			// Valid is assumed first and then overridden; an empty bound means no limit on that
			// side. Versions are compared as System.Version, so 1.10 ranks above 1.9, and a
			// malformed string such as 2 or 1.2a throws. Example: version 2.1 with bounds 2.0 to
			// 2.5 stays Valid, while 3.0 becomes Incompatible.
			state = QSDDependencyState.Valid;
			//Min compatibility evaluation...
			if (!string.IsNullOrEmpty(minCompatVersion) && new Version(version).CompareTo(new Version(minCompatVersion)) < 0)
			{
				state = QSDDependencyState.Incompatible;
			}
			//Max compatibility evaluation...
			if (!string.IsNullOrEmpty(maxCompatVersion) && new Version(version).CompareTo(new Version(maxCompatVersion)) > 0)
			{
				state = QSDDependencyState.Incompatible;
			}
		}
		//Dependency summarization...
		internal string GetStringInfo(bool InheritedDependency)
		{
			// The parameter, not the InheritedDependency property, chooses the layout: direct rows
			// get a "> " prefix and a 70-character limit, inherited rows an indented tree marker
			// and a 67-character limit.
			string N = solutionName;
			//Naming..
			if (!InheritedDependency)
			{
				N = string.Format(@"> {0}", N);
				// Keeping 67 characters and adding "..." gives exactly 70. Example: an
				// 80-character name becomes 82 characters with the prefix and is cut to its first
				// 67 characters plus the ellipsis.
				if (N.Length > 70)
				{
					N = string.Format(@"{0}...", N.Substring(0, 67));
				}
			}
			else
			{
				N = string.Format(@"  └ {0}", N);
				if (N.Length > 67)
				{
					N = string.Format(@"{0}...", N.Substring(0, 64));
				}
			}
			// Columns are the name left-aligned in 73, the version right-aligned in 11 and the
			// state right-aligned in 20, separated by single spaces: 106 characters when no field
			// is wider than its column.
			return string.Format(@"{0} {1} {2}", N.PadRight(73), version.PadLeft(11), state.ToString().PadLeft(20));
		}
	}
}
