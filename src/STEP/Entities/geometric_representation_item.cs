/*
 * Holds only a name, typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class geometric_representation_item 
    {
        public Types.geometric_representation_item___SUPERTYPE name { get;set; }
    }
}
