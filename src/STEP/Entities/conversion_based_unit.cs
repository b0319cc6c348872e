/*
 * Names a unit together with its dimensions and a measure_with_unit conversion_factor.
 */
namespace STEP.Entities
{
    public class conversion_based_unit 
    {
        public dimensional_exponents dimensions { get;set; }
        public string name { get;set; }
        public measure_with_unit conversion_factor { get;set; }
    }
}
