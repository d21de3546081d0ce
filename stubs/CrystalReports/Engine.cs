// Plain stand-in for the Crystal Reports engine: a report file is read as the list of the tables
// the report reads, one name a line; nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        private string _fileName;
        private Database _database = new Database();

        /// <summary>
        /// Fails as a missing file does when there is no report at the path.
        /// </summary>
        public void Load(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
                if (line.Trim().Length > 0)
                    _database.Tables.Add(new Table(line.Trim()));
            _fileName = fileName;
        }

        /// <summary>
        /// Lets go of the loaded report; its file and tables are gone until the next Load.
        /// </summary>
        public void Close()
        {
            _database = new Database();
            _fileName = null;
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public Database Database
        {
            get { return _database; }
        }
    }

    public class Database
    {
        private Tables _tables = new Tables();

        public Tables Tables
        {
            get { return _tables; }
        }
    }

    public class Tables : IEnumerable
    {
        private List<Table> _tables = new List<Table>();

        internal void Add(Table table)
        {
            _tables.Add(table);
        }

        public IEnumerator GetEnumerator()
        {
            return _tables.GetEnumerator();
        }
    }

    public class Table
    {
        private TableLogOnInfo _logOnInfo = new TableLogOnInfo();

        public Table(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public TableLogOnInfo LogOnInfo
        {
            get { return _logOnInfo; }
        }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            _logOnInfo = logOnInfo;
        }
    }
}
