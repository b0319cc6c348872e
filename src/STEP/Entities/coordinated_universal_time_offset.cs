/*
 * Stores hour and minute offsets as ints plus an ahead_or_behind enum held in sense.
 */
namespace STEP.Entities
{
    public class coordinated_universal_time_offset 
    {
        public int hour_offset { get;set; }
        public int minute_offset { get;set; }
        public Types.ahead_or_behind___ENUM sense { get;set; }
    }
}
