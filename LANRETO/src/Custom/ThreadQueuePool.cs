/*
 * Queues book ids and runs at most MaxRunThreadNumber background download threads at once, each
 * named after its book id and running DownloadThread.DownloadBook. AddThreadQueue and
 * DidThreadFinish both call StartThread while holding the lock on activeThread, so a finished
 * download frees a slot and the next queued id starts. StopThread drops an id from either list and
 * reports state 3 through the mainThread callback on Global.queuePool. checkThreadState reports a
 * book's state from Global.downloadTable through the same callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;

namespace LANRETO.Custom
{
    public class ThreadQueuePool// 线程队列池
    {
        public int MaxRunThreadNumber;//本进程中可以并发执行的最大线程数目
        public List<String> activeThread = new List<String>();
        public List<String> queueThread = new List<String>();

        public String temp;
        public postDelegate mainThread;

        /// <summary>
        /// In the shown calls the arguments are the book id, 0 and a state code.
        /// </summary>
        public delegate void postDelegate(object rowIndex, object text, object state);

        public ThreadQueuePool(int paramMaxThreadNumber, int paramMaxRunThreadNumber)//构造
        {
            MaxRunThreadNumber = paramMaxRunThreadNumber;
        }

        public void AddThreadQueue(object bookId)
        {
            // 与结束、停止下载的线程使用同一把锁
            lock (activeThread)
            {
                queueThread.Add(bookId.ToString());
                StartThread();
            }
        }

        /// <summary>
        /// Takes no lock itself and relies on the caller holding the lock on activeThread, as
        /// AddThreadQueue and DidThreadFinish do.
        /// </summary>
        public void StartThread()
        {
            // Starts at most one thread per call. With MaxRunThreadNumber 2 and three ids added,
            // the third stays queued until DidThreadFinish frees a slot.
            if (queueThread.Count > 0&& activeThread.Count<MaxRunThreadNumber)
            {
                    String bookId = queueThread.First();
                    DownloadThread downloadThread = new DownloadThread();
                    Thread oThread = new Thread(new ParameterizedThreadStart(downloadThread.DownloadBook));
                    oThread.Name = bookId;
                    oThread.IsBackground = true;// 是否为后台线程?
                    oThread.Start(bookId);
                    // ManagedThreadId is read only after Start, so DownloadBook can begin before
                    // threadId is set.
                    downloadThread.threadId = oThread.ManagedThreadId.ToString();
                    // The id counts as active from here, so the next StartThread call sees the
                    // slot as taken.
                    queueThread.Remove(bookId);
                    activeThread.Add(bookId);
            }
        }

        //停止线程
        public void StopThread(object bookId)
        {
            Thread.Sleep(50);
            lock (activeThread)
            {
                // Only the matching entry nearest the end is removed, so an id queued twice keeps
                // one copy.
                for (int i = queueThread.Count - 1; i >= 0; i--)
                {
                    if (queueThread[i] == bookId.ToString())
                    {
                        queueThread.Remove(queueThread[i]);
                        break;
                    }
                }
                // 移除活动线程
                for (int i = activeThread.Count - 1; i >= 0; i--)
                {
                    if (activeThread[i] == bookId.ToString())
                    {
                        activeThread.Remove(activeThread[i]);
                        // State 3 is reported only when the id was active. An id that was only
                        // queued is dropped without a callback.
                        if (Global.queuePool.mainThread != null)
                        {
                            Utils.consoleLog("StopThread3StopThread:" + bookId);
                            Global.queuePool.mainThread.Invoke(bookId, 0, 3);
                        }
                        break;
                    }
                } 
            }
        }

        public void DidThreadFinish(object bookId)
        {
            lock (activeThread)
            {
                for (int i = activeThread.Count - 1; i >= 0; i--)
                {
                    if (activeThread[i] == bookId.ToString())
                    {
                        activeThread.Remove(activeThread[i]);
                        break;
                    }
                }
                // Removing the finished id first lets StartThread fill the freed slot with the
                // oldest queued id.
                StartThread(); 
            }
        }

        public void checkThreadState(object bookId)
        {
            Thread.Sleep(300);
            int mState = -1;
            for (int i = activeThread.Count - 1; i >= 0; i--)
            {
                if (activeThread[i] == bookId.ToString())
                {
                    mState = 2;
                    break;
                }
            }
            mState = 0;
            // If the table has no row for the id, mState stays 0 and 0 is reported.
            DataRow dr = UtilsData.findDataRow(bookId, Global.downloadTable);
            if (dr != null)
            {
                mState = Utils.StrToInt(dr["state"]);
            }
            // States 2 and above are not reported. The second argument is always 0.
            if (Global.queuePool.mainThread != null && mState < 2)
            {
                Global.queuePool.mainThread.Invoke(bookId, 0, mState);
            }
        }
    }

}
