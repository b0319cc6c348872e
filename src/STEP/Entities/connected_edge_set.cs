/*
 * Holds a named list of edge objects in ces_edges.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class connected_edge_set 
    {
        public string name { get;set; }
        public List<edge> ces_edges { get;set; }
    }
}
