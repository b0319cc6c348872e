/*
 * Stores hour and minute as ints, seconds as a double so fractions fit, and a
 * coordinated_universal_time_offset zone that may be left null.
 */
namespace STEP.Entities
{
    public class local_time 
    {
        public int hour_component { get;set; }
        public int minute_component { get;set; }
        public double second_component { get;set; }
        public coordinated_universal_time_offset zone { get;set; }
    }
}
