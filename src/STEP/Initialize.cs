/*
 * Start fills entitiesList with getAllClasses results for STEP.Entities; until then the list is
 * null.
 */
using System.Collections.Generic;

using Common;

namespace STEP
{
    class Initialize
    {
        public static List<string> entitiesList;
        public static void Start()
        {
            entitiesList = Common.Functions.getAllClasses("STEP.Entities");
        }
    }
}
