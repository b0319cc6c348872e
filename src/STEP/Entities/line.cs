/*
 * Defines a line by a point pnt and a vector dir.
 */
namespace STEP.Entities
{
    public class line 
    {
        public string name { get;set; }
        public cartesian_point pnt { get;set; }
        public vector dir { get;set; }
    }
}
