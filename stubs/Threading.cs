// Stand-in for the vendor library's threading helpers (NorthernApex.Threading): a worker thread with a quit
// event, and a queue whose wait handle is set while it holds items.
using System.Collections.Generic;
using System.Threading;

namespace NorthernApex.Threading
{
    public abstract class ThreadManager
    {
        /// <summary>Set by Stop; the worker ends its loop when it sees it.</summary>
        protected readonly ManualResetEvent _WaitForQuitEvent = new ManualResetEvent(false);
        private Thread _Thread;

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public bool IsRunning
        {
            get { return _Thread != null && _Thread.IsAlive; }
        }

        protected abstract void ThreadMain();

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }
            _WaitForQuitEvent.Reset();
            _Thread = new Thread(ThreadMain) { Name = Name, IsBackground = true };
            _Thread.Start();
        }

        /// <summary>Asks the worker to quit and waits for it; false when it is still running after the wait.</summary>
        public bool Stop(int Timeout_ms = Timeout.Infinite)
        {
            _WaitForQuitEvent.Set();
            return _Thread == null || _Thread.Join(Timeout_ms);
        }

        public static void StopAll(int Timeout_ms, params ThreadManager[] Managers)
        {
            foreach (ThreadManager manager in Managers)
            {
                if (manager != null)
                {
                    manager.Stop(Timeout_ms);
                }
            }
        }
    }

    public class BlockingQueue<T>
    {
        private readonly Queue<T> _Items = new Queue<T>();
        private readonly ManualResetEvent _NotEmpty = new ManualResetEvent(false);

        public WaitHandle WaitHandle
        {
            get { return _NotEmpty; }
        }

        public bool IsEmpty
        {
            get { lock (_Items) { return _Items.Count == 0; } }
        }

        public void Enqueue(T Item)
        {
            lock (_Items)
            {
                _Items.Enqueue(Item);
                _NotEmpty.Set();
            }
        }

        /// <summary>Takes the oldest item, waiting for one when the queue is empty.</summary>
        public T Dequeue()
        {
            while (true)
            {
                _NotEmpty.WaitOne();
                lock (_Items)
                {
                    if (_Items.Count > 0)
                    {
                        T item = _Items.Dequeue();
                        if (_Items.Count == 0)
                        {
                            _NotEmpty.Reset();
                        }
                        return item;
                    }
                }
            }
        }
    }
}
