/*
 * Step runner that logs the title of the current screen read through UIAccess and then pauses for
 * the wait time it was given.
 */
using System;
using System.Threading;
using TestAutomation.AccessLayers;
using TestAutomation.Utilities;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners
{
    public class CurrentScreenLogger: IStepRunner
    {
        private string[] _arguments;
        private UIAccess _uiAccessLayer;
        private Step _step;
        private int _waitTimeAfterOpening;


        public CurrentScreenLogger(Step step, int waitTimeAfterOpening, UIAccess uiAccess)
        {
            _uiAccessLayer = uiAccess;
            _waitTimeAfterOpening = waitTimeAfterOpening;
            _arguments = step.Arguments.ListOfArguments[0].ArgumentString.Split(';');
            _step = step;
        }

        /// <summary>
        /// Sleeps for _waitTimeAfterOpening milliseconds after logging; any exception, including
        /// ArgumentOutOfRangeException from a negative wait other than -1, is logged and turns into
        /// false.
        /// </summary>
        public bool Run()
        {
            try
            {
                Logger.Log("Current screen: " + _uiAccessLayer.GetScreenTitle());
                Thread.Sleep(_waitTimeAfterOpening);
                return true;
            }
            catch
            {
                Logger.Log("Unable to get contents of current screen.");
                return false;
            }
        }

    }
}
