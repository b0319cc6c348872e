/*
 * Holds two context strings and a coordinate_space_dimension int, which reads zero unless set.
 */
namespace STEP.Entities
{
    public class geometric_representation_context 
    {
        public string context_identifier { get;set; }
        public string context_type { get;set; }
        public int coordinate_space_dimension { get;set; }
    }
}
