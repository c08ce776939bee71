/*
 * Uploads a text file to a SignalR hub one line at a time, after logging in with an API token, and
 * collects what the hub sends back. Rows come back into optional output, archive and error files,
 * and labels go to a printer. The calls must run in order. PreSendFile logs in, registers the
 * callbacks, starts the hub, obtains an upload handle and client config, and opens temp writers.
 * SendFileToServer then streams each line under that handle. Finish waits for the server's end
 * signal, moves the temp files onto their target names and stops the connection. The hadenough
 * flag links them: the server sets it through EndUpload, and it ends both the row loop and the
 * wait in Finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using NLog;
using DorvaZo.Shared;
using PrintServer.Models;

namespace DorvaZo.SpreadsheetUploader
{
    public class SpreadsheetUploader
    {
        #region Private Fields

        /// <summary>
        /// Static, so every uploader shares it; its Trace level also decides whether SignalR's own
        /// tracing is routed into NLog.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Protected Fields

        protected string Account;
        protected string APIToken;
        /// <summary>
        /// Set by the EndUpload callback or when the server declines the file with an empty handle;
        /// read by the row loop and the Finish poll.
        /// </summary>
        protected bool hadenough;
        protected IPrintjobToPrinter printer;
        protected string PrinterName;
        protected string WebsiteURL;
        protected IHubProxy spreadsheetProxy;
        /// <summary>
        /// Guid issued by StartSpreadsheetUpload and passed to every later hub call; Guid.Empty
        /// means the server declined this file.
        /// </summary>
        protected Guid handle;
        protected HubConnection hubConnection;
        /// <summary>
        /// Each writer targets a temp file and stays null when its target name is blank; the hub
        /// callbacks write rows into it.
        /// </summary>
        protected StreamWriter output;
        protected StreamWriter archive;
        protected StreamWriter error;
        protected IProgress<string> progress;
        protected int DesktopSpreadsheetConfigurationId;
        /// <summary>
        /// Fetched only after a handle is issued; its encodings govern both reading the input and
        /// writing the result files.
        /// </summary>
        protected DeskSpreadClientConfig dscc;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Stores settings only; no network or file work happens until PreSendFile. A blank output,
        /// archive or error name turns that result file off.
        /// </summary>
        public SpreadsheetUploader(string _APIToken, string _Account, string _WebsiteURL, int _DesktopSpreadsheetConfigurationId, IPrintjobToPrinter _printer, string _PrinterName, IProgress<string> _progress, bool _ShowWebpages, string _archivefilename, string _outputfilename, string _errorfilename)
        {
            Account = _Account;
            APIToken = _APIToken;
            WebsiteURL = _WebsiteURL;
            printer = _printer;
            DesktopSpreadsheetConfigurationId = _DesktopSpreadsheetConfigurationId;
            progress = _progress;
            PrinterName = _PrinterName;
            ShowWebpages = _ShowWebpages;
            errorfilename = _errorfilename;
            outputfilename = _outputfilename;
            archivefilename = _archivefilename;
            
            hadenough = false;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Temp paths from Path.GetTempFileName; Finish moves each one onto the matching target
        /// name.
        /// </summary>
        private string toutputfilename;
        private string tarchivefilename;
        private string terrorfilename;
        private string inputfilename;
        private string archivefilename;
        private string outputfilename;
        private string errorfilename;



        #endregion

        #region Protected Properties

        protected bool ShowWebpages { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true when the upload is ready, and false when the server declines the file. Once
        /// the upload call has been made, a failure stops the hub connection before the wrapped
        /// exception is thrown. originalfilename, when given, is the name reported to the server
        /// instead of inputfilename.
        /// </summary>
        public async Task<bool> PreSendFile(string originalfilename = null)
        {
            logger.Trace("PreSend File");
            CookieContainer cookieJar;
            try
            {
                cookieJar = await WebsiteLogin();
            }
            catch (Exception err)
            {
                logger.Error("Couldn't log in- reason " + err.Message);
                throw new Exception("Couldn't log in- reason " + err.Message);
            }
            logger.Trace("Logged In");
            try
            {
                // The login cookies must be on the connection before Start, so the hub sees an
                // authenticated session.
                hubConnection = new HubConnection(WebsiteURL);

                hubConnection.CookieContainer = cookieJar;
                if (logger.IsTraceEnabled)
                {
                    hubConnection.TraceWriter = new NLogTextWriter(logger,LogLevel.Trace);
                    hubConnection.TraceLevel = TraceLevels.All;
                }
                spreadsheetProxy = hubConnection.CreateHubProxy("SignalRSpreadsheetHub");
                // Callbacks are registered before Start and before the writers exist. When a name
                // is blank, the else branch registers a handler that does nothing with the row.
                if(!string.IsNullOrWhiteSpace(outputfilename))
                {
                    spreadsheetProxy.On<string>("SuccessRow", (res) =>
                    {
                        logger.Trace("Got success row");
                        // output is assigned further down, only once GetClientConfig has supplied
                        // OutFileEncoding.
                        output.Write(res);
                    });
                }else
                {
                    spreadsheetProxy.On<string>("SuccessRow", (res) =>
                    {
                        
                    });
                }
                if (!string.IsNullOrWhiteSpace(archivefilename))
                {
                    spreadsheetProxy.On<string>("ArchiveRow", (res) =>
                    {
                        logger.Trace("Got archive row");
                        archive.Write(res);
                    });
                }else
                {
                    spreadsheetProxy.On<string>("ArchiveRow", (res) =>
                    {
                        
                    });
                }
                if (!string.IsNullOrWhiteSpace(errorfilename))
                {
                    spreadsheetProxy.On<string>("errorRow", (res) =>
                    {
                         logger.Trace("Got error row");
                        error.Write(res);
                    });
                }else
                {
                    spreadsheetProxy.On<string>("errorRow", (res) =>
                    {
                       
                    });
                }

                // Prints only when a printer name was given; the job is named after inputfilename,
                // which SendFileToServer sets.
                spreadsheetProxy.On<DesktopLabel>("Label", (res) =>
                {
                    logger.Trace("Got a label row");
                    PrintJob pj = new PrintJob();
                    pj.RawPrintData = res.LabelData;
                    pj.Format = res.LabelFormat;
                    pj.Name = "Label from " + inputfilename;
                    if (!string.IsNullOrWhiteSpace(PrinterName))
                    {
                        printer.PrintAJob(pj, PrinterName);
                    }
                });
                if (ShowWebpages)
                {
                    spreadsheetProxy.On<string>("OpenWebpage", (res) =>
                    {
                        logger.Trace("Got a request to open a webpage");
                        Regex r = new Regex("^https?://");
                        if (!r.IsMatch(res)) {
                            logger.Trace("Not a webpage sent, yikes!");
                            return;
                        }
                        Process.Start(res);
                    });
                }else
                {
                    spreadsheetProxy.On<string>("OpenWebpage", (res) =>
                    {
                       
                    });
                }


                // Setting the flag here ends both the row loop in SendFileToServer and the polling
                // in Finish.
                spreadsheetProxy.On("EndUpload", () =>
                {
                    logger.Trace("Got EndUpload");
                    hadenough = true;
                });
                await hubConnection.Start();


            }
            catch (Exception e)
            {
                throw new Exception("Couldn't attach to server for sending spreadsheets " + e.Message);
            }
            logger.Trace("Connected");
            try
            {
                // Sends the configuration id, the file name (originalfilename, else inputfilename)
                // and the account.
                handle = await spreadsheetProxy.Invoke<Guid>("StartSpreadsheetUpload", DesktopSpreadsheetConfigurationId,  originalfilename ?? inputfilename,Account);
            }
            catch (Exception err)
            {
                logger.Error("Couldn't start spreadsheet upload, reason:" + err.Message);
                hubConnection.Stop();
                throw new Exception("Couldn't start spreadsheet upload, reason:" + err.Message);
            }
            // Marking hadenough here means a later Finish returns without waiting; no files are
            // opened in this case.
            if (handle == Guid.Empty)
            {
                logger.Info("We are ignoring this spreadsheet");
                hadenough = true;
                return false;
            }

            try
            {
                dscc = await spreadsheetProxy.Invoke<DeskSpreadClientConfig>("GetClientConfig", handle);
            }
            catch (Exception err)
            {
                logger.Error("Couldn't get config from server:" + err.Message);
                hubConnection.Stop();
                throw new Exception("Couldn't start spreadsheet upload, reason:" + err.Message);
            }

            // Any version below 2.0 is rejected, e.g. 1.5 throws while 2.0 passes.
            if (dscc.ProtocolVersion < 2.0m)
            {
                logger.Error("Server software too old (not version 2)");
                hubConnection.Stop();
                throw new Exception("Couldn't start spreadsheet upload- you have prerelease software and the server hasn't been updated yet");
            }

            // Results go to temp files in OutFileEncoding, and the targets change only in Finish.
            // If a later writer fails to open, the writers already opened are closed before the
            // throw.
            if (!string.IsNullOrWhiteSpace(outputfilename))
            {
                toutputfilename = Path.GetTempFileName();
                try
                {
                    output = new StreamWriter(new FileStream(toutputfilename, FileMode.Create), Encoding.GetEncoding(dscc.OutFileEncoding));
                }
                catch (Exception err)
                {
                    logger.Error("Couldn't open output filename " + toutputfilename + "because " + err.Message);
                    hubConnection.Stop();
                    throw new Exception("Couldn't open output filename " + outputfilename, err);
                }
            }
            if (!string.IsNullOrWhiteSpace(archivefilename))
            {
                tarchivefilename = Path.GetTempFileName();
                try
                {
                    archive = new StreamWriter(new FileStream(tarchivefilename, FileMode.Create), Encoding.GetEncoding(dscc.OutFileEncoding));
                }
                catch (Exception err)
                {
                    logger.Error("Couldn't open output filename " + tarchivefilename + "because " + err.Message);
                    output?.Close();
                    hubConnection.Stop();
                    throw new Exception("Couldn't open archive filename", err);
                }
            }
            if (!string.IsNullOrWhiteSpace(errorfilename))
            {
                terrorfilename = Path.GetTempFileName();
                try
                {
                    error = new StreamWriter(new FileStream(terrorfilename, FileMode.Create), Encoding.GetEncoding(dscc.OutFileEncoding));
                }
                catch (Exception err)
                {
                    output?.Close();
                    archive?.Close();
                    hubConnection.Stop();
                    throw new Exception("Couldn't open error filename", err);
                }
            }else
            {
                spreadsheetProxy.On<string>("errorRow", (res) =>
                {

                });
            }
            return true;
        }

        /// <summary>
        /// Needs PreSendFile to have returned true first, because it relies on dscc for
        /// InFileEncoding and on handle for every call.
        /// </summary>
        public async Task SendFileToServer(string _inputfilename)
        {
            logger.Trace("Send File To Server");

            inputfilename = _inputfilename;
            StreamReader fs;
            try
            {
                fs = new StreamReader(inputfilename, Encoding.GetEncoding(dscc.InFileEncoding));

            }
            catch (Exception err)
            {
                logger.Error("Couldn't open file for reading " + inputfilename + " because " + err.Message);
                throw new Exception("Couldn't open file for reading", err);
            }




            string line;
            int rowcount = 0;
            try
            {
                // ReadLine runs before hadenough is checked. After EndUpload, one more line is
                // read but not sent, and the loop ends mid-file. Each row is awaited before the
                // next is read, so rows reach the server in file order.
                while ((line = fs.ReadLine()) != null && !hadenough)
                {
                    rowcount++;

                    logger.Trace("Uploading a row");
                    await spreadsheetProxy.Invoke("UploadRow", handle, line);
                    logger.Trace("Uploaded a row");
                    // Reports every 25th row: a 60-row file reports at 25 and 50, and a file under
                    // 25 rows reports nothing.
                    if(rowcount % 25 == 0)
                    {
                        progress.Report("" + rowcount + " rows processed in spreadsheet");
                    }
                }
                try
                {
                    // Sent even when the loop stopped early because of hadenough.
                    await spreadsheetProxy.Invoke("EndSpreadsheetUpload", handle); 

                    logger.Trace("Ended Spreadsheet");
                }
                catch (Exception err)
                {
                    throw new Exception("Couldn't finish spreadsheet version:" + err.Message);
                }
            }
            catch
            {
                // A failed row or end call still releases the input file.
                fs.Close();
                throw;
            }
            try
            {
                // Closes the input on the success path; the catch above closes it on failure.
                fs.Close();
            }
            catch (Exception err)
            {
                throw new Exception("Couldn't close file:" + err.Message);
            }
            logger.Debug("Finished Send File To Server");
        }


        /// <summary>
        /// Polls hadenough once a second, at most 300 times (about five minutes), then finalises
        /// the files whether or not EndUpload arrived.
        /// </summary>
        public async Task Finish()
        {
            logger.Trace("Finish");
            for (int i = 0; i < 300; i++)
            {
                if (hadenough)
                {
                    break;
                }
               await Task.Delay(1000);
            }

            // Close flushes the writer. The target is deleted first because File.Move throws if
            // the destination exists, and File.Delete is a no-op when the file is missing.
            if(output != null)
            {
                output.Close();

                File.Delete(outputfilename);
                File.Move(toutputfilename, outputfilename);
            }
            if(archive != null)
            {
                archive.Close();
                File.Delete(archivefilename);
                File.Move(tarchivefilename, archivefilename);
            }
            if(error != null)
            {
                error.Close();
                File.Delete(errorfilename);
                File.Move(terrorfilename, errorfilename);
            }
            // Stopped last, after every result file has been moved into place.
            hubConnection.Stop();
        }


        /// <summary>
        /// Posts the token as form field "token" to /Account/LoginUsingAPIToken; a non-success
        /// status throws through EnsureSuccessStatusCode. Cookies set by the response stay in
        /// CookieJar, which is returned for the hub connection.
        /// </summary>
        public async Task<CookieContainer> WebsiteLogin()
        {
            CookieContainer CookieJar = new CookieContainer();

            var formContent = new FormUrlEncodedContent(new[] {
                new KeyValuePair<string, string>("token", APIToken)
            });


            var handler = new HttpClientHandler() { UseCookies = true, CookieContainer = CookieJar };
            // Disposing the client also disposes the handler; the cookies stay in CookieJar.
            using (HttpClient client = new HttpClient(handler))
            using (var response = await client.PostAsync(WebsiteURL + "/Account/LoginUsingAPIToken", formContent))
            {
                response.EnsureSuccessStatusCode();
            }
            return CookieJar;
        }

        #endregion
    }
}
