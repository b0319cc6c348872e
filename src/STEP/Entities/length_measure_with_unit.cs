/*
 * Pairs a measure value select with a unit select, like area_measure_with_unit.
 */
namespace STEP.Entities
{
    public class length_measure_with_unit 
    {
        public Types.measure_value___SELECT value_component { get;set; }
        public Types.unit___SELECT unit_component { get;set; }
    }
}
