/*
 * Holds one outer closed_shell and a list of oriented_closed_shell voids, which is null until
 * created.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class brep_with_voids 
    {
        public string name { get;set; }
        public closed_shell outer { get;set; }
        public List<oriented_closed_shell> voids { get;set; }
    }
}
