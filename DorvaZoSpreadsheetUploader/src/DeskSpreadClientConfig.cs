/*
 * Holds settings the server sends to the client: encodings for the input and result files, and a
 * protocol version.
 */
namespace DorvaZo.SpreadsheetUploader
{
    public class DeskSpreadClientConfig
    {
        public string InFileEncoding { get; set; }
        public string OutFileEncoding { get; set; }
        public decimal ProtocolVersion { get; set; }
    }
}
