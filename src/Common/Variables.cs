/*
 * Defines the enums that classify input files, drawing objects and views. It also holds an
 * instance-level set of program-wide settings, such as the input and output folders, the file
 * extensions to accept and the chosen target input types.
 */
namespace Common
{
    class Variables
    {
        // ************ Enums ************

        public enum CHAMFERType
        {
            NearEdge,
            FarEdge
        }

        public enum XMLObjectType1
        {
            undefined,
            circle,
            arc,
            straight,
            spline,
            ellipse
        }

        /// <summary>
        /// Unlike XMLObjectType1, this set also includes bundle, polygon and noValue kinds.
        /// </summary>
        public enum XMLObjectType2
        {
            undefined,
            circle,
            arcsbundle,
            straightsbundle,
            polygon,
            noValue
        }

        public enum inputType
        {
            undefined,
            STEP
        }

        public enum inputType2
        {
            undefined,
            STEP_Type1,
            STEP_Type2
        }

        /// <summary>
        /// The structure found in a STEP file; startingSTEP sets code 2 before parsing.
        /// </summary>
        public enum inputFileCode
        {
            /// <summary>
            /// Numbering starts at 1, so type2 is 2, type2_3D is 3 and type2_unknown is 4. A
            /// default value of 0 matches no named member.
            /// </summary>
            type1 = 1,
            type2,
            type2_3D,
            type2_unknown
        }

        public enum smallOrbig
        {
            small,
            big
        }

        public enum viewType
        {
            undefined,
            top,
            bottom,
            left,
            right,
            front,
            back
        }

        // ************ Global ************
        public bool showForm { get; set; }
        public bool sendEmail { get; set; }
        public string currentRegion { get; set; }
        public string inputDirPath { get; set; }
        public string outputDirPath { get; set; }
        public string emsVersionID { get; set; }
        public bool justOneFile { get; set; }
        public bool fileSelected { get; set; }
        public string lastDirectory { get; set; }
        public inputType targetType { get; set; }
        public inputType2 targetType2 { get; set; }

        /// <summary>
        /// fileExtensionsCount is stored separately from the array's length and is not derived from
        /// it here.
        /// </summary>
        public string[] fileExtensions { get; set; }
        public int fileExtensionsCount { get; set; }

    }
}
