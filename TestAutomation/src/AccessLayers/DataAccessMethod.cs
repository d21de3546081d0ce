namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// The available methods of storing and reading data
    /// </summary>
    public enum DataAccessMethod
    {
        /// <summary>
        /// The numbers are explicit, so a stored value keeps its meaning if members are reordered.
        /// </summary>
        MSSQL = 0,
        XML = 1
    }
}
