/*
 * Declares a public class that has no fields or members.
 */
namespace BrideVan.SolutionCenter.Client.Snapins
{
	public class SnapinManager
	{
	}
}
