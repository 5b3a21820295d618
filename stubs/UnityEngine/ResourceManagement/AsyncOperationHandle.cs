// Stand-in for asynchronous load handles: done when the given check says so.
using System;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        private readonly Func<bool> _isDone;

        public AsyncOperationHandle(Func<bool> is_done) { _isDone = is_done; }

        // A default (invalid) handle counts as done, as in the engine.
        public bool IsDone => _isDone == null || _isDone();
    }
}
