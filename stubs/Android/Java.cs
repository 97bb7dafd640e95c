// Stand-in for Android's Java interop types (Java.Lang, Java.IO, Java.Net, Java.Text): only the members the app calls.
using System;

namespace Java.Lang
{
    /// <summary>Base of the platform's objects; also wraps plain values stored as view tags.</summary>
    public class Object : IDisposable
    {
        public object Value { get; }
        public Object() { }
        public Object(object value) { Value = value; }
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
        public override string ToString() => Value?.ToString() ?? base.ToString();
        public static implicit operator Object(int v) => new Object(v);
        public static implicit operator Object(string v) => v == null ? null : new Object(v);
        public static implicit operator Object(bool v) => new Object(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.Value);
        public static explicit operator string(Object o) => o?.ToString();
        public static explicit operator bool(Object o) => Convert.ToBoolean(o.Value);
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public interface IRunnable { void Run(); }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = path; }
        public File(File dir, string name) { AbsolutePath = System.IO.Path.Combine(dir.AbsolutePath, name); }
        public string AbsolutePath { get; }
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        /// <summary>
        /// Always true here, while Java's mkdirs returns false when the folder already exists or
        /// cannot be made.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }
        public override string ToString() => AbsolutePath;
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        public URL(string spec) { Spec = spec; }
        public string Spec { get; }
    }
}

namespace Java.Text
{
    public class Normalizer : Java.Lang.Object { }
}
