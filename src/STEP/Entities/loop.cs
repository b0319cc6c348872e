/*
 * Holds only a name, typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class loop 
    {
        public Types.loop___SUPERTYPE name { get;set; }
    }
}
