/*
 * Declares an empty class in the STEP.FinalActions namespace that imports the XML object and
 * calculation namespaces.
 */
using XML.XMLObjects;
using Common.Calcs;

namespace STEP.FinalActions {
    class FinalActionsFunctions {
    }
}
