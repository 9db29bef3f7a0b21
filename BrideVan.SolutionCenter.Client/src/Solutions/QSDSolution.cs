/*
 * Holds a solution's ID, name, description, version, component type and dependencies. All are
 * read-only properties except ComponentType, whose setter is internal. The constructor is also
 * internal, so only this assembly creates instances. Strings start empty rather than null, and
 * Dependencies always returns the one instance made with the object.
 */
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class QSDSolution
	{
		string id = string.Empty;
		string name = string.Empty;
		string description = string.Empty;
		string version = string.Empty;
		QSDComponentType componentType = QSDComponentType.Solution;
		QSDDependencies dependencies = new QSDDependencies();
		internal QSDSolution()
		{
		}
		public string ID
		{
			get
			{
				return id;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
		}
		public string Description
		{
			get
			{
				return description;
			}
		}
		public string Version
		{
			get
			{
				return version;
			}
		}
		public QSDComponentType ComponentType
		{
			get
			{
				return componentType;
			}
			internal set
			{
				componentType = value;
			}
		}
		public QSDDependencies Dependencies
		{
			get
			{
				return dependencies;
			}
		}
	}
}
