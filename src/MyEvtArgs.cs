/*
 * Carries one value of any type as event data, fixed at construction.
 */
using System;

namespace FileWatcher
{
    public class MyEvtArgs<T> : EventArgs
    {
        public T Value { get; private set; }
        public MyEvtArgs(T value)
        {
            Value = value;
        }
    }
}
