/*
 * Runs a macro step that writes text into a control and always reports success. The first argument
 * string is split on semicolons, and its first three parts are handed to AddTextToTextBox in
 * order.
 */
using System;
using TestAutomation.AccessLayers;
using TestAutomation.Utilities;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners
{
   public class ControlModifier : IStepRunner
   {

      private string[] _arguments;
      private UIAccess _uiAccessLayer;
      private Step _step;
      private int _waitTimeAfterOpening;

      public ControlModifier( Step step, int waitTimeAfterOpening, UIAccess uiAccess )
      {
         _uiAccessLayer = uiAccess;
         _waitTimeAfterOpening = waitTimeAfterOpening;
         // The argument string needs at least three ';'-separated parts, e.g. "a;b;c". With fewer
         // parts, Run throws IndexOutOfRangeException.
         _arguments = step.Arguments.ListOfArguments[0].ArgumentString.Split( ';' );
         _step = step;
      }

      public bool Run()
      {
         _uiAccessLayer.AddTextToTextBox(_arguments[0], _arguments[1], _arguments[2]);
         return true;
      }

      
   }
}
