/*
 * Pairs an approval_status object with a free-text level string.
 */
namespace STEP.Entities
{
    public class approval 
    {
        public approval_status status { get;set; }
        public string level { get;set; }
    }
}
