/*
 * Holds a single name string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class date_time_role 
    {
        public string name { get;set; }
    }
}
