/*
 * Stores a point's coordinates as a list of doubles of any length.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cartesian_point 
    {
        public string name { get;set; }
        public List<double> coordinates { get;set; }
    }
}
