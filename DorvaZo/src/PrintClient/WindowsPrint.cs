/*
 * Sends a ZPL or EPL job's bytes unchanged to a named Windows printer: the base64 payload is
 * decoded and copied into unmanaged memory for the raw printer call, and that memory is freed even
 * if sending throws.
 */
using PrintServer.Models;
using DorvaZo.Shared;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace DorvaZo.PrintClient
{
	public class WindowsPrint : IPrintjobToPrinter //dependency injection
	{
		public void PrintAJob(PrintJob input, string PrinterName) {
			//lets assume it's zpl, or epl
			
			if (!input.Format.Equals("ZPL", StringComparison.OrdinalIgnoreCase)
				&& !input.Format.Equals("EPL", StringComparison.OrdinalIgnoreCase))
				throw new NotImplementedException("Can't print anything other than EPL or ZPL at the moment");
			// This check comes after the format check, so a blank printer name skips printing
			// without error, but an unsupported format still throws.
			if (string.IsNullOrWhiteSpace(PrinterName))
				return;


			// The label's bytes go to the printer unchanged, accented text included.
			byte[] mybytes = Convert.FromBase64String(input.RawPrintData);
			IntPtr pBytes = Marshal.AllocCoTaskMem(mybytes.Length);
			try
			{
				Marshal.Copy(mybytes, 0, pBytes, mybytes.Length);
				RawPrinterHelper.SendBytesToPrinter(PrinterName, pBytes, mybytes.Length, input.Name);
			}
			finally
			{
				Marshal.FreeCoTaskMem(pBytes);
			}
		}
	}
}
