/*
 * Relates two document objects, relating and related, under a name and a description.
 */
namespace STEP.Entities
{
    public class document_relationship 
    {
        public string name { get;set; }
        public string description { get;set; }
        public document relating_document { get;set; }
        public document related_document { get;set; }
    }
}
