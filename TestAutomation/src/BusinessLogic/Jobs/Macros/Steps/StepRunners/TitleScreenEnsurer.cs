/*
 * Checks that the current screen contains an expected text before a macro goes on. The argument
 * string is read as text;behavior;key, split on semicolons. A match succeeds at once. On a
 * mismatch, STOP fails the step, PRESSKEY presses the given key and lets the step pass, and any
 * other value logs an error and fails.
 */
using System;
using TestAutomation.AccessLayers;
using TestAutomation.Utilities;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners
{
   public class TitleScreenEnsurer : IStepRunner
   {

      private string[] _arguments;
      private UIAccess _uiAccessLayer;
      private Step _step;
      /// <summary>
      /// Set only when the screen text does not match, to the upper-cased second argument; after a
      /// match it keeps its earlier value.
      /// </summary>
      private string _failureBehavior;
      private int _waitTimeAfterOpening;

      public TitleScreenEnsurer( Step step, int waitTimeAfterOpening, UIAccess uiAccess )
      {
         _uiAccessLayer = uiAccess;
         _waitTimeAfterOpening = waitTimeAfterOpening;
         // For example, "Main Menu;presskey;F3" gives the text "Main Menu", the behavior PRESSKEY
         // and the key "F3".
         _arguments = step.Arguments.ListOfArguments[0].ArgumentString.Split( ';' );
         _step = step;
      }

      public string FailureBehavior
      {
         get { return _failureBehavior; }
      }

      public bool Run()
      {
         if( _uiAccessLayer.CurrentScreenContainsText( _arguments[0] ) )
         {
            return true;
         }

         else
         {
            Logger.Log( "Screen title did not match " + _arguments[0] );
            // Upper-casing makes the behavior name case-insensitive. An argument string with only
            // the text part throws here, but only on a mismatch.
            _failureBehavior = _arguments[1].ToUpper();

            if( _failureBehavior == "STOP" )
            {
               return false;
            }

            else if( _failureBehavior == "PRESSKEY" )
            {
               // The screen is not checked again after the key press; the step passes either way.
               _uiAccessLayer.PressKey( _arguments[2] );
               return true;
            }

            else
            {
               Logger.Log( "Error.  Invalid argument for step type " + _step.Type + ".  Allowed values are STOP and PRESSKEY" );
               return false;
            }
         }
      }

      
   }
}
