/*
 * Provides an empty start method, so calling it does nothing.
 */
namespace XML.ObjectImprovements
{
    class ImprovementsMain
    {
        public static void start()
        {

        }
    }
}
