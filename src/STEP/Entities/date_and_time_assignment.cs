/*
 * Holds a date_and_time reference qualified by a date_time_role.
 */
namespace STEP.Entities
{
    public class date_and_time_assignment 
    {
        public date_and_time assigned_date_and_time { get;set; }
        public date_time_role role { get;set; }
    }
}
