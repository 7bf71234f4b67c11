/*
 * Returns the container's shared lock for a type argument, so every caller asking for the same
 * type gets the same lock. It throws unless AddAsyncLock registered the types.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Veldevo.Library.Locking
{
    public class AsyncLockFactory
    {
        private readonly IServiceProvider serviceProvider;

        public AsyncLockFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public AsyncLock<TType> Create<TType>()
        {
            return serviceProvider.GetRequiredService<AsyncLock<TType>>();
        }
    }
}
