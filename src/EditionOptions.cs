namespace pdfebookcutter
{
    /// <summary>
    /// The editing options that the main window shares with every page view.
    /// </summary>
    public class EditionOptions
    {
        public bool AutoSpring { get; set; }

        /// <summary>
        /// Height divided by width of the dragged areas; null keeps no ratio.
        /// </summary>
        public float? KeepRatio { get; set; }
    }
}
