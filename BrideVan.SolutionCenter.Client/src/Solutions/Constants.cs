/*
 * Holds a backslash-led folder path for solution files; as a static field rather than a const, it
 * can be reassigned inside the assembly.
 */
namespace BrideVan.SolutionCenter.Client.Solutions
{
	internal static class Constants
	{
		internal static string SolutionFileLocation = @"\BrideVan Software\Solution Center\Solutions";
	}
}
