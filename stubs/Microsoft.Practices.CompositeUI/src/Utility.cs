// Stand-in for Microsoft.Practices.CompositeUI.Utility (CAB), written from the project's callers: DataEventArgs<T>.
using System;

namespace Microsoft.Practices.CompositeUI.Utility
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }
}
