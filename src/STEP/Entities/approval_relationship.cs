/*
 * Relates two approval objects, relating and related, under a name and a description.
 */
namespace STEP.Entities
{
    public class approval_relationship 
    {
        public string name { get;set; }
        public string description { get;set; }
        public approval relating_approval { get;set; }
        public approval related_approval { get;set; }
    }
}
