/*
 * Runs the program as a tray icon with no main window: the constructor starts the update check and
 * builds the icon and its menu, and the message loop keeps the process alive until Quit. One
 * Progress<string> is shared by both task menu items and the print server started in GadgetStart,
 * so reports from any of them become balloon tips. Both task items are also handed to the settings
 * form, and their checked states are saved at Quit as the next start's defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AutoUpdaterDotNET;
using DorvaZo.Controls;
using DorvaZo.PrintGadgetReplacement;
using DorvaZo.SpreadsheetUploader;
using Spire.Pdf;

namespace DorvaZo
{
    public class CustomApplicationContext : ApplicationContext
    {
        static readonly string IconFileName = "phfavicon.ico";
        static readonly string DefaultTooltip = "Evvito utilities";

        public PrintServerMenuItem TsPrinting;
        public SpreadsheetMenuItem TsSpreadsheets;
        public string InitialFilename { get; set; }
        /// <summary>
        /// Created in MakeNotifyIcon, so it is still null until the constructor has run;
        /// GadgetStart relies on that order.
        /// </summary>
        public Progress<string> TsPrintingProgress;

        private IContainer components;
        private NotifyIcon notifyIcon;

        private List<TaskRunningMenuItem> updatelist = new List<TaskRunningMenuItem>();

        public CustomApplicationContext()
        {
            InitializeContext();
        }

        public void GadgetStart()
        {
            // A default CancellationToken can never be signalled, so the pipe task started here
            // cannot be cancelled from this class.
            PrintGadgetServer s = new PrintGadgetServer(TsPrintingProgress);
            s.StartPipeTask(new System.Threading.CancellationToken());

            // Null unless Main was given exactly one argument; that file then goes to the same
            // server instance now listening on the pipe.
            if (InitialFilename != null)
            {
                s.ProcessFile(this.InitialFilename);
            }
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {

        }

        private void notifyIcon_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Calls NotifyIcon's non-public ShowContextMenu through reflection so a left click
                // opens the same menu a right click does.
                typeof(NotifyIcon)
                    .GetMethod("ShowContextMenu",
                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(this.notifyIcon, null);
            }
        }

        private void InitializeContext()
        {
            // The container must exist before the NotifyIcon is built with it, so that disposing
            // the container also disposes the icon.
            this.components = new System.ComponentModel.Container();
            AutoUpdater.ShowRemindLaterButton = true;
            AutoUpdater.ShowSkipButton = false;
            // Only remind-later is offered, not skip, and the check starts before the menu is
            // built.
            AutoUpdater.Start(Properties.Settings.Default.UpdateURL);
            MakeNotifyIcon();
        }

        private void MakeNotifyIcon()
        {
            this.notifyIcon = new NotifyIcon(this.components)
            {
                ContextMenuStrip = new ContextMenuStrip(),
                // Loaded from beside the program, whatever the working folder is.
                Icon = new Icon(System.IO.Path.Combine(Application.StartupPath, IconFileName)),
                Text = DefaultTooltip,
                Visible = true
            };
            // Progress<T> captures the synchronization context current at construction, here after
            // the menu strip control exists, so reports from worker threads run ShowBalloon
            // through that context.
            this.TsPrintingProgress = new Progress<string>(s => { this.ShowBalloon(s); });

            this.TsSpreadsheets = new SpreadsheetMenuItem("Scan for Spreadshee&ts", this.TsPrintingProgress);
            // Starts from the value QuitItem_Click saved at the last quit; CheckOnClick lets each
            // click toggle it.
            this.TsSpreadsheets.Checked = Properties.Settings.Default.SpreadsheetsStartup;
            this.TsSpreadsheets.CheckOnClick = true;
            updatelist.Add(this.TsSpreadsheets);
            this.notifyIcon.ContextMenuStrip.Items.Add(this.TsSpreadsheets);
            this.notifyIcon.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            this.TsPrinting = new PrintServerMenuItem("Accept &Print Jobs", this.TsPrintingProgress);
            this.TsPrinting.Checked = Properties.Settings.Default.PrintClientStartup;
            this.TsPrinting.CheckOnClick = true;
            this.updatelist.Add(this.TsPrinting);
            this.notifyIcon.ContextMenuStrip.Items.Add(TsPrinting);

            this.notifyIcon.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem tSettingsItem = new ToolStripMenuItem("&Settings");
            tSettingsItem.Click += new EventHandler(SettingsItem_Click);
            notifyIcon.ContextMenuStrip.Items.Add(tSettingsItem);

            notifyIcon.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem tQuitMenuItem = new ToolStripMenuItem("&Quit");
            tQuitMenuItem.Click += new EventHandler(QuitItem_Click);
            this.notifyIcon.ContextMenuStrip.Items.Add(tQuitMenuItem);

            notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(notifyIcon_MouseUp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
        }

        void QuitItem_Click(object sender, EventArgs e)
        {
            // Saving these is what makes them the startup values read in MakeNotifyIcon.
            Properties.Settings.Default.SpreadsheetsStartup = this.TsSpreadsheets.Checked;
            Properties.Settings.Default.PrintClientStartup = this.TsPrinting.Checked;
            Properties.Settings.Default.Save();
            // ExitThread runs the ExitThreadCore override below, which hides the tray icon before
            // the loop ends.
            ExitThread();
            // Under Mono, watcher threads still running when Main returns are aborted and their
            // report waits for ever on the ended UI thread; Environment.Exit ends them with the process.
            Environment.Exit(0);
        }

        void SettingsItem_Click(object sender, EventArgs e)
        {
            SettingsForm s = new SettingsForm(this.updatelist);
            s.Show();
        }

        protected override void ExitThreadCore()
        {
            notifyIcon.Visible = false;
            base.ExitThreadCore();
        }

        public void ShowBalloon(string text)
        {
            this.notifyIcon.BalloonTipText = text;
            // Each call replaces the text, so a newer report overwrites a balloon still showing;
            // 1000 is the timeout in milliseconds.
            this.notifyIcon.ShowBalloonTip(1000);
        }
    }
}
