/*
 * Holds only a name, typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class curve 
    {
        public Types.curve___SUPERTYPE name { get;set; }
    }
}
