/*
 * Flat record form of a print job: the same job fields plus a record number, the user's name and a
 * queue number.
 */
using System;

namespace PrintServer.PrintServer.Models
{
    public class DBPrintJob
    {
        public int RecordNumber { get; set; }
        
        /// this is the username, not a record pointer
        public string User { get; set; }

        /// <summary>
        /// Names the queue by number instead of holding a PrintQueue object.
        /// </summary>
        public int QueueNumber { get; set; }

        public string RawPrintData { get; set; }

        public string Format { get; set; }

        public DateTime SubmittedTime { get; set; }
        public string Name { get; set; }
    }
}
