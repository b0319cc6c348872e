/*
 * Stores direction_ratios as a list of doubles of any length, with no normalising.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class direction 
    {
        public string name { get;set; }
        public List<double> direction_ratios { get;set; }
    }
}
