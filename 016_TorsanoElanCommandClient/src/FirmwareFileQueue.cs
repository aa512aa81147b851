/*
 * Keeps firmware files in first-in, first-out order for download and answers questions about the
 * front item. Enqueue wraps each file type in a FirmwareFileQueueItem, and the front getters read
 * through that wrapper. Each getter copies the queue with ToArray to reach the first element.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
namespace Torsano.Elan.CommandClient
{
    public class FirmwareFileQueue
    {
       private readonly Queue<FirmwareFileQueueItem> m_Queue;

        public FirmwareFileQueue()
        {
            m_Queue = new Queue<FirmwareFileQueueItem>();
        }

        public bool Empty
        {
            get { return m_Queue.Count == 0; }
        }

        /// <summary>
        /// Sums the timeouts of every file still queued; for example, a boot code, a config and a
        /// downloader file give 30 + 20 + 80 = 130, and an empty queue gives 0.
        /// </summary>
        public int TimeoutTotal
        {
            get
            {
                var timeoutTotal = 0;
                var fileQueueItems = m_Queue.ToArray();
                foreach (var fileType in fileQueueItems)
                {
                    timeoutTotal += fileType.Timeout;
                }
                return timeoutTotal;
            }
        }

        /// <summary>
        /// Files with an empty name are dropped without notice. FileName must not be null, because
        /// its Length is read.
        /// </summary>
        public void Enqueue(IFirmwareFileType fileType)
        {
            if (fileType.FileName.Length == 0)
                return;
            m_Queue.Enqueue(new FirmwareFileQueueItem(fileType));
        }

        /// <summary>
        /// Discards the front item; on an empty queue, Queue.Dequeue throws
        /// InvalidOperationException.
        /// </summary>
        public void Dequeue()
        {
            m_Queue.Dequeue();
        }

        /// <summary>
        /// On an empty queue this returns an empty string, GetFrontItemTimeout returns 0 and
        /// GetFrontItem returns null, so none of these getters throw when the queue is empty.
        /// </summary>
        public string GetFrontItemFilename()
        {
            return m_Queue.Count > 0 ? m_Queue.ToArray()[0].FileName: "";
        }

        public string GetFrontItemStatusBarText()
        {
            return m_Queue.Count > 0 ? m_Queue.ToArray()[0].StatusBarText : "";
        }

        public int GetFrontItemTimeout()
        {
            return m_Queue.Count > 0 ? m_Queue.ToArray()[0].Timeout : 0;
        }

        public IFirmwareFileType GetFrontItem()
        {
            return m_Queue.Count > 0 ? m_Queue.ToArray()[0].Type : null;
        }

        public void Clear()
        {
            m_Queue.Clear();
        }
    }
}
