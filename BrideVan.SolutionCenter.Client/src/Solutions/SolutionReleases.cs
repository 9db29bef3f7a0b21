/*
 * Holds a solution's release list and release notes link, parsed from a downloaded XML document.
 * Releases keep document order and are enumerated in that order; an instance built with the
 * parameterless constructor stays empty.
 */
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionReleases : IEnumerable<SolutionRelease>
	{
		List<SolutionRelease> releases = new List<SolutionRelease>();
		string releaseNotesURL = string.Empty;
		internal SolutionReleases()
		{
			//Used to initiate and return an empty upates object... used 
			//when an exception is raised while downloading update info...
		}
		internal SolutionReleases(string XML)
		{
			LoadReleases(XML);
		}
		//Iteration...
		public int Count
		{
			get
			{
				return releases.Count;
			}
		}
		public string ReleaseNotesURL
		{
			get
			{
				return releaseNotesURL;
			}
		}
		public IEnumerator<SolutionRelease> GetEnumerator()
		{
			foreach (var Item in releases)
			{
				yield return Item;
			}
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		private void LoadReleases(string XML)
		{
			// Malformed XML throws XmlException, and a missing root element makes the next Element
			// call throw. Neither is caught here, so the caller must handle them.
			var UpdatesXml = XDocument.Parse(XML);
			//Get Release Notes URL
			var NotesRes = UpdatesXml.Element(@"BrideVanSolutionReleases").Element(@"ReleaseNotesDocumentResource");
			// The notes link is optional and stays empty when absent.
			if (NotesRes != null)
			{
				releaseNotesURL = NotesRes.Value;
			}
			//Load Releases...
			var Updates = UpdatesXml.Element("BrideVanSolutionReleases").Element("Releases");
			if (Updates != null)
			{
				// Every child of Releases becomes a SolutionRelease, and one invalid child fails
				// the whole document.
				foreach (var XR in Updates.Elements())
				{
					var SU = new SolutionRelease(XR);
					releases.Add(SU);
				}
			}
		}
	}
}
