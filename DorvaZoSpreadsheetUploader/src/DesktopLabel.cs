/*
 * Holds a label the server pushes to the client; its data and format are copied into a print job.
 */
namespace DorvaZo.SpreadsheetUploader
{
    public class DesktopLabel
    {
        #region Public Properties

        public string LabelData { get; set; }
        public string LabelSize { get; set; }
        public string LabelFormat { get; set; }

        #endregion
    }
}
