/*
 * Repeats document's id, name, description and kind without inheriting from document, and adds a
 * class_ string.
 */
namespace STEP.Entities
{
    public class document_with_class 
    {
        public string id { get;set; }
        public string name { get;set; }
        public string description { get;set; }
        public document_type kind { get;set; }
        public string class_ { get;set; }
    }
}
