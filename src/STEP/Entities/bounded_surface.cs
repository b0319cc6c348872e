/*
 * Holds only a name, typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class bounded_surface 
    {
        public Types.bounded_surface___SUPERTYPE name { get;set; }
    }
}
