/*
 * Holds a named, ordered list of oriented_edge objects.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class edge_loop 
    {
        public string name { get;set; }
        public List<oriented_edge> edge_list { get;set; }
    }
}
