namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// The kinds of queries that can be run against a data source
    /// </summary>
    public enum QueryType
    {
        /// <summary>
        /// Picks which of the three IAccessLayer methods a query is meant for.
        /// </summary>
        Modification = 0,
        ResultAsString = 1,
        ResultAsDataTable = 2
    }
}
