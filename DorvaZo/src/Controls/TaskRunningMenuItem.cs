using DorvaZo.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DorvaZo.Controls {
    /// <summary>
    /// Ticking runs MenuTask on the thread pool, and unticking cancels it and waits for it to end.
    /// </summary>
    public class TaskRunningMenuItem : ToolStripMenuItem {

        protected bool ignorestop;
        public Task t { get; set; }
        protected CancellationTokenSource cancelsource;
        protected Progress<string> OutputProgress;
        private delegate void BoolArgReturningVoidDelegate(bool setchecked);
        
        /// <summary>
        /// May be called from the background task, so the change is posted onto the UI thread
        /// through the menu that owns the item, which is set even before the menu is first shown.
        /// </summary>
        protected void SetChecked(bool setchecked) {
            BoolArgReturningVoidDelegate del = new BoolArgReturningVoidDelegate(SetChecked);
            if (Owner.InvokeRequired) {
                Owner.BeginInvoke(del, new object[] { setchecked });
            } else {
                this.Checked = setchecked;
            }
        }

        public TaskRunningMenuItem(string text, Progress<string> _OutputProgress) : base(text) {
            this.OutputProgress = _OutputProgress;
            this.CheckOnClick = true;
            ignorestop = false;
        }


        protected override void OnCheckedChanged(EventArgs e) {
            if (this.Checked) {
                StartTask();
            } else {
                StopTask();
            }
        }

        protected virtual Task MenuTask(CancellationToken ct, IProgress<string> progress, Settings sett) => Task.CompletedTask;


        public virtual void StartTask() {
            // A new task starts only when there was none or the last one has finished; ticking
            // again while it runs does nothing.
            if (t == null || t.Status == TaskStatus.Canceled || t.Status == TaskStatus.Faulted || t.Status == TaskStatus.RanToCompletion) {
                cancelsource = new CancellationTokenSource();
                // Settings are reloaded on each start, so edits apply the next time the item is
                // ticked.
                Settings sett = new Settings();
                sett.Load();
                CancellationToken ct = cancelsource.Token;
                t = Task.Run(async () => await MenuTask(ct, OutputProgress, sett));
            }
        }

        public virtual void StopTask() {
            // ignorestop skips the wait when the task unticked itself. The task's SetChecked only
            // posts to the UI thread, so it never waits on this Wait.
            if (!ignorestop && t != null &&  t.Status != TaskStatus.Canceled && t.Status != TaskStatus.Faulted && t.Status != TaskStatus.RanToCompletion) {
                cancelsource.Cancel();
                t.Wait();
                t.Dispose();
            }
            // Reset so the next untick by the user cancels normally.
            ignorestop = false;
        }
    }
}
