/*
 * Runs one background function at a time on a Task and hands its result to a callback, which is
 * marshalled onto a control's UI thread when a control is given. Running guards against overlap:
 * Run sets it before starting, and it is cleared in the continuation's finally, or right away if
 * starting fails. Exceptions from the work function are logged to the console and turned into
 * default(T), so the callback always runs but cannot tell a failure from a real default result.
 * ChangeRunningStateBeforeCallback decides whether the callback already sees Running as false.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

namespace LANRETO
{
    public class TaskTools
    {
        /// <summary>
        /// 改变方法完成后的运行状态回调方法
        /// </summary>
        public bool ChangeRunningStateBeforeCallback { get; private set; }

        /// <summary>
        /// Set by Run on the calling thread and cleared on the continuation's thread.
        /// </summary>
        public bool Running
        {
            get;
            private set;
        }

        /// <summary>
        /// By default Running stays true until the callback has finished.
        /// </summary>
        public TaskTools() : this(false)
        {
        }

        public TaskTools(bool changeRunningStateBeforeCallback)
        {
            this.ChangeRunningStateBeforeCallback = changeRunningStateBeforeCallback;
        }

        /// <summary>
        /// 异步方法运行结束后，回调方法被主线程执行
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="control"></param>
        /// <param name="asyncFunc"></param>
        /// <param name="callback"></param>
        public void Run<T>(Control control, Func<T> asyncFunc, Action<T> callback)
        {
            // Sits outside the try, so the exception reaches the caller instead of being logged.
            if (Running) throw new InvalidOperationException(" the task is running ");
            try
            {
                this.Running = true;
                var task = new Task<T>(() =>
                {
                    try
                    {
                        // Catching here means the task never faults, so reading
                        // finishedTask.Result later cannot throw; a failure yields null for
                        // reference types or 0 for int.
                        return asyncFunc();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        return default(T);
                    }
                });
                task.Start();
                this.TaskContinue(control, task, callback);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // 任务未能启动: 没有后续任务来清除运行状态
                this.Running = false;
            }
        }

        public void Run<T>(Control control, object args, Func<object, T> asyncFunc, Action<T> callback)
        {
            if (this.Running) throw new InvalidOperationException(" the task is running ");
            try
            {
                this.Running = true;
                // Same as the other overload, except that args travels as the Task's state object
                // and is passed to asyncFunc.
                Task<T> task = new Task<T>(state =>
                {
                    try
                    {
                        return asyncFunc(state);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        return default(T);
                    }
                }, args);
                task.Start();
                this.TaskContinue(control, task, callback);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // 任务未能启动: 没有后续任务来清除运行状态
                this.Running = false;
            }
        }

        /// <summary>
        /// 延迟运行方法
        /// </summary>
        /// <param name="milliSecond">延迟时间</param>
        /// <param name="control">控件</param>
        /// <param name="callback">回调方法</param>
        public void DelayedRun(int milliSecond, Control control, Action callback)
        {
            // The sleep blocks a background thread, not the UI thread. It also holds Running for
            // the whole delay: DelayedRun(500, form, cb) runs cb on the form's thread about 500 ms
            // later, and any Run on this instance in the meantime throws.
            this.Run<int>(control, () =>
            {
                Thread.Sleep(milliSecond);
                return milliSecond;
            }, (time) =>
            {
                callback();
            });
        }

        /// <summary>
        /// 调用控件的Invoke方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="control"></param>
        /// <param name="args"></param>
        /// <param name="action"></param>
        public static void ControlInvoke<T>(Control control, T args, Action<T> action)
        {
            // Unlike the private Invoke, this also swallows exceptions thrown by the action
            // itself.
            try
            {
                Invoke(control, args, action);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void TaskContinue<T>(Control control, Task<T> task, Action<T> callback)
        {
            // With no continuation options this runs once the task ends, whatever its outcome.
            task.ContinueWith(finishedTask =>
            {
                if (ChangeRunningStateBeforeCallback)
                {
                    this.Running = false;
                }
                try
                {
                    if (callback != null)
                    {
                        if (control != null)
                        {
                            // Control.Invoke waits until the UI thread has run the callback, so
                            // the finally below clears Running only after the callback returns.
                            Invoke(control, finishedTask.Result, callback);
                        }
                        else
                        {
                            callback(finishedTask.Result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    // Clears Running even if the callback throws or is skipped for a disposed
                    // control.
                    this.Running = false;
                }
            });
        }

        private static void Invoke<T>(Control control, T args, Action<T> action)
        {
            if (control == null)
            {
                action(args);
                return;
            }
            // A disposing or disposed control means the callback is silently dropped.
            if (control.Disposing || control.IsDisposed)
                return;
            if (control.InvokeRequired)
            {
                control.Invoke(action, args);
            }
            else
            {
                action(args);
            }
        }
    }
}
