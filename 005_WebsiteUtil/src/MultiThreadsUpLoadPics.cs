/*
 * Uploads a set of picture files in parallel on up to five thread-pool work items, each handling
 * one contiguous chunk of the list. Subclasses supply the upload of a single file. Every picture
 * gets up to three tries, and each outcome is stored under its position in the original list. The
 * calling thread blocks until every chunk signals or times out, then raises OnCompleted with the
 * sorted results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Utility;
using Utility.Data.Enum;

namespace WebsiteUtil
{
    public abstract class MultiThreadsUpLoadPics<T>
    {
        /// <summary>
        /// Caps the number of chunks, and so the number of concurrent work items, for one call.
        /// </summary>
        private const int MaxThreadCount = 5;
        /// <summary>
        /// 包括了几种错误：图片过大，格式不对。网络异常等等
        /// </summary>
        public event Action<string, Exception> OnError;
        /// <summary>
        /// 上传成功
        /// </summary>
        public event Action<string, TBoolResult<T>> OnStateChanged;
        public event Action<SortedDictionary<int, TBoolResult<T>>> OnCompleted;

        /// <summary>
        /// The flag is true only for the first picture of the whole list (chunk 0, position 0).
        /// </summary>
        public abstract TBoolResult<T> UploadFile(string fullName, bool isPageIndex = false);
        public void UploadAllPics(ICollection<string> pics)
        {
            List<AutoResetEvent> lstWaitHandle = new List<AutoResetEvent>();
            SortedDictionary<int, TBoolResult<T>> results = new SortedDictionary<int, TBoolResult<T>>();

            // An empty or null input reports null, not an empty dictionary, so OnCompleted
            // handlers must test for null.
            if (pics == null || pics.Count == 0)
            {
                if (OnCompleted != null)
                {
                    OnCompleted(null);
                }
                return;
            }
            List<string> lstPics = pics.ToList();
            // Chunk size is rounded up. With 12 pictures it is ceil(12/5) = 3, giving chunks 0–2,
            // 3–5, 6–8 and 9–11; the fifth pass skips 12 and gets nothing, so the loop stops with
            // four handles.
            int countInThread = (int)Math.Ceiling(lstPics.Count / (decimal)MaxThreadCount);

            for (int i = 0; i < MaxThreadCount; i++)
            {
                string[] subArr = lstPics.Skip(i * countInThread).Take(countInThread).ToArray();
                if (subArr.Length == 0)
                {
                    break;
                }

                AutoResetEvent auto = new AutoResetEvent(false);
                lstWaitHandle.Add(auto);

                // The loop index is passed as the work-item state p. subArr and auto are declared
                // inside the loop, so each closure keeps its own chunk and handle.
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        for (int j = 0; j < subArr.Count(); j++)
                        {
                            // This restores the position in the original list. For example, chunk
                            // 2 with size 3 and j = 1 gives index 7, so results stay ordered like
                            // the input.
                            int index = (int)p * countInThread + j;
                            int count = 3;
                            // With count starting at 3, the test passes three times. After three
                            // failures count ends at -1, while a success on the last try leaves it
                            // at 0, so the check below fires only when every try failed.
                            while (count-- > 0)
                            {
                                GC.Collect();
                                // A throwing upload counts as a failed try of this picture.
                                TBoolResult<T> result = null;
                                try
                                {
                                    result = UploadFile(subArr[j], ((int)p == 0 && j == 0));
                                }
                                catch (Exception ex)
                                {
                                    Log.Info(this.GetType(), ex);
                                }
                                if (result != null && result.Result)
                                {
                                    // SortedDictionary is not thread-safe and several chunks add
                                    // to it at once, so each write takes its lock.
                                    Monitor.Enter(results);
                                    try
                                    {
                                        results.Add(index, result);
                                    }
                                    finally
                                    {
                                        Monitor.Exit(results);
                                    }

                                    // OnStateChanged and OnError run on pool threads, not on the
                                    // thread that called UploadAllPics.
                                    if (OnStateChanged != null)
                                    {
                                        OnStateChanged(subArr[j], result);
                                    } 
                                    break;
                                }
                            }

                            if (count < 0)
                            {
                                Monitor.Enter(results);
                                try
                                {
                                    results.Add(index, new TBoolResult<T>() { Result = false, Message = Global.GetErrorDesc(ErrorType.Invalid) });
                                }
                                finally
                                {
                                    Monitor.Exit(results);
                                }

                                if (OnError != null)
                                {
                                    // With an OnError subscriber, one failed picture ends this
                                    // chunk (the finally block signals its handle; the other
                                    // chunks go on). Without a subscriber, the failure is recorded
                                    // and the next picture is tried.
                                    OnError(subArr[j], new Exception(Global.GetErrorDesc(ErrorType.Invalid)));
                                    return;
                                } 
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // An exception outside the upload (e.g. from a handler) skips the rest of
                        // this chunk. The finally block still signals.
                        Log.Info(this.GetType(), ex);
                    }
                    finally
                    {
                        auto.Set();
                    }

                }, i);
            }

            // Each handle is waited on for at most three minutes. A timeout reports an error with
            // an empty file name, and the loop still goes on to the remaining handles.
            foreach (AutoResetEvent waitHandle in lstWaitHandle)
            {
                if (!waitHandle.WaitOne(1000 * 60 * 3, false))
                {
                    if (OnError != null)
                    {
                        OnError(string.Empty, new Exception("批量上传图片失败"));
                    }
                }
            }

            // Results are keyed by original position. Pictures in a chunk that ended early, or in
            // one that timed out, have no entry.
            if (OnCompleted != null) OnCompleted(results);
        }
    }
}
