using System.Collections;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic
{
    /// <summary>
    /// The base of the members that are stored as rows of a table with id, name and isactive
    /// columns. Insert stores the name, Remove marks the row inactive, so LoadAllActiveRecords no
    /// longer loads it; members with other columns override them.
    /// </summary>
    public class DatabaseMember : IDatabaseMember
    {
        protected int _id;
        protected bool _isActive;
        protected string _name;
        protected string _tableName;
        protected DatabaseAccessLayer _databaseAccessLayer;

        public DatabaseMember(string tableName)
        {
            _tableName = tableName;
            _isActive = true;
            _name = string.Empty;
            _databaseAccessLayer = new DatabaseAccessLayer();
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string TableName
        {
            get { return _tableName; }
        }

        /// <summary>
        /// The active flag as SQL takes it, "1" or "0".
        /// </summary>
        public string IsActiveString
        {
            get { return _isActive ? "1" : "0"; }
        }

        public virtual string OutputString
        {
            get { return _name; }
        }

        public virtual void Update()
        {
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE " + _tableName + " SET name=@name, isactive=@isactive WHERE id=@id",
                                                          new ArrayList { "@name", _name, "@isactive", IsActiveString, "@id", _id });
        }

        public virtual void Insert()
        {
            _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO " + _tableName + "(name, isactive) VALUES (@name, @isactive)",
                                                          new ArrayList { "@name", _name, "@isactive", IsActiveString });
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }

        public virtual void Remove()
        {
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE " + _tableName + " SET isactive=0 WHERE id=@id", new ArrayList { "@id", _id });
            _isActive = false;
        }

        /// <summary>
        /// Loads the members that the query returns into a collection, each built by
        /// DatabaseMemberCreatorFactory for the given table.
        /// </summary>
        protected DatabaseMemberCollection loadMembers(string query, ArrayList parameters, string tableName)
        {
            DatabaseMemberCollection collection = new DatabaseMemberCollection();
            collection.ListOfMembers = DatabaseMemberCreatorFactory.GetListFromTable(
                _databaseAccessLayer.GetQueryResultsAsDataTable(query, parameters), tableName);
            return collection;
        }

        /// <summary>
        /// Doubles single quotes, so user text can stand inside a quoted SQL literal: it's becomes
        /// it''s. Text passed as a parameter needs no correction.
        /// </summary>
        public string GetCorrectedUserInput(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Stored text is the text as the user typed it, since the doubled quotes of
        /// GetCorrectedUserInput are read by SQL as single ones.
        /// </summary>
        public string GetCorrectedDatabaseData(string text)
        {
            return text;
        }
    }
}
