/*
 * Pairs a name with a list of loop objects; the list is null until assigned.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class wire_shell
    {
        public string name { get; set; }
        public List<loop> wire_shell_extent { get; set; }
    }
}
