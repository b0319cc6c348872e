/*
 * Describes a certification by name, purpose and a certification_type kind.
 */
namespace STEP.Entities
{
    public class certification 
    {
        public string name { get;set; }
        public string purpose { get;set; }
        public certification_type kind { get;set; }
    }
}
