/*
 * Holds a named list of connected_edge_set objects in ebwm_boundary.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class edge_based_wireframe_model 
    {
        public string name { get;set; }
        public List<connected_edge_set> ebwm_boundary { get;set; }
    }
}
