/*
 * Has exactly the fields of face_bound, but is a separate, unrelated type.
 */
namespace STEP.Entities
{
    public class face_outer_bound 
    {
        public string name { get;set; }
        public loop bound { get;set; }
        public bool orientation { get;set; }
    }
}
