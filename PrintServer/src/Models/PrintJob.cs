/*
 * Holds one print job: its raw data as text, a format label, the time it was submitted and a name,
 * all freely settable.
 */
using Newtonsoft.Json;
using System;

namespace PrintServer.Models
{
    /// this is the data we'll send to the printer
    public class PrintJob
    {
        /// <summary>
        /// Kept as a string; nothing here checks it against Format.
        /// </summary>
        public string RawPrintData
        {
            get;
            set;
        }
        public string Format
        {
            get;
            set;
        }
        public DateTime SubmittedTime
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}
