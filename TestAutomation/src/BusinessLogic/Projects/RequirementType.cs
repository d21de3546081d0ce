namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// The kind of a requirement, stored as requirement.requirementtype_fk.
    /// </summary>
    public class RequirementType
    {
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
