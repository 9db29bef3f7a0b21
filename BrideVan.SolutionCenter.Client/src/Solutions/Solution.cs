/*
 * Builds a solution's in-memory description from a manifest XML string and an index entry. The
 * constructor parses the manifest's ID, name, description and resource groups, then downloads
 * application support content and release history using paths from the index. A parse error is
 * stored, sets GeneralFault and is rethrown; a download error is only stored and sets WebFault,
 * leaving the defaults in place. The icon is fetched lazily on first access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BrideVan.SolutionCenter.Client.WebServices;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class Solution
	{
		#region Class Variables...
		SolutionState state;
		Exception lastException;
		SolutionIndex index;
		Image icon;
		string id;
		string name;
		string description;
		XElement applicationSupportContent;
		Dictionary<string, SolutionResourceGroup> resourceGroups = new Dictionary<string, SolutionResourceGroup>();
		SolutionReleases releases = new SolutionReleases();
		#endregion
		/// <summary>
		/// index must be set before LoadContent runs, because loading reads its AppSupport and
		/// Releases paths.
		/// </summary>
		internal Solution(SolutionIndex Index, string XMLDoc)
		{
			index = Index;
			LoadContent(XMLDoc);
		}
		public override string ToString()
		{
			return name;
		}
		public SolutionState State
		{
			get
			{
				return state;
			}
		}
		//Meta data retrieval methods...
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
		public Image Icon
		{
			get
			{
				// Downloaded only on first access. Any failure or empty response is swallowed and
				// leaves icon null, so the next access tries again.
				if (icon == null && !string.IsNullOrEmpty(index.IconResource))
				{
					try
					{
						// The icon path is used as given, whereas the release and support paths
						// get the CDN protocol prefixed.
						var B = CDNClient.GetBinaryWebResource(new UriBuilder(index.IconResource).Uri);
						if (B.Length > 0)
						{
							icon = Image.FromStream(new MemoryStream(B));
						}
					}
					catch (Exception)
					{
					}
				}
				return icon;
			}
		}
		public string Manifest
		{
			get
			{
				return index.Manifest;
			}
		}
		public XElement ApplicationSupportContent
		{
			get
			{
				return applicationSupportContent;
			}
		}
		public List<SolutionResourceGroup> ResourceGroups
		{
			get
			{
				// Returns a new list on each call, so changing that list does not change the
				// solution's groups.
				return resourceGroups.Values.ToList();
			}
		}
		//Solution release information...
		public SolutionReleases Releases
		{
			get
			{
				return releases;
			}
		}
		public string ReleaseNotesURL
		{
			get
			{
				return releases.ReleaseNotesURL;
			}
		}
		// Error alert(s)...
		public Exception LastException
		{
			get
			{
				return lastException;
			}
		}
		private void LoadContent(string XML)
		{
			try
			{
				var Content = XDocument.Parse(XML).Element("BrideVanSolutionManifest");
				if (Content != null)
				{
					var XMLSolution = Content.Element("Solution");
					id = XMLSolution.Element("ID").Value;
					name = XMLSolution.Element("Name").Value;
					description = XMLSolution.Element("Description").Value;
					//Library content...
					var Resources = Content.Element("Resources");
					if (Resources != null)
					{
						foreach (var N in Resources.Elements())
						{
							var R = new SolutionResourceGroup(N);
							// Groups are keyed by name; a duplicate name makes Dictionary.Add
							// throw, which fails the whole load.
							resourceGroups.Add(R.Name, R);
						}
					}
					//Application support content...
					applicationSupportContent = LoadAppSupportContent();
				}
				else
				{
					// This exception is caught by the handler below and wrapped again, so callers
					// receive it as the inner exception of an identical message.
					var E = new Exception(@"Invalid XML Document provided for Solution");
					lastException = E;
					state = SolutionState.GeneralFault;
					throw E;
				}
			}
			catch (Exception ex)
			{
				// Missing Solution, ID, Name or Description elements surface here as
				// NullReferenceException, wrapped with the same message.
				var E = new Exception(@"Invalid XML Document provided for Solution", ex);
				lastException = E;
				state = SolutionState.GeneralFault;
				throw E;
			}
			// Runs only after the manifest has parsed and sits outside the try, so release
			// download errors never throw from here; they set WebFault and overwrite any earlier
			// lastException.
			LoadReleases();
		}
		private void LoadReleases()
		{
			if (!string.IsNullOrEmpty(index.Releases))
			{
				try
				{
					// The index value is a host-relative path joined to the CDN protocol with
					// "://". On failure, releases stays the empty collection created with the
					// field.
					var Xml = CDNClient.GetWebResource(new UriBuilder(WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + index.Releases).Uri);
					releases = new SolutionReleases(Xml);
				}
				catch (Exception ex)
				{
					lastException = ex;
					state = SolutionState.WebFault;
				}
			}
		}
		private XElement LoadAppSupportContent()
		{
			// Starts as an empty element, so a missing path or a failed download still returns
			// non-null content.
			XElement Result = new XElement(@"BrideVanSolutionAppSupport");
			if (!string.IsNullOrEmpty(index.AppSupport))
			{
				try
				{
					var Xml = CDNClient.GetWebResource(new UriBuilder(WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + index.AppSupport).Uri);
					// If the downloaded root element has another name, Element returns null and
					// null is returned.
					Result = XDocument.Parse(Xml).Element(@"BrideVanSolutionAppSupport");
				}
				catch (Exception ex)
				{
					lastException = ex;
					state = SolutionState.WebFault;
				}
			}
			return Result;
		}
	}
}
