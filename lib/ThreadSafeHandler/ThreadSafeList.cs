/*
 * Wraps a List<T> behind one ReaderWriterLockSlim. Lookups share the read lock, changes take the
 * write lock, and every member routes through the private Read and Write helpers. These helpers
 * refuse work once the list is disposed and release the lock in finally, even when the list call
 * throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ThreadSafeHandler
{
    /// <summary>
    /// A list that several threads may read and change at once. Each call takes a lock;
    /// enumerating walks a copy taken when the enumeration starts, so the list may be changed
    /// while it is being walked. After Dispose the list is empty and its lock is released.
    /// </summary>
    public class ThreadSafeList<T> : IList<T>, IDisposable
    {
        private readonly List<T> items = new List<T>();
        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock enter it again. For example,
        /// a RemoveAll predicate that reads Count takes the read lock while its own thread holds
        /// the write lock. Without recursion, that call would throw LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Set under the write lock by Dispose. Read and Write check it before they take the lock.
        /// </summary>
        private bool disposed;

        public T this[int index]
        {
            // An out-of-range index throws from List<T> inside the lock, and finally still
            // releases it.
            get { return Read(() => items[index]); }
            set { Write(() => items[index] = value); }
        }

        public int Count
        {
            get { return Read(() => items.Count); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            Write(() => items.Add(item));
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // The source is copied first, so adding a list to itself does not loop.
            var copy = new List<T>(collection);
            Write(() => items.AddRange(copy));
        }

        public void Insert(int index, T item)
        {
            Write(() => items.Insert(index, item));
        }

        public bool Remove(T item)
        {
            return Write(() => items.Remove(item));
        }

        public void RemoveAt(int index)
        {
            Write(() => items.RemoveAt(index));
        }

        /// <summary>
        /// The predicate runs while the write lock is held. Reading this list from inside the
        /// predicate works because recursion is allowed.
        /// </summary>
        public int RemoveAll(Predicate<T> match)
        {
            return Write(() => items.RemoveAll(match));
        }

        public void Clear()
        {
            Write(() => items.Clear());
        }

        public bool Contains(T item)
        {
            return Read(() => items.Contains(item));
        }

        public int IndexOf(T item)
        {
            return Read(() => items.IndexOf(item));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // The 0 only fills the return type that Read expects and is discarded.
            Read(() => { items.CopyTo(array, arrayIndex); return 0; });
        }

        public IEnumerator<T> GetEnumerator()
        {
            // ToArray runs under the read lock, and the enumerator then walks that array without
            // the lock. Items added after this call are not seen by the enumeration.
            return ((IEnumerable<T>)Read(() => items.ToArray())).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            // A second Dispose returns here, so the lock is not disposed twice.
            if (disposed)
                return;
            rwLock.EnterWriteLock();
            try
            {
                items.Clear();
                disposed = true;
            }
            finally
            {
                rwLock.ExitWriteLock();
            }
            rwLock.Dispose();
        }

        private TResult Read<TResult>(Func<TResult> read)
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            rwLock.EnterReadLock();
            try
            {
                return read();
            }
            finally
            {
                rwLock.ExitReadLock();
            }
        }

        private void Write(Action write)
        {
            // Wraps the action as a function so both overloads share one lock path.
            Write(() => { write(); return 0; });
        }

        private TResult Write<TResult>(Func<TResult> write)
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            rwLock.EnterWriteLock();
            try
            {
                return write();
            }
            finally
            {
                rwLock.ExitWriteLock();
            }
        }
    }
}
