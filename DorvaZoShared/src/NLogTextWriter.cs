using NLog;
using System.IO;
using System.Text;

namespace DorvaZo.Shared
{
    public class NLogTextWriter : TextWriter
    {
        protected Logger logger;
        protected StringBuilder buffer;
        protected LogLevel level;

        public NLogTextWriter(Logger _logger, LogLevel _level)
        {
            logger = _logger;
            level = _level;
            buffer = new StringBuilder();
        }

        public override void Write(char value)
        {
            switch (value)
            {
                case '\n':
                    // Newline is ignored
                    break;
                // Only a carriage return ends an entry, so "\r\n" yields one log line. Text ending
                // in a bare "\n" stays buffered.
                case '\r':
                    logger.Log(level, buffer.ToString());
                    buffer.Clear();
                    break;
                default:
                    buffer.Append(value);
                    break;
            }
        }

        /// <summary>
        /// Whole strings go straight to the log, newlines included, without touching characters
        /// still buffered. The bare newline that WriteLine(string) writes after its text on Mono
        /// and newer runtimes is not an entry of its own.
        /// </summary>
        public override void Write(string value)
        {
            if (value != NewLine)
                logger.Log(level, value);
        }

        public override Encoding Encoding => Encoding.UTF8;
    }
}
