/*
 * Fetches solutions from the CDN and caches them by ID. The first request downloads and parses the
 * solutions index once. Each solution's manifest is then downloaded the first time it is asked
 * for, so repeat calls return the same Solution object. An ID missing from the index throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using BrideVan.SolutionCenter.Client.WebServices;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionsFactory
	{
		Dictionary<string, SolutionIndex> index;
		Dictionary<string, Solution> solutions = new Dictionary<string, Solution>();
		public Solution GetSolution(string SolutionID)
		{
			if (!solutions.ContainsKey(SolutionID))
			{
				if (index == null)
				{
					LoadIndex(CDNClient.GetWebResource(new UriBuilder(WebConstants.CDNHttpProtocol, CDNClient.CDNLocation, CDNClient.CDNHttpPort, WebConstants.SolutionCenterFolder + "/" + WebConstants.SolutionsIndexURL).Uri));
				}
				if (!index.ContainsKey(SolutionID))
				{
					throw new KeyNotFoundException(string.Format(@"The requested solution [ID: {0}] could not be found.", SolutionID));
				}
				// Index entries hold the manifest address without a scheme, so the protocol and
				// "://" go in front, e.g. http + :// + host/path.
				var Xml = CDNClient.GetWebResource(new UriBuilder(WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + index[SolutionID].Manifest).Uri);
				solutions.Add(SolutionID, new Solution(index[SolutionID], Xml));
			}
			return solutions[SolutionID];
		}
		internal void LoadIndex(string XML)
		{
			try
			{
				var Entries = new Dictionary<string, SolutionIndex>();
				foreach (var XS in XDocument.Parse(XML).Element("BrideVanSolutionsIndex").Elements("Solution"))
				{
					var SI = new SolutionIndex(XS);
					Entries.Add(SI.ID, SI);
				}
				// The index is assigned only after every entry parses, so on failure it stays null
				// and the next call downloads it again. A duplicate ID also fails here and gets
				// wrapped.
				index = Entries;
			}
			catch (Exception ex)
			{
				throw new Exception("Invalid XML Document provided for Solutions Index", ex);
			}
		}
	}
}
