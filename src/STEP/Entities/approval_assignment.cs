/*
 * Holds a single approval reference, null until set, and nothing else.
 */
namespace STEP.Entities
{
    public class approval_assignment 
    {
        public approval assigned_approval { get;set; }
    }
}
