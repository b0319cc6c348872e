/*
 * Describes a face by its face_bound list, a surface and a same_sense flag, which reads false when
 * never assigned.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class advanced_face 
    {
        public string name { get;set; }
        public List<face_bound> bounds { get;set; }
        public surface face_geometry { get;set; }
        public bool same_sense { get;set; }
    }
}
