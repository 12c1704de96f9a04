// Stand-in for Unity's Collections package: NativeArray as a plain array that Dispose releases.
using System;

namespace Unity.Collections
{
    public enum Allocator
    {
        Temp,
        TempJob,
    }

    public struct NativeArray<T> : IDisposable where T : struct
    {
        private T[] items;

        public NativeArray(T[] items, Allocator allocator)
        {
            this.items = items;
        }

        public int Length => items.Length;

        public T this[int index] => items[index];

        public void Dispose()
        {
            items = null;
        }
    }
}
