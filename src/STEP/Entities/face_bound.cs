/*
 * Holds a loop and an orientation flag, which is false unless set.
 */
namespace STEP.Entities
{
    public class face_bound 
    {
        public string name { get;set; }
        public loop bound { get;set; }
        public bool orientation { get;set; }
    }
}
