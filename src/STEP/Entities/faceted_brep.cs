/*
 * Holds a name and a single outer closed_shell, with no voids list.
 */
namespace STEP.Entities
{
    public class faceted_brep 
    {
        public string name { get;set; }
        public closed_shell outer { get;set; }
    }
}
