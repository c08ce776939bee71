/*
 * Menu item that, while ticked, builds a spreadsheet directory watcher from the loaded settings
 * and awaits its Start until the token is cancelled. Unticking ends it silently. If the watcher
 * throws or returns early, the item reports it and unticks itself.
 */
using DorvaZo.Models;
using DorvaZo.SpreadsheetTask;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DorvaZo.Controls {
    public class SpreadsheetMenuItem : TaskRunningMenuItem {
        public SpreadsheetMenuItem(string text, Progress<string> _OutputProgress) : base(text, _OutputProgress) { }

        protected async override Task MenuTask(CancellationToken ct, IProgress<string> progress, Settings sett) {
            try {
                SpreadsheetDirWatcherTask dirwatcher = new SpreadsheetDirWatcherTask(sett, progress);
                await dirwatcher.Start(ct);
            } catch (OperationCanceledException) {
                return;
            } catch (Exception e) {
                progress.Report("Spreadsheet watching stopped unexpectedly because: " + e.Message);
                ignorestop = true;
                SetChecked(false);
                return;
            }
            // Start returned without an exception; if no cancellation was asked for, the watcher
            // ended on its own and the item is unticked the same way as on an error.
            if (!ct.IsCancellationRequested) {
                progress.Report("Spreadsheet watching stopped unexpectedly");
                ignorestop = true;
                SetChecked(false);
            }
        }
    }
}
