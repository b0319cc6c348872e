/*
 * Joins start and end vertices with a curve and a same_sense flag that defaults to false.
 */
namespace STEP.Entities
{
    public class edge_curve 
    {
        public string name { get;set; }
        public vertex edge_start { get;set; }
        public vertex edge_end { get;set; }
        public curve edge_geometry { get;set; }
        public bool same_sense { get;set; }
    }
}
