// Plain stand-in for the Crystal Reports logon classes: they only hold what they are given.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class TableLogOnInfo
    {
        public TableLogOnInfo()
        {
            ConnectionInfo = new ConnectionInfo();
        }

        public ConnectionInfo ConnectionInfo { get; set; }
    }

    public class TableLogOnInfos : List<TableLogOnInfo>
    {
    }
}
