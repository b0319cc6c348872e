/*
 * Holds an id string and a name_ typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class effectivity 
    {
        public Types.effectivity___SUPERTYPE name_ { get;set; }
        public string id { get;set; }
    }
}
