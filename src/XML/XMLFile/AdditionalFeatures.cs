/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
namespace XML.XMLFile
{
    class AdditionalFeatures
    {
        public AdditionalFeatures()
        {

        }
    }
}
