/*
 * Holds start and end vertex references and a name typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class edge 
    {
        public Types.edge___SUPERTYPE name { get;set; }
        public vertex edge_start { get;set; }
        public vertex edge_end { get;set; }
    }
}
