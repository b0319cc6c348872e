/*
 * Records a status string against an application_context held as frame_of_reference.
 */
namespace STEP.Entities
{
    public class application_protocol_definition 
    {
        public string status { get;set; }
        public application_context frame_of_reference { get;set; }
    }
}
