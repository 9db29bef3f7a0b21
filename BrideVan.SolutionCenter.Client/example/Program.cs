/*
 * Runs the client library against local endpoints and prints each answer. It first overwrites the
 * library's static CDN and Guardian settings, so every later call goes to 127.0.0.1. It then
 * prints the web access state and one solution's catalogue entry. Last, it opens a Guardian
 * session, asks for a service status and closes the session. A failure in the solution or status
 * step is printed and the run goes on.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using BrideVan.SolutionCenter.Client.Solutions;
using BrideVan.SolutionCenter.Client.WebServices;
namespace BrideVan.SolutionCenter.Client.Example
{
	/// <summary>
	/// Points the library at the stand-ins on 127.0.0.1 and prints what the catalogue, the web access check and Guardian answer.
	/// Usage: mono BrideVan.SolutionCenter.Client.Example.exe [cdnPort (8000)] [guardianPort (8081)] [guardianCertificate]
	/// Guardian is reached over HTTPS only; the Guardian stand-in's certificate file (PEM), when given, is trusted besides the machine's roots.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			// int.Parse throws FormatException on a non-numeric argument, and nothing catches it,
			// so a bad port ends the run.
			var CDNPort = args.Length > 0 ? int.Parse(args[0]) : 8000;
			var GuardianPort = args.Length > 1 ? int.Parse(args[1]) : 8081;
			var GuardianCertificate = args.Length > 2 ? new X509Certificate2(args[2]) : null;
			WebConstants.CDNHttpProtocol = "http";
			CDNClient.CDNLocation = "127.0.0.1";
			CDNClient.CDNHttpPort = CDNPort;
			Guardian.ServicePrimaryAddress = Guardian.ServiceSecondaryAddress = string.Format("https://127.0.0.1:{0}/BrideVanSolutionCenter/Guardian", GuardianPort);
			// The callback is process-wide. It accepts a certificate with no policy errors, or one
			// whose hash string matches the file given as the third argument.
			ServicePointManager.ServerCertificateValidationCallback = (Sender, Certificate, Chain, Errors) => Errors == SslPolicyErrors.None
				|| (GuardianCertificate != null && Certificate.GetCertHashString() == GuardianCertificate.GetCertHashString());

			Console.WriteLine("Web access: {0}", CDNClient.CheckWebAccessState());
			try
			{
				// GetSolution throws KeyNotFoundException for an ID missing from the index, and
				// the catch below prints the message.
				var S = new SolutionsFactory().GetSolution("b848ca50-9d00-4964-b184-078fca76f2b4");
				Console.WriteLine("Solution: {0} [{1}] {2} (state {3})", S.Name, S.ID, S.Description, S.State);
				Console.WriteLine("Manifest: {0}; icon: {1}", S.Manifest, S.Icon == null ? "none" : S.Icon.Width + "x" + S.Icon.Height);
				foreach (var G in S.ResourceGroups)
				{
					Console.WriteLine("Resources {0}: {1}", G.Name, string.Join(", ", G.Resources.Select(R => R.Name + " (" + R.ResourceType + ") " + R.Resource)));
				}
				Console.WriteLine("Release notes: {0}", S.ReleaseNotesURL);
				foreach (var R in S.Releases)
				{
					Console.WriteLine("Release {0} build {1} of {2:yyyy-MM-dd}: {3}", R.Version, R.BuildNumber, R.ReleaseDate, R.Outline);
					foreach (var C in R.ReleaseComponents)
					{
						Console.WriteLine("  {0}: {1}", C.Name, string.Join("; ", C.Sections.Select(X => X.SectionType + " " + X.Label + ": " + X.Text)));
					}
				}
				// Element returns null for a missing element, so content without these elements
				// ends in a NullReferenceException that the same catch prints.
				Console.WriteLine("Application support: {0}", string.Join(", ", S.ApplicationSupportContent.Element("ApplicationSupport").Element("DynamicsCRM").Elements().Select(E => E.Name.LocalName)));
			}
			catch (Exception ex)
			{
				Console.WriteLine("GetSolution failed: {0}", ex.Message);
			}

			var Service = new Guardian();
			Console.WriteLine("Guardian connect: {0}", Service.Connect());
			try
			{
				// Only the status call is guarded, so Disconnect still runs after it fails.
				Service.GetWebServiceStatus("SolutionCenter");
				Console.WriteLine("Guardian service status: answered");
			}
			catch (Exception ex)
			{
				Console.WriteLine("Guardian service status failed: {0}", ex.Message);
			}
			Console.WriteLine("Guardian disconnect: {0}", Service.Disconnect());
			// LastException is printed only when the service recorded one.
			if (Service.LastException != null)
			{
				Console.WriteLine("Guardian last exception: {0}", Service.LastException.Message);
			}
		}
	}
}
