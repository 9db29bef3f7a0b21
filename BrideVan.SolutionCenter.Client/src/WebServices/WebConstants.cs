/*
 * Holds the Solution Center service addresses, ports, timeouts and file names. Everything is const
 * except CDNHttpProtocol, a static field that callers can change at run time.
 */
using System;
namespace BrideVan.SolutionCenter.Client.WebServices
{
	public static class WebConstants
	{
		internal const string ServicePrimaryAddress = "webservices.example";
		internal const string ServiceSecondaryAddress = "webservices2.example";
		internal const int GuardianServicePortNumber = 443;
		internal const string GuardianServiceEndpointAddress = "BrideVanSolutionCenter/Guardian";
		internal const string GuardianServicesInterfaceID = "121101";
		internal const int ClientServiceTimeout = 45;
		internal const int WebClientMaxStringLengthQuota = 30000;
		internal const string AuthorizationKey = "YOUR-AUTHORIZATION-KEY";
		public const string CDNLocation = "solutioncenter.example";
		public const string SolutionCenterFolder = "solutions";
		internal const string WebAccessCheckURL = @"client/BrideVan.SolutionCenter.WebAccessCheck.xml";
		public const string SolutionsIndexURL = @"BrideVan.Solutions.Index.xml";
		public const int CDNHttpPort = 443;
		/// <summary>
		/// Read each time a CDN URL is built, so setting it to "http" affects every later request.
		/// </summary>
		public static string CDNHttpProtocol = @"https";
	}
}
