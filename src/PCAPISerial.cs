using System;
using System.Threading;

namespace Cyreria.PostCoderNet.Net
{
    /// <summary>
    /// A PostCoderAPI whose open and close are serialised on a named mutex, since the engine's
    /// state is shared by every caller in the process.
    /// </summary>
    public class PCAPISerial : PostCoderAPI
    {
        public const string DefaultMutexName = "PCAPISerialMutex";

        /// <summary>
        /// How long SerialiseInit waits for the mutex, in milliseconds.
        /// </summary>
        private const int mutexTimeout = 5000;

        private Mutex mutex = null;
        private bool bypassMutex = false;

        public short SerialiseInit(string ctlfile)
        {
            return SerialiseInit(ctlfile, DefaultMutexName);
        }

        /// <summary>
        /// Returns MutexFailure without the lock when the wait times out, else Init's result with
        /// the lock held until SerialiseEnd.
        /// </summary>
        public short SerialiseInit(string ctlfile, string mutexName)
        {
            if (!bypassMutex)
            {
                Mutex m = new Mutex(false, mutexName);
                if (!m.WaitOne(mutexTimeout))
                {
                    m.Close();
                    return (short)PafReturnCodes.MutexFailure;
                }
                mutex = m;
            }

            return Init(ctlfile);
        }

        public void SerialiseEnd()
        {
            Close();
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Close();
                mutex = null;
            }
        }

        public bool BypassMutex
        {
            get { return bypassMutex; }
            set { bypassMutex = value; }
        }
    }
}
