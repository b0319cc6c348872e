/*
 * Attaches a date_time_select___SELECT value to an approval held as dated_approval.
 */
namespace STEP.Entities
{
    public class approval_date_time 
    {
        public Types.date_time_select___SELECT date_time { get;set; }
        public approval dated_approval { get;set; }
    }
}
