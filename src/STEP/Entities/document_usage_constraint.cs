/*
 * Holds a source document plus subject_elementt and subject_element_value strings.
 */
namespace STEP.Entities
{
    public class document_usage_constraint 
    {
        public document source { get;set; }
        public string subject_elementt { get;set; }
        public string subject_element_value { get;set; }
    }
}
