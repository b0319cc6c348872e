/*
 * Stores year, day and month as plain ints with no range check; any part left unset reads as zero.
 */
namespace STEP.Entities
{
    public class calendar_date 
    {
        public int year_component { get;set; }
        public int day_component { get;set; }
        public int month_component { get;set; }
    }
}
