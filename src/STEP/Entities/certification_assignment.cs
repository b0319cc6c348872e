/*
 * Holds a single certification reference, null until set.
 */
namespace STEP.Entities
{
    public class certification_assignment 
    {
        public certification assigned_certification { get;set; }
    }
}
