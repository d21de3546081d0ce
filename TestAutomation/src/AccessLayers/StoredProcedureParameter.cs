/*
 * Holds one read-only name and string value pair; ExecuteModificationStoredProcedure passes it to
 * AddWithValue, so every value is sent as a string.
 */
namespace TestAutomation.AccessLayers
{
    public class StoredProcedureParameter
    {
        private string _parameterName;
        private string _parameterValue;

        public StoredProcedureParameter(string paramName, string paramValue)
        {
            _parameterValue = paramValue;
            _parameterName = paramName;
        }

        public string ParameterName
        {
            get { return _parameterName; }
        }

        public string ParameterValue
        {
            get { return _parameterValue; }
        }
    }
}
