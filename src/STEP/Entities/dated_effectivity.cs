/*
 * Gives an id a start and an end date_and_time; either may be left null.
 */
namespace STEP.Entities
{
    public class dated_effectivity 
    {
        public string id { get;set; }
        public date_and_time effectivity_start_date { get;set; }
        public date_and_time effectivity_end_date { get;set; }
    }
}
