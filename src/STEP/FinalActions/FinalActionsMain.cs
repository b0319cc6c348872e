

/*
 * Declares a parameterless static method whose body does nothing when called.
 */
namespace STEP.FinalActions
{
    class FinalActionsMain
    {
        public static void startFinalActions()
        {
        }
    }
}
