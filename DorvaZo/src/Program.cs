/*
 * Starts either as a sender or as the tray host: if GetPipe returns true, a single argument goes
 * to PrintFile and Main returns before any UI exists. Otherwise user settings are upgraded once
 * per new version, the tray context is built, the print server started and the message loop run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvaZo.PrintGadgetReplacement;

namespace DorvaZo
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            PrintGadgetClient pC = new PrintGadgetClient();
            if (pC.GetPipe())
            {
                // Only exactly one argument is forwarded; none or several are ignored.
                if (args.Count() == 1)
                {
                    pC.PrintFile(args[0]);
                }
                return;
            }


            //Update Settings on new versions
            if (Properties.Settings.Default.UpdateSettings)
            {
                // Upgrade copies user settings from the previous version; clearing UpdateSettings
                // and saving keeps this block from running again.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                // Blank values get fallbacks: Account takes Username, and each spreadsheet folder
                // a fixed name.
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.Account))
                {
                    Properties.Settings.Default.Account = Properties.Settings.Default.Username;
                }
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.SpreadsheetOutputDirectory))
                {
                    Properties.Settings.Default.SpreadsheetOutputDirectory = "Output";
                }
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.SpreadsheetProcessedDirectory))
                {
                    Properties.Settings.Default.SpreadsheetProcessedDirectory = "Processed";
                }
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.SpreadsheetErrorDirectory))
                {
                    Properties.Settings.Default.SpreadsheetErrorDirectory = "Error";
                }
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.SpreadsheetArchiveDirectory))
                {
                    Properties.Settings.Default.SpreadsheetArchiveDirectory = "Archive";
                }
                Properties.Settings.Default.Save();
            }

            // Visual styles must be set before any control exists, so this precedes building the
            // context.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                CustomApplicationContext myContext = new CustomApplicationContext();
                if (args.Count() == 1)
                {
                    // Set after construction but before GadgetStart, which reads it.
                    myContext.InitialFilename = args[0];
                }
                myContext.GadgetStart();
                Application.Run(myContext);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Program Terminated Unexpectedly", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
