/*
 * Holds only a dimensional_exponents reference, like area_unit.
 */
namespace STEP.Entities
{
    public class length_unit 
    {
        public dimensional_exponents dimensions { get;set; }
    }
}
