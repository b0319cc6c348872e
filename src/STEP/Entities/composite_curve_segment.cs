/*
 * Wraps a parent curve with a transition_code enum and a same_sense flag, which is false by
 * default.
 */
namespace STEP.Entities
{
    public class composite_curve_segment 
    {
        public Types.transition_code___ENUM transition { get;set; }
        public bool same_sense { get;set; }
        public curve parent_curve { get;set; }
    }
}
