/*
 * Holds a name and a life_cycle_stage against an application_context.
 */
namespace STEP.Entities
{
    public class design_context 
    {
        public string name { get;set; }
        public application_context frame_of_reference { get;set; }
        public string life_cycle_stage { get;set; }
    }
}
