// ------------------------------------------------------------------------------
// This is a general purpose helper class for printing directly to a printer
// port.
// ------------------------------------------------------------------------------
using System;
using System.Runtime.InteropServices;   // interop calls 
using System.ComponentModel;            // For Win32Exception
namespace DorvaZo.PrintClient
{
    // This writer is a little odd since it only writes a single block of bytes at 
    // one time.  You can Open the printer, write some bytes and then close ;the printer.
    public class RawPrinterHelper
    {
        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA // used to be internal, which won't work
        {
            /// <summary>
            /// Fields are sequential ANSI string pointers in the order the native level-1 document
            /// info structure expects, so reordering them breaks StartDocPrinter.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        // used to be internal, which won't work
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out System.IntPtr hPrinter, System.IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(System.IntPtr hPrinter);

        /// <summary>
        /// Level 1 passed below must match the three-field DOCINFOA layout above.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(System.IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(System.IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(System.IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(System.IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(System.IntPtr hPrinter, System.IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

        // SendBytesToPrinter()
        // When the function is given a printer name and an unmanaged array
        // of bytes, the function sends those bytes to the print queue.
        // Returns true on success, throws on failure.
        public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount, string Filename)
        {
            Int32 dwWritten = 0;
            System.IntPtr hPrinter = new System.IntPtr(0);
            DOCINFOA di = new DOCINFOA();

            bool bSuccess = false;

            di.pDocName = Filename;
            // RAW makes the spooler pass the bytes to the printer unchanged, without driver
            // rendering.
            di.pDataType = "RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, System.IntPtr.Zero))
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter))
                    {
                        // And finally, write the data to the printer
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // Each open step is closed in reverse order even when the step inside it
                        // failed, so the page, document and handle are never left open.
                        EndPagePrinter(hPrinter);
                    }

                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }

            // bSuccess is only true when WritePrinter succeeded, so a failure to open, start or
            // write ends up here; callers get true or an exception, never false.
            if (!bSuccess)
            {
                // Turns the Win32 error code into its system message text.
                string werr = new Win32Exception(Marshal.GetLastWin32Error()).Message;
                throw new System.Exception("Printing Error: " + werr);
            }
            return bSuccess;
        }

        /// <summary>
        /// Converts the string to ANSI in unmanaged memory and sends it as one raw block; for
        /// example, a 120-character string gives a count of 120.
        /// </summary>
        public static bool SendStringToPrinter(string szPrinterName, string szString, String Filename)
        {
            IntPtr pBytes;
            Int32 dwCount;

            // How many characters are in the string?
            dwCount = szString.Length;

            // Assume that the printer is expecting ANSI text, and then convert
            // the string to ANSI text.
            pBytes = Marshal.StringToCoTaskMemAnsi(szString);

            try
            {
                // Send the converted ANSI string to the printer.
                SendBytesToPrinter(szPrinterName, pBytes, dwCount, Filename);
            }
            finally
            {
                // Memory from StringToCoTaskMemAnsi must be released with FreeCoTaskMem, even
                // when printing fails.
                Marshal.FreeCoTaskMem(pBytes);
            }

            return true;
        }
    }
}
