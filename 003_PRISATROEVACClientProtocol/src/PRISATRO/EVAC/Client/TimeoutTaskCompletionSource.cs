/*
 * Extends TaskCompletionSource so a pending task cancels itself after a delay, unless a result is
 * set first.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace PRISATRO.EVAC.Client
{
    public class TimeoutTaskCompletionSource<T> : TaskCompletionSource<T>
    {
        /// <summary>
        /// 设置超时时间
        /// </summary>
        /// <param name="millisecondsDelay"></param>
        public void SetTimeout(int millisecondsDelay)
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            // TrySetCanceled has no effect once the task has finished, so a late timer leaves an
            // earlier result in place.
            cts.Token.Register(() => { this.TrySetCanceled(); });
            cts.CancelAfter(millisecondsDelay);
        }

        public void SetTimeout(TimeSpan delay)
        {
            long millisecondsDelay = (long)delay.TotalMilliseconds;
            // Mirrors the range CancelAfter accepts, where -1 means never cancel; for example, 2.5
            // s becomes 2500 ms.
            if (millisecondsDelay < -1L || millisecondsDelay > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("delay");
            }
            SetTimeout((int)millisecondsDelay);
        }
    }
}
