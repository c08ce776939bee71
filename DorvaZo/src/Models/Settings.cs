/*
 * Holds an in-memory copy of the application's stored settings. Load copies every value out of
 * Properties.Settings.Default, the properties can then be read or changed, and Save writes them
 * back and persists them. TaskRunningMenuItem builds and loads a new instance on each start, so
 * saved changes reach a background task only when it is next started. The two plausibility checks
 * test only that required values are present, not that they work.
 */
namespace DorvaZo.Models {
    public class Settings {

        /// <summary>
        /// Copies the same fourteen values that Load reads into the default settings object; a new
        /// setting has to be added to both methods or it will not round-trip.
        /// </summary>
        public void Save() {
            Properties.Settings.Default.Username = Username;
            Properties.Settings.Default.Password = Password;

            Properties.Settings.Default.PrinterName = PrinterName;
            Properties.Settings.Default.PrinterQueueNumber = PrinterQueueNumber;
            Properties.Settings.Default.APIURL = APIURL;
            Properties.Settings.Default.PrintServerURL = PrintServerURL;

            Properties.Settings.Default.SpreadsheetDirectory = SpreadsheetDirectory;
            Properties.Settings.Default.SpreadsheetOutputDirectory = SpreadsheetOutputDirectory;
            Properties.Settings.Default.SpreadsheetErrorDirectory = SpreadsheetErrorDirectory;

            Properties.Settings.Default.SpreadsheetProcessedDirectory = SpreadsheetProcessedDirectory;
            Properties.Settings.Default.SpreadsheetArchiveDirectory = SpreadsheetArchiveDirectory;
            Properties.Settings.Default.SpreadsheetConfigNumber = SpreadsheetConfigNumber;
            Properties.Settings.Default.WebsiteURL = WebsiteURL;

            Properties.Settings.Default.Account = Account;


            // Persists the user settings; without this call the assignments above would last only
            // for the current run.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Overwrites every property with its stored value and does no checking; call one of the
        /// plausibility methods afterwards before relying on them.
        /// </summary>
        public void Load() {
            Username = Properties.Settings.Default.Username;
            Password = Properties.Settings.Default.Password;
            PrinterName = Properties.Settings.Default.PrinterName;
            PrinterQueueNumber = Properties.Settings.Default.PrinterQueueNumber;
            APIURL = Properties.Settings.Default.APIURL;
            PrintServerURL = Properties.Settings.Default.PrintServerURL;
            WebsiteURL = Properties.Settings.Default.WebsiteURL;
            SpreadsheetDirectory = Properties.Settings.Default.SpreadsheetDirectory;
            SpreadsheetOutputDirectory = Properties.Settings.Default.SpreadsheetOutputDirectory;
            SpreadsheetErrorDirectory = Properties.Settings.Default.SpreadsheetErrorDirectory;
            SpreadsheetProcessedDirectory = Properties.Settings.Default.SpreadsheetProcessedDirectory;
            SpreadsheetArchiveDirectory = Properties.Settings.Default.SpreadsheetArchiveDirectory;
            SpreadsheetConfigNumber = Properties.Settings.Default.SpreadsheetConfigNumber;

            Account = Properties.Settings.Default.Account;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string PrinterName { get; set; }
        /// <summary>
        /// Stays 0 until loaded or set, which isPlausablePrintServer treats as missing.
        /// </summary>
        public int PrinterQueueNumber { get; set; }
        public string SpreadsheetDirectory { get; set; }
        public string SpreadsheetOutputDirectory { get; set; }
        public string SpreadsheetProcessedDirectory { get; set; }
        public string SpreadsheetErrorDirectory { get; set; }
        public string SpreadsheetArchiveDirectory { get; set; }
        /// <summary>
        /// Likewise 0 until loaded, and isPlausableSpreadsheetUploader requires it to be above
        /// zero.
        /// </summary>
        public int SpreadsheetConfigNumber { get; set; }
        public string WebsiteURL { get; set; }

        public string APIURL { get; set; }
        public string PrintServerURL {
            get; set;
        }
        public string Account {
            get; set;
        }


        /// <summary>
        /// True only when username, password, printer name, API URL and print server URL are all
        /// non-blank and the queue number is positive; a password of three spaces or a queue number
        /// of 0 both give false.
        /// </summary>
        public bool isPlausablePrintServer() {
            return
                !string.IsNullOrWhiteSpace(Username) &&
                !string.IsNullOrWhiteSpace(Password) &&
                !string.IsNullOrWhiteSpace(PrinterName) &&
                !string.IsNullOrWhiteSpace(APIURL) &&
                !string.IsNullOrWhiteSpace(PrintServerURL) &&
                PrinterQueueNumber > 0
            ;
        }

        /// <summary>
        /// Needs credentials, the API and website URLs, the watched directory and a positive config
        /// number; the output, error, processed and archive directories and the printer fields are
        /// not checked.
        /// </summary>
        public bool isPlausableSpreadsheetUploader() {
            return
                !string.IsNullOrWhiteSpace(Username) &&
                !string.IsNullOrWhiteSpace(Password) &&
                !string.IsNullOrWhiteSpace(APIURL) &&
                !string.IsNullOrWhiteSpace(WebsiteURL) &&
                !string.IsNullOrWhiteSpace(WebsiteURL) &&
                !string.IsNullOrWhiteSpace(SpreadsheetDirectory) &&
                SpreadsheetConfigNumber > 0
            ;
        }
    }
}
