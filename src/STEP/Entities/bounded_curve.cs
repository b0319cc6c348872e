/*
 * Holds only a name, typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class bounded_curve 
    {
        public Types.bounded_curve___SUPERTYPE name { get;set; }
    }
}
