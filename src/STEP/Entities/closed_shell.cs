/*
 * Holds a named list of face objects in cfs_faces.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class closed_shell 
    {
        public string name { get;set; }
        public List<face> cfs_faces { get;set; }
    }
}
