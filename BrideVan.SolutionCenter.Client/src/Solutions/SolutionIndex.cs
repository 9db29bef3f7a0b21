/*
 * Holds one index entry read from XML, copying eight child elements as strings into read-only
 * fields. A missing element throws NullReferenceException from .Value. An empty one yields an
 * empty string, which Solution treats as no resource for the release, support and icon paths.
 */
using System.Xml.Linq;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	internal class SolutionIndex
	{
		internal readonly string ID;
		internal readonly string Name;
		internal readonly string Description;
		internal readonly string Manifest;
		internal readonly string Releases;
		internal readonly string AppSupport;
		internal readonly string IconResource;
		internal readonly string LogoResource;
		internal SolutionIndex(XElement element)
		{
			ID = element.Element("ID").Value;
			Name = element.Element("Name").Value;
			Description = element.Element("Description").Value;
			Manifest = element.Element("Manifest").Value;
			Releases = element.Element("Releases").Value;
			AppSupport = element.Element("AppSupport").Value;
			IconResource = element.Element("Icon").Value;
			LogoResource = element.Element("Logo").Value;
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
