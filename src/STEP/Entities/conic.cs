/*
 * Holds a placement select value and a name typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class conic 
    {
        public Types.conic___SUPERTYPE name { get;set; }
        public Types.axis2_placement___SELECT position { get;set; }
    }
}
