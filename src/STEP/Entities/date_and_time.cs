/*
 * Combines a date object and a local_time object into one value.
 */
namespace STEP.Entities
{
    public class date_and_time 
    {
        public date date_component { get;set; }
        public local_time time_component { get;set; }
    }
}
