namespace TestAutomation
{
    /// <summary>
    /// Which arguments are shown for editing
    /// </summary>
    public enum ArgumentVisibilityState
    {
        /// <summary>
        /// Each value shows one more argument than the one before it.
        /// </summary>
        Argument1 = 0,
        Argument1And2 = 1,
        Argument1And2And3 = 2
    }
}
