/*
 * Names a unit and gives its dimensional_exponents.
 */
namespace STEP.Entities
{
    public class context_dependent_unit 
    {
        public dimensional_exponents dimensions { get;set; }
        public string name { get;set; }
    }
}
