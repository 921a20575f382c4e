// Stand-in for Mono.Android's Java.IO.FilterInputStream: only a base for bound stream classes, which call Java themselves.
using System;
using Android.Runtime;

namespace Java.IO
{
    public class FilterInputStream : Java.Lang.Object
    {
        protected FilterInputStream(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Every member throws here, whereas Java.IO.FilterInputStream forwards to the wrapped Java
        /// stream.
        /// </summary>
        public virtual int Available() => throw new NotSupportedException();

        public virtual void Close() => throw new NotSupportedException();

        public virtual void Mark(int readlimit) => throw new NotSupportedException();

        public virtual bool MarkSupported() => throw new NotSupportedException();

        public virtual int Read() => throw new NotSupportedException();

        public virtual int Read(byte[] b) => throw new NotSupportedException();

        public virtual int Read(byte[] b, int off, int len) => throw new NotSupportedException();

        public virtual void Reset() => throw new NotSupportedException();

        public virtual long Skip(long n) => throw new NotSupportedException();
    }
}
