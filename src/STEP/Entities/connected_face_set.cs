/*
 * Holds a face list in cfs_faces, with name typed as a Types supertype value.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class connected_face_set 
    {
        public Types.connected_face_set___SUPERTYPE name { get;set; }
        public List<face> cfs_faces { get;set; }
    }
}
