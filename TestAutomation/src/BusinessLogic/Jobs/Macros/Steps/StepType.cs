namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps
{
    /// <summary>
    /// Represents the available step types that can be run as part of a macro
    /// </summary>
    public enum StepType
    {
        /// <summary>
        /// The numbers follow declaration order, so inserting a member renumbers the ones after it.
        /// </summary>
        KeyPress,
        ApplicationOpen,
        ApplicationClose,
        Sleep,
        ModifyControl,
        ClickButton,
        BringApplicationToFront,
        EnsureScreenTitle,
        Log,
        LogCurrentScreen
    }
}
