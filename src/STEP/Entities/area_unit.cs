/*
 * Holds only a dimensional_exponents reference, which is null until assigned.
 */
namespace STEP.Entities
{
    public class area_unit 
    {
        public dimensional_exponents dimensions { get;set; }
    }
}
