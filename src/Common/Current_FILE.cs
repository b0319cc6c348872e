/*
 * Holds the conversion state for the file being processed (paths, names, detected input types and
 * status flags). One instance lives in Start.curFile_Global, and both static methods replace it
 * with a fresh object whose fields are all default.
 */
namespace Common
{
    class Current_FILE
    {
        public string fileFullPath { get; set; }
        public string XMLFullPath { get; set; }
        public string XMLFullPathb { get; set; }

        public string fileName { get; set; }
        public string XMLFileName { get; set; }

        public bool getOut { get; set; }

        public Variables.inputType inputType { get; set; }
        public Variables.inputType2 inputType2 { get; set; }
        public bool convertedOK { get; set; }
        public bool errorAlreadyPrinted { get; set; }
        public bool hasCirclesFromPcurves { get; set; }

        /// <summary>
        /// Resetting swaps in a new instance rather than clearing fields, so any reference taken
        /// earlier still sees the old values.
        /// </summary>
        public static void restartEverything()
        {
            Start.curFile_Global = new Current_FILE();
        }

        public static void deleteEverything()
        {
            Start.curFile_Global = new Current_FILE();
        }
    }
}
