namespace XML.ObjectImprovements
{
    /// <summary>
    /// Holds an empty start method.
    /// </summary>
    class Main
    {
        /// <summary>
        /// Does nothing; calling it has no effect.
        /// </summary>
        public static void start()
        {

        }
    }
}
