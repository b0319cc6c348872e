/*
 * Holds a year int and a name_ typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class date 
    {
        public Types.date___SUPERTYPE name_ { get;set; }
        public int year_component { get;set; }
    }
}
