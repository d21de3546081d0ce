namespace TestAutomation.BusinessLogic
{
    /// <summary>
    /// The interface to implement for methods found on database tables
    /// </summary>
    public interface IDatabaseMember
    {
        int ID { get; set; }

        bool IsActive { get; set; }

        string Name { get; set; }

        /// <summary>
        /// The table the member is read from and written to.
        /// </summary>
        string TableName { get; }

        string IsActiveString { get; }

        string OutputString { get; }

        /// <summary>
        /// Update, Insert and Remove store the member's changes in its table.
        /// </summary>
        void Update();
        void Insert();
        void Remove();
    }
}
