/*
 * Tests AsyncLockFactory's locks. There is one lock per type argument, reused on each Create. A
 * lock lets one caller run at a time, passes a caller's exception through, and still admits later
 * callers.
 */
using Microsoft.Extensions.DependencyInjection;
using Veldevo.Library.Locking;

namespace Veldevo.Library.Tests;

public class LockingTests
{
    [Fact]
    public async Task OneLockPerTypeRunsOneCallerAtATime()
    {
        using var provider = new ServiceCollection().AddAsyncLock().BuildServiceProvider();
        var factory = provider.GetRequiredService<AsyncLockFactory>();
        var asyncLock = factory.Create<LockingTests>();
        Assert.Same(asyncLock, factory.Create<LockingTests>());
        Assert.NotSame(asyncLock, factory.Create<string>());

        var inside = 0;
        var most = 0;
        async Task<int> Enter()
        {
            // Tracks the peak number of callers inside. The lock is held across the 50 ms delay,
            // so three overlapping calls keep the peak at 1.
            most = Math.Max(most, Interlocked.Increment(ref inside));
            await Task.Delay(50);
            return Interlocked.Decrement(ref inside);
        }
        await Task.WhenAll(asyncLock.RunAsync(Enter), asyncLock.RunAsync(Enter), asyncLock.RunAsync(async () => await Enter()));
        Assert.Equal(1, most);

        await Assert.ThrowsAsync<InvalidOperationException>(() => asyncLock.RunAsync(() => throw new InvalidOperationException()));
        // A call after the throwing one still gets in, so the lock was released. The 5 s wait
        // fails the test instead of hanging it.
        Assert.Equal(0, await asyncLock.RunAsync(Enter).WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
