/*
 * Static helpers for HTTP downloads, returning either text decoded as UTF-8 or raw bytes from a
 * URI, plus a reachability check. Each call creates and disposes its own WebClient, and download
 * errors propagate to the caller.
 */
using System;
using System.Net;
using System.Text;
namespace BrideVan.SolutionCenter.Client.WebServices
{
	public static class CDNClient
	{
		static string cdnLocation = WebConstants.CDNLocation;
		public static string CDNLocation
		{
			get
			{
				return cdnLocation;
			}
			set
			{
				cdnLocation = value;
			}
		}
		public static int CDNHttpPort { get; set; } = WebConstants.CDNHttpPort;
		public static WebAccessState CheckWebAccessState()
		{
			try
			{
				// Any exception, including an error HTTP status, counts as Offline. Within this
				// class, only this check uses CDNLocation and CDNHttpPort.
				GetWebResource(new UriBuilder(WebConstants.CDNHttpProtocol, CDNLocation, CDNHttpPort, WebConstants.WebAccessCheckURL).Uri);
				return WebAccessState.Online;
			}
			catch (Exception)
			{
				return WebAccessState.Offline;
			}
		}
		public static string GetWebResource(Uri url)
		{
			string XMLData = string.Empty;
			using (var Client = new WebClient())
			{
				var Data = Client.DownloadData(url);
				// Decoded as UTF-8 whatever charset the server declares.
				XMLData = Encoding.UTF8.GetString(Data, 0, Data.Length);
			}
			return XMLData;
		}
		public static byte[] GetBinaryWebResource(Uri url)
		{
			using (var Client = new WebClient())
			{
				return Client.DownloadData(url);
			}
		}
	}
}
