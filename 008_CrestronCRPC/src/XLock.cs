using System;
using System.Threading;

namespace Crestron.CRPC
{
    /// <summary>
    /// The object an XLock takes. The same thread may take it again while it holds it.
    /// </summary>
    public class XLockObject
    {
    }

    /// <summary>
    /// Holds an XLockObject from construction until Dispose, for use as using (new XLock(x)).
    /// </summary>
    public sealed class XLock : IDisposable
    {
        private readonly XLockObject _lock;

        public XLock(XLockObject lockObject)
        {
            _lock = lockObject;
            Monitor.Enter(_lock);
        }

        public void Dispose()
        {
            Monitor.Exit(_lock);
        }
    }
}
