using System.Data;

namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// Initialize the interface for the common database access methods
    /// </summary>
    public interface IAccessLayer
    {
        /// <summary>
        /// The query is passed as object so each implementation can accept its own query form.
        /// </summary>
        string GetQueryResultsAsString(object query);
        DataTable GetQueryResultsAsDataTable(object query);
        void ExecuteModificationQuery(object query);
    }
}
