/*
 * Holds a single tolerance value for arc cuts, set and read by callers.
 */
namespace Common
{
    class Tolerances
    {
        public double Arcs_cuts { get; set; }
    }
}
