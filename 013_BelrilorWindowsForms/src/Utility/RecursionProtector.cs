namespace Belrilor.Windows.Forms.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// This class can protect from nested execution of specified code block.
    /// The usage is as follows:
    /// <code>
    /// if(RecursionProtector.TryEnter())
    /// {
    ///     try
    ///     {
    ///         // do your thing
    ///     }
    ///     finally
    ///     {
    ///         RecursionProtector.Exit();
    ///     }
    /// }
    /// </code>
    /// </summary>
    /// <remarks>
    /// The current implementation is not very smart from the performance point of view but it should perform
    /// ok.
    /// </remarks>
    internal abstract class RecursionProtector
    {
        /// <summary>
        /// Tries to enter the protected code block. Succeeds only if the current thread
        /// has not already entered it.
        /// </summary>
        /// <returns>True if code block can be entered without recursion, false otherwise.</returns>
        public static bool TryEnter()
        {
            bool result = false;
            // The shared list serves as the lock object, so TryEnter and Exit exclude each other.
            List<Thread> threads = RecursionProtector.threads;
            bool lockTaken = false;
            try
            {
                // The ref overload sets lockTaken only once the lock is held, so the finally block
                // releases only a lock that was actually taken.
                System.Threading.Monitor.Enter(threads, ref lockTaken);
                Thread currentThread = Thread.CurrentThread;
                // A thread that is already listed gets false, and the thread list is left as it
                // is.
                if(!threads.Contains(currentThread))
                {
                    threads.Add(currentThread);
                    result = true;
                }
            }
            finally
            {
                if(lockTaken)
                {
                    Monitor.Exit(threads);
                }
            }
            return result;
        }

        /// <summary>
        /// Exits the protected code block for the current thread.
        /// </summary>
        public static void Exit()
        {
            List<Thread> threads = RecursionProtector.threads;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(threads, ref lockTaken);
                // Removing a thread that is not listed does nothing, so an Exit without a
                // successful TryEnter leaves the list unchanged.
                threads.Remove(Thread.CurrentThread);
            }
            finally
            {
                if(lockTaken)
                {
                    Monitor.Exit(threads);
                }
            }
        }
        
        /// <summary>
        /// The list is static, so the guard covers one code block per process, shared by every
        /// caller of this class.
        /// </summary>
        private static List<Thread> threads = new List<Thread>();
    }
}
