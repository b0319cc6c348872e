/*
 * Keeps scratch data for a STEP run in the shared Main.curTemp_STEP, which restartEverything
 * replaces with a fresh instance and deleteEverything sets to null.
 */
using System.Windows.Forms;
using XML;

namespace STEP.Running
{
    //2. The current_TEMP class
    class Current_TEMP
    {
        // 2.4. The polygons running training
        public double[,] straightsOrigInfo { get; set; }

        // 2.5. Specific cases of splines
        public bool doSplineNoMatterWhat { get; set; }

        #region start and delete class

        //Start
        public static void restartEverything()
        {
            Main.curTemp_STEP = new Current_TEMP();
            // Each restart allocates a new zeroed 3000-by-5 array, and doSplineNoMatterWhat starts
            // false.
            Main.curTemp_STEP.straightsOrigInfo=new double[3000,5];
        }
        
        //Delete
        public static void deleteEverything()
        {
            Main.curTemp_STEP = null;
        }
        #endregion
    }
}
