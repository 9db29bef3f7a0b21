/*
 * Reads one release entry from XML: the version with optional build number, beta tag and language
 * attributes, the release date, outline and advisory, and a list of components, each parsed by
 * SolutionReleaseComponent. Parsing happens once in the constructor, and any failure is rethrown
 * wrapped in one generic exception.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using System;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionRelease
	{
		string version;
		string buildNumber = string.Empty;
		string betaTag = string.Empty;
		string language = string.Empty;
		/// <summary>
		/// Only a fallback: a load that returns without throwing always replaces it with the parsed
		/// date.
		/// </summary>
		DateTime releaseDate = DateTime.Today;
		string outline;
		string advisory;
		List<SolutionReleaseComponent> components = new List<SolutionReleaseComponent>();
		internal SolutionRelease(XElement XMLRelease)
		{
			LoadContent(XMLRelease);
		}
		public override string ToString()
		{
			return version;
		}
		//Release meta data...
		public string Version
		{
			get
			{
				return version;
			}
		}
		public string BuildNumber
		{
			get
			{
				return buildNumber;
			}
		}
		public string BetaTag
		{
			get
			{
				return betaTag;
			}
		}
		public DateTime ReleaseDate
		{
			get
			{
				return releaseDate;
			}
		}
		public string Outline
		{
			get
			{
				return outline;
			}
		}
		public string Advisory
		{
			get
			{
				return advisory;
			}
		}
		//Components...
		public List<SolutionReleaseComponent> ReleaseComponents
		{
			get
			{ 
				return components; 
			}
		}
		private void LoadContent(XElement XMLRelease)
		{
			try
			{
				if (XMLRelease != null)
				{
					//Update Information...
					version = XMLRelease.Element("Version").Value;
					// Casting a missing XAttribute to string gives null, so these attributes are
					// optional and default to empty; the Version element itself is required.
					buildNumber = (string)XMLRelease.Element("Version").Attribute("BuildNumber") ?? string.Empty;
					betaTag = (string)XMLRelease.Element("Version").Attribute("BetaTag") ?? string.Empty;
					language = (string)XMLRelease.Element("Version").Attribute("Language") ?? string.Empty;
					// DateTime.Parse uses the current culture, so the same day/month text can read
					// differently under different locale settings; unparseable text throws.
					releaseDate = DateTime.Parse(XMLRelease.Element("ReleaseDate").Value);
					outline = XMLRelease.Element("Outline").Value;
					advisory = XMLRelease.Element("Advisory").Value;
					//Information...
					var Comps = XMLRelease.Element("Components");
					// Components are optional. Each child element becomes one component, and one
					// bad child fails the whole release.
					if (Comps != null)
					{
						foreach (var L in Comps.Elements())
						{
							var SRC = new SolutionReleaseComponent(L);
							components.Add(SRC);
						}
					}
					var Dwnlds = XMLRelease.Element("Downloads");
					if (Dwnlds != null)
					{
						foreach (var DN in Dwnlds.Elements())
						{
						}
					}
				}
				else
				{
					throw new Exception("Invalid XML Document provided for Solution Releases");
				}
			}
			catch (Exception ex)
			{
				// Every failure, including the null-element case above, is wrapped under the same
				// message, with the underlying cause in InnerException.
				throw new Exception("Invalid XML Document provided for Solution Releases", ex);
			}
		}
	}
}
