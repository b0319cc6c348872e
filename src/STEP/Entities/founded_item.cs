/*
 * Declares an empty class, with no properties or behaviour.
 */
namespace STEP.Entities
{
    public class founded_item 
    {
    }
}
