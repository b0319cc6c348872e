/*
 * Describes a document by id, name, description and a document_type kind.
 */
namespace STEP.Entities
{
    public class document 
    {
        public string id { get;set; }
        public string name { get;set; }
        public string description { get;set; }
        public document_type kind { get;set; }
    }
}
