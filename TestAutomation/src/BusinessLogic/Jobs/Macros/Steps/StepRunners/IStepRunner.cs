namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners
{
    /// <summary>
    /// Interface for the Step running to conform to
    /// </summary>
    interface IStepRunner
    {
        /// <summary>
        /// Returns whether the step ran successfully.
        /// </summary>
        bool Run();
    }
}
