/*
 * Holds bounds, a surface and a same_sense flag, the same fields as advanced_face, without sharing
 * a type with it.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class face_surface 
    {
        public string name { get;set; }
        public List<face_bound> bounds { get;set; }
        public surface face_geometry { get;set; }
        public bool same_sense { get;set; }
    }
}
