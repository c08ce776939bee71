/*
 * Menu item that, while ticked, runs the print job watcher in the background using settings loaded
 * at start. Unticking cancels it quietly. If the watcher throws or returns by itself, the item
 * reports this through progress and unticks itself.
 */
using DorvaZo.Models;
using DorvaZo.PrintClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DorvaZo.Controls {
    public class PrintServerMenuItem : TaskRunningMenuItem {
        public PrintServerMenuItem(string text, Progress<string> _OutputProgress) : base(text, _OutputProgress) {

        }

        protected async override Task MenuTask(CancellationToken ct, IProgress<string> progress, Settings sett) {
            try {
                await PrintJobBackgroundJob.PrintJobWatcher(sett, OutputProgress, ct);
            } catch (OperationCanceledException) {
                return;
            } catch (Exception e) {
                progress.Report("Print Client stopped unexpectedly because: " + e.Message);
                // Set before unticking, so the StopTask that the uncheck triggers skips cancelling
                // and waiting on this task.
                ignorestop = true;
                SetChecked(false);
                return;
            }
            if (!ct.IsCancellationRequested) {
                progress.Report("Print Client stopped unexpectedly");
                ignorestop = true;
                SetChecked(false);
            }
        }
    }
}
