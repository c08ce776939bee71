using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PrintServer.Models
{
    /// this is the print queue
    public class PrintQueue
    {
        public int Id { get; set; }

        /// don't serialize - used to associate queue with owner 
        [JsonIgnore]
        public virtual User Owner { get; set; }
        /// dont' serialize - used to hold real time connections to printers that want notice of events, i.e. new print jobs
        /// Add locks this list while it alerts, so a subscriber is added under lock (Subscribers) too.
        [JsonIgnore]
        public List<IPrintJobSubscriber> Subscribers { get; set; }

        /// <summary>
        /// ConcurrentQueue keeps Enqueue and TryDequeue safe across threads; Subscribers is a plain
        /// List, so Add walks it under a lock.
        /// </summary>
        protected ConcurrentQueue<PrintJob> ThePrintQueue { get; set; }

        public int Count { get { return ThePrintQueue.Count; } }
        
        /// <summary>
        /// Only a snapshot: another consumer may empty the queue before Get runs, so Get can still
        /// return null.
        /// </summary>
        public bool CanGet()
        {
            
            return ThePrintQueue.Count > 0;
        }
        public PrintJob Get()
        {
                
            // Retries TryDequeue up to 20 times; another consumer can empty the queue between the
            // Count check and the dequeue, so a failed take loops again.
            for (int attempt = 0; attempt < 20; attempt++)
            {
                if (ThePrintQueue.Count == 0)
                {
                    return null;
                }
                PrintJob ret;
                    
                if (ThePrintQueue.TryDequeue(out ret))
                {
                    return ret;
                }
                
            }

            // Reached only when all 20 attempts failed while Count stayed above zero.
            throw new Exception("locked up trying to get printjob");
            

        }
        

        
        
        /// add a new print job and alert the subscribers
        public void Add(PrintJob input)
        {
                
            // The job is queued before any alert, so a notified printer can already fetch it; a
            // failing subscriber never blocks the enqueue.
            ThePrintQueue.Enqueue(input);
            // Walks backwards so RemoveAt on a failed subscriber does not shift the indexes still
            // to be visited; the lock keeps other Adds and subscribers off the list meanwhile.
            lock (Subscribers)
            {
                for (int theConsumerNum = Subscribers.Count-1; theConsumerNum >= 0; theConsumerNum--)
                {
                    try
                    {
                        Subscribers[theConsumerNum].AlertNew();
                    
                    }
                    catch 
                    { 
                        // could not talk to subscriber - remove from subscriber list
                        Subscribers.RemoveAt(theConsumerNum);
                    }
                }
            }
                
            
        }




        public PrintQueue()
        {
            Subscribers = new List<IPrintJobSubscriber>();
            ThePrintQueue = new ConcurrentQueue<PrintJob>();
            

        }
    }
}
