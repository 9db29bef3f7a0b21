/*
 * Three-valued web access state; Unknown, being first, is the default zero.
 */
namespace BrideVan.SolutionCenter.Client.WebServices
{
    public enum WebAccessState
    {
        Unknown,
        Online,
        Offline
    }
}
