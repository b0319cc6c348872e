/*
 * Holds a face_bound list and a name typed as a Types supertype value.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class face 
    {
        public Types.face___SUPERTYPE name { get;set; }
        public List<face_bound> bounds { get;set; }
    }
}
