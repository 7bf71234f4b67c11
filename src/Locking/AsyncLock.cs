/*
 * Runs async delegates one at a time per instance: a semaphore with a single slot admits one
 * caller, and other callers wait asynchronously for it. Each closed type, such as AsyncLock<Foo>,
 * is a distinct class, so registering the open generic as a singleton gives one lock per type
 * argument.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Veldevo.Library.Locking
{
    public class AsyncLock<TType> : IDisposable
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<TOut> RunAsync<TOut>(Func<Task<TOut>> func)
        {
            // The lock is not reentrant: calling RunAsync on the same instance from inside func
            // waits forever.
            await semaphore.WaitAsync();
            try
            {
                return await func();
            }
            finally
            {
                // The release sits in finally, so an exception from func cannot leave the lock
                // held.
                semaphore.Release();
            }
        }

        public async Task RunAsync(Func<Task> func)
        {
            await semaphore.WaitAsync();
            try
            {
                await func();
            }
            finally
            {
                semaphore.Release();
            }
        }

        #region IDisposable

        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // After disposal, any later call that waits on or releases the semaphore
                    // throws ObjectDisposedException.
                    semaphore.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in der Methode "Dispose(bool disposing)" ein.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
