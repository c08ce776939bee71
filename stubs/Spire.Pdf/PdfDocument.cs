// Stand-in for the Spire.Pdf library (not served by NuGet): only the members DorvaZo calls.
// PDFsharp loads and copies pages; printing sends one page per PDF page, sized like it, through
// System.Drawing.Printing. Pages are not rendered: a PDF renderer is not rebuilt here.
using System.Drawing.Printing;
using PdfSharp.Pdf.IO;
using Spire.Pdf.Graphics;
using Spire.Pdf.Widget;

namespace Spire.Pdf
{
    public class PdfDocument
    {
        internal PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

        public PdfPageCollection Pages => new PdfPageCollection(document);
        public int PrintFromPage { get; set; }
        public int PrintToPage { get; set; }
        public string PrinterName { get; set; }
        public PdfPrintPageScaling PageScaling { get; set; }

        public void LoadFromFile(string filename)
        {
            // Import mode lets the pages be inserted into other documents.
            document = PdfReader.Open(filename, PdfDocumentOpenMode.Import);
        }

        public void InsertPage(PdfDocument source, int index)
        {
            document.Pages.Add(source.document.Pages[index]);
        }

        public void Close()
        {
            document.Dispose();
        }

        /// <summary>
        /// A print job for PrinterName with one blank page, sized like the PDF page, for each page
        /// from PrintFromPage to PrintToPage (counted from 1).
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                var print = new PrintDocument();
                print.PrinterSettings.PrinterName = PrinterName;
                int page = PrintFromPage;
                print.BeginPrint += (s, e) => page = PrintFromPage;
                print.QueryPageSettings += (s, e) =>
                {
                    var pdfPage = document.Pages[page - 1];
                    e.PageSettings.PaperSize = new PaperSize("PDF page", (int)(pdfPage.Width.Point * 100 / 72), (int)(pdfPage.Height.Point * 100 / 72));
                };
                print.PrintPage += (s, e) =>
                {
                    page++;
                    e.HasMorePages = page <= PrintToPage;
                };
                return print;
            }
        }
    }
}

namespace Spire.Pdf.Widget
{
    public class PdfPageCollection
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PdfPageCollection(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public int Count => document.PageCount;
    }
}

namespace Spire.Pdf.Graphics
{
    public enum PdfPrintPageScaling
    {
        ActualSize,
        FitSize
    }
}
