/*
 * Holds a document reference and a source string.
 */
namespace STEP.Entities
{
    public class document_reference 
    {
        public document assigned_document { get;set; }
        public string source { get;set; }
    }
}
