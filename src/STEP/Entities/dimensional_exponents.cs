/*
 * Stores seven exponents as doubles, so fractional values fit; a newly created object has all
 * seven at zero until each one is set.
 */
namespace STEP.Entities
{
    public class dimensional_exponents 
    {
        public double length_exponent { get;set; }
        public double mass_exponent { get;set; }
        public double time_exponent { get;set; }
        public double electric_current_exponent { get;set; }
        public double thermodynamic_temperature_exponent { get;set; }
        public double amount_of_substance_exponent { get;set; }
        public double luminous_intensity_exponent { get;set; }
    }
}
