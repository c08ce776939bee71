/*
 * Declares one operation taking a print job and a printer name.
 */
using PrintServer.Models;

namespace DorvaZo.Shared
{
    public interface IPrintjobToPrinter
    {
        void PrintAJob(PrintJob input, string PrinterName);
    }
}
