/*
 * Runs a macro step that clicks a named button through the UI access layer. On success it pauses
 * for the configured wait and reports success. When the button cannot be found, it logs the step
 * ID and fails the step.
 */
using System;
using TestAutomation.AccessLayers;
using System.Threading;
using TestAutomation.Utilities;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners
{
   public class ButtonClicker : IStepRunner
   {

      private string[] _arguments;
      private UIAccess _uiAccessLayer;
      private Step _step;
      private int _waitTimeAfterOpening;

      public ButtonClicker( Step step, int waitTimeAfterOpening, UIAccess uiAccess )
      {
         _uiAccessLayer = uiAccess;
         _waitTimeAfterOpening = waitTimeAfterOpening;
         // Run does not use these split parts: it passes the whole first argument string, unsplit,
         // to ClickButton.
         _arguments = step.Arguments.ListOfArguments[0].ArgumentString.Split( ';' );
         _step = step;
      }

      public bool Run()
      {
         // The sleep happens only when ClickButton returns true, and lasts _waitTimeAfterOpening
         // milliseconds as Thread.Sleep counts them.
         if( _uiAccessLayer.ClickButton( _step.Arguments.ListOfArguments[0].ArgumentString ) )
            Thread.Sleep( _waitTimeAfterOpening );

         else
         {
            Logger.Log( "Unable to Click Button in step " + _step.ID + ".  Unable to find button" );
            // A button that cannot be found fails the step.
            return false;
         }
         return true;
      }

      
   }
}
