namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// One set of search profiles offered by the Solution Center, as listed in the application
    /// support content.
    /// </summary>
    internal class SearchProfilesInformation
    {
        internal SearchProfilesInformation(string id, string name, string description, string buildDate, string solutionManagerInterfaceID)
        {
            this.ID = id;
            this.Name = name;
            this.Description = description;
            this.BuildDate = buildDate;
            this.SolutionManagerInterfaceID = solutionManagerInterfaceID;
        }

        internal string ID { get; private set; }

        internal string Name { get; private set; }

        internal string Description { get; private set; }

        internal string BuildDate { get; private set; }

        internal string SolutionManagerInterfaceID { get; private set; }
    }
}
