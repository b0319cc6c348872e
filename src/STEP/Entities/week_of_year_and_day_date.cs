/*
 * Stores a date as three plain integers for year, week and day, with no range checks.
 */
namespace STEP.Entities
{
    public class week_of_year_and_day_date
    {
        public int year_component { get; set; }
        public int week_component { get; set; }
        public int day_component { get; set; }
    }
}
