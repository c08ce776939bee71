// Stand-in for AutoUpdater.NET (not served by NuGet): only the members DorvaZo calls.
// Start reads the update feed in the background: <item><version>1.2.3.4</version><url>...</url></item>.
// When that version is newer than the running program's, it asks on the UI thread and opens the url
// on yes. Errors stay silent.
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static bool ShowRemindLaterButton { get; set; }
        public static bool ShowSkipButton { get; set; }

        public static void Start(string url)
        {
            // Made on the calling (UI) thread, so the question is posted back to it.
            var ui = new WindowsFormsSynchronizationContext();
            Version running = Assembly.GetEntryAssembly().GetName().Version;
            Task.Run(() =>
            {
                try
                {
                    XElement item = XDocument.Parse(new WebClient().DownloadString(url)).Root;
                    var version = new Version(item.Element("version").Value);
                    string download = item.Element("url").Value;
                    if (version <= running)
                        return;
                    ui.Post(_ =>
                    {
                        if (MessageBox.Show("Version " + version + " is available (you have " + running + "). Update now?",
                            "Update available", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            Process.Start(download);
                    }, null);
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
