/*
 * Queues recorded mouse and key input for a background worker, which hands each item to a callback
 * in arrival order. Callers add items with AddActivity from any thread, and the worker drains the
 * queue under a lock every 30 ms. Stop only raises ShouldQuit; the worker then makes at least
 * fifteen more passes and exits once the queue is empty.
 */
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// Each constructor fills one payload and leaves the others null; IsKeyDown is set only by the
    /// key constructor.
    /// </summary>
    public class UserInputData
    {
        public UserInputData(MouseEventArgsSb mouseData)
        {
            MouseData = mouseData;
        }

        public UserInputData(KeyEventArgsSb keyData, bool isKeyDown)
        {
            KeyData = keyData;
            IsKeyDown = isKeyDown;
        }

        public UserInputData(KeyPressEventArgsSb keyPressData)
        {
            KeyPressData = keyPressData;
        }

        public bool IsKeyDown { get; set; }
        public MouseEventArgsSb MouseData { get; set; }
        public KeyEventArgsSb KeyData { get; set; }
        public KeyPressEventArgsSb KeyPressData { get; set; }
    }

    public class ActivityRecordThread
    {
        private Thread activityRecordThread;
        private Queue<UserInputData> workQueue = new Queue<UserInputData>();
        private IActivityRecordCallback activityCallback;
        private int iTickToQuit = 0;

        public ActivityRecordThread(IActivityRecordCallback activityCallback)
        {
            this.activityCallback = activityCallback;
        }

        public void Start()
        {
            // Only the first call creates the thread; later calls, including calls after Stop, do
            // nothing because the field stays set.
            if (activityRecordThread == null)
            {
                activityRecordThread = new Thread(new ThreadStart(ThreadFunction));
                activityRecordThread.Start();
            }
        }

        public bool ShouldQuit { get; set; }

        private void ThreadFunction()
        {
            ResetTickToQuit();
            // Once ShouldQuit is seen, each pass adds one tick. Starting from 0, fifteen passes
            // bring it to 15, which is above 14, so the worker runs through about 450 ms of sleeps
            // after the request and then leaves when the queue is empty.
            while (!ShouldQuit || !IsFinalTickToQuit() || workQueue.Any())
            {
                if (ShouldQuit)
                {
                    TickToQuit();
                }
                ProcessInputQueue();
                Thread.Sleep(30);
            }
        }

        private void ResetTickToQuit()
        {
            iTickToQuit = 0;
        }

        private void TickToQuit()
        {
            iTickToQuit++;
        }

        private bool IsFinalTickToQuit()
        {
            return iTickToQuit > 14;
        }

        private void ProcessInputQueue()
        {
            bool bWorkQueueIsEmpty = true;
            do 
            {
                // Grab anything in the work queue
                UserInputData savedInputData = null;
                lock (workQueue)
                {
                    bWorkQueueIsEmpty = !workQueue.Any();
                    if (!bWorkQueueIsEmpty)
                    {
                        savedInputData = workQueue.Dequeue();
                    }
                }

                // The callback runs outside the lock, so AddActivity is not held up meanwhile;
                // with no callback, dequeued items are dropped.
                if (activityCallback != null && savedInputData != null)
                {
                    // Send it off to be processed
                    activityCallback.ProcessQueuedActivity(savedInputData);
                }
            }
            while (!bWorkQueueIsEmpty);
        }

        public void Stop()
        {
            ShouldQuit = true;
            // The thread is not joined, so the worker may still be draining when Stop returns.
            Thread.Sleep(40);
        }

        public void AddActivity(UserInputData inputData)
        {
            lock (workQueue)
            {
                workQueue.Enqueue(inputData);
            }
        }
    }
}
