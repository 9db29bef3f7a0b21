/*
 * Reads one release component from XML: its name, its comment and a list of labelled info
 * sections, each tagged with a SolutionReleaseSectionCategory. Sections are kept in document order
 * as immutable SolutionReleaseComponentSection values. Loading happens once in the constructor,
 * and any failure surfaces as a single wrapped exception.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionReleaseComponent
	{
		string name = string.Empty;
		string comment = string.Empty;
		List<SolutionReleaseComponentSection> sections = new List<SolutionReleaseComponentSection>();
		string featuresLabel = @"New Features";
		string features = string.Empty;
		string updatesLabel = @"Updates";
		string updates = string.Empty;
		string fixesLabel = @"Fixes";
		string fixes = string.Empty;
		internal SolutionReleaseComponent(XElement XMLRelease)
		{
			LoadXMLContent(XMLRelease);
		}
		public override string ToString()
		{
			return name;
		}
		public string Name
		{
			get
			{
				return name;
			}
		}
		public string Comment
		{
			get
			{
				return comment;
			}
		}
		public List<SolutionReleaseComponentSection> Sections
		{
			get
			{
				return sections;
			}
		}
		public string FeaturesLabel
		{
			get
			{
				return featuresLabel;
			}
		}
		public string Features
		{
			get
			{
				return features;
			}
		}
		public string UpdatesLabel
		{
			get
			{
				return updatesLabel;
			}
		}
		public string Updates
		{
			get
			{
				return updates;
			}
		}
		public string FixesLabel
		{
			get
			{
				return fixesLabel;
			}
		}
		public string Fixes
		{
			get
			{
				return fixes;
			}
		}
		private void LoadXMLContent(XElement XMLRelease)
		{
			try
			{
				if (XMLRelease != null)
				{
					name = XMLRelease.Element("Name").Value;
					comment = XMLRelease.Element("Comment").Value;
					// InfoSections is required: without it, Element returns null and calling
					// Elements on it throws, which the catch below wraps.
					var SctXml = XMLRelease.Element("InfoSections").Elements();
					foreach (var SI in SctXml)
					{
						// Each section needs Label and Category attributes. Category is parsed
						// case-sensitively, so a name that differs only in case throws
						// ArgumentException, as an unknown name does.
						var SectionContent = new SolutionReleaseComponentSection(SI.Attribute("Label").Value, SI.Value, (SolutionReleaseSectionCategory)Enum.Parse(typeof(SolutionReleaseSectionCategory), SI.Attribute("Category").Value));
						sections.Add(SectionContent);
					}
				}
				else
				{
					throw new Exception("Invalid XML Document provided for Solution Releases Component");
				}
			}
			catch (Exception ex)
			{
				// Name and Comment are required elements too; every failure shares this message
				// and keeps its cause as InnerException.
				throw new Exception("Invalid XML Document provided for Solution Releases Component", ex);
			}
		}
	}
	public class SolutionReleaseComponentSection
	{
		public readonly string Label;
		public readonly string Text;
		public readonly SolutionReleaseSectionCategory SectionType;
		/// <summary>
		/// Values are set once here and exposed only through read-only fields.
		/// </summary>
		internal SolutionReleaseComponentSection(string Label, string Text, SolutionReleaseSectionCategory Category)
		{
			this.Label = Label;
			this.Text = Text;
			SectionType = Category;
		}
	}
}
