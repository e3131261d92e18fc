// Stand-in for Java.Lang.Object and the Java.IO file classes of Mono.Android: plain .NET objects and
// System.IO files (the phone's storage is a folder of this machine, see Android.OS.Environment).
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string pathname)
        {
            path = pathname;
        }

        public File(File parent, string child)
        {
            path = System.IO.Path.Combine(parent.path, child);
        }

        public string AbsolutePath => System.IO.Path.GetFullPath(path);

        public string Path => path;

        /// <summary>
        /// Creates the last folder of the path only; false when it exists or its parent is missing.
        /// </summary>
        public bool Mkdir()
        {
            var parent = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            if (Exists() || !Directory.Exists(parent))
            {
                return false;
            }
            Directory.CreateDirectory(path);
            return true;
        }

        public bool Exists()
        {
            return System.IO.File.Exists(path) || Directory.Exists(path);
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
                return true;
            }
            if (Directory.Exists(path) && Directory.GetFileSystemEntries(path).Length == 0)
            {
                Directory.Delete(path);
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return path;
        }
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer);

        public Task WriteAsync(byte[] buffer)
        {
            return Task.Run(() => Write(buffer));
        }

        public virtual void Flush()
        {
        }

        public virtual void Close()
        {
        }
    }

    public class FileOutputStream : OutputStream
    {
        readonly FileStream stream;

        public FileOutputStream(File file)
        {
            stream = new FileStream(file.ToString(), FileMode.Create, FileAccess.Write);
        }

        public override void Write(byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        public override void Flush()
        {
            stream.Flush();
        }

        public override void Close()
        {
            stream.Dispose();
        }
    }
}
