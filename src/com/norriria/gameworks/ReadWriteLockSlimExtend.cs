/*
 * Extension methods that run a delegate under the read, write or upgradeable-read mode of a
 * ReaderWriterLockSlim, each mode with a void form and a value-returning form.
 */
using System;
using System.Threading;

namespace com.norriria.gameworks
{

    /// <summary>
    /// Runs a delegate while holding one mode of the given lock. The lock is entered before the
    /// try, and the exit is in finally, so a held lock is released even if the delegate throws.
    /// </summary>
    public static class ReadWriteLockSlimExtend
    {
        /// <summary>
        /// Other readers may run alongside the action, while writers wait until it returns.
        /// </summary>
        public static void PerformUsingReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            readerWriterLockSlim.EnterReadLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// The result is computed while the lock is held, and the lock is released before the
        /// caller receives it.
        /// </summary>
        public static T PerformUsingReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterReadLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// The action runs with no other reader or writer inside the lock. Entering throws
        /// LockRecursionException if this thread already holds the lock and the lock does not allow
        /// recursion.
        /// </summary>
        public static void PerformUsingWriteLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }

        public static T PerformUsingWriteLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }

        /// <summary>
        /// Only one thread at a time can hold this mode, though plain readers still run beside it;
        /// the action may enter and exit the write lock inside it to upgrade.
        /// </summary>
        public static void PerformUsingUpgradeableReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            readerWriterLockSlim.EnterUpgradeableReadLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitUpgradeableReadLock();
            }
        }

        public static T PerformUsingUpgradeableReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterUpgradeableReadLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitUpgradeableReadLock();
            }
        }
    }
}
