/*
 * Alerts a listener to new jobs by writing a fixed text line to a stream; the interface lets other
 * kinds of notifier take its place.
 */
using System.IO;

namespace PrintServer.Models
{
    public interface IPrintJobSubscriber
    {
        void AlertNew();
    }
    public class PrintJobSubscriberStream:IPrintJobSubscriber
    {
        public StreamWriter streamwriter { get; set; }

        public PrintJobSubscriberStream(Stream _stream)
        {
            streamwriter = new StreamWriter(_stream);
        }

        public void AlertNew()
        {
            streamwriter.Write("NewJobs\n");
            // Flushing pushes the line out at once instead of leaving it in the writer's buffer; a
            // failed write or flush throws to the caller.
            streamwriter.Flush();

        }
    }


}
