// Stand-in for Mono.Android's Java.IO: File over System.IO, FileWriter/BufferedWriter over a
// StreamWriter, and the Java I/O exceptions (which are .NET IOExceptions' siblings).
using System;
using System.IO;

namespace Java.IO
{
    /// <summary>
    /// A path, as java.io.File, backed by System.IO.
    /// </summary>
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string path)
        {
            // A null path becomes empty here, where java.io.File throws NullPointerException.
            this.path = path ?? "";
        }

        public File(string parent, string child)
        {
            // Path.Combine drops the parent when the child is rooted, so a child of "/b" gives
            // "/b" here, while java.io.File joins the two.
            path = parent == null ? child : System.IO.Path.Combine(parent, child);
        }

        public File(File parent, string child) : this(parent == null ? null : parent.path, child)
        {
        }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(path); }
        }

        public string Path
        {
            get { return path; }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(path.TrimEnd('/')); }
        }

        public bool Exists()
        {
            return System.IO.File.Exists(path) || Directory.Exists(path);
        }

        public long Length()
        {
            return System.IO.File.Exists(path) ? new FileInfo(path).Length : 0;
        }

        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            string dir = System.IO.Path.GetDirectoryName(AbsolutePath);
            if (!Directory.Exists(dir))
                throw new IOException("No such directory: " + dir);
            using (System.IO.File.Create(path))
            {
            }
            return true;
        }

        public bool Mkdir()
        {
            if (Exists())
                return false;
            // Directory.CreateDirectory also makes missing parents, so Mkdir succeeds here where
            // java.io.File.mkdir returns false.
            Directory.CreateDirectory(path);
            return true;
        }

        public bool Mkdirs()
        {
            return Mkdir();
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

        public bool RenameTo(File dest)
        {
            try
            {
                if (System.IO.File.Exists(path))
                    System.IO.File.Move(path, dest.path, true);
                else if (Directory.Exists(path))
                    Directory.Move(path, dest.path);
                else
                    return false;
                return true;
            }
            catch (System.IO.IOException)
            {
                // Only IOException becomes false; an UnauthorizedAccessException from the move
                // propagates, while java.io.File.renameTo returns false.
                return false;
            }
        }

        /// <summary>
        /// Names of the entries of this directory, or null when it is not a directory.
        /// </summary>
        public string[] List()
        {
            if (!Directory.Exists(path))
                return null;
            string[] entries = Directory.GetFileSystemEntries(path);
            for (int i = 0; i < entries.Length; i++)
                entries[i] = System.IO.Path.GetFileName(entries[i]);
            return entries;
        }

        public override string ToString()
        {
            return path;
        }
    }

    /// <summary>
    /// Stand-in for java.io.IOException.
    /// </summary>
    public class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException()
        {
        }

        public FileNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Stand-in for java.io.Writer.
    /// </summary>
    public abstract class Writer : Java.Lang.Object
    {
        public abstract void Write(string text);

        public abstract void Close();

        public virtual void Flush()
        {
        }
    }

    /// <summary>
    /// Writes text to a file, appending when asked.
    /// </summary>
    public class FileWriter : Writer
    {
        readonly StreamWriter writer;

        public FileWriter(File file, bool append)
        {
            writer = new StreamWriter(file.AbsolutePath, append);
        }

        public FileWriter(File file) : this(file, false)
        {
        }

        public FileWriter(string path, bool append) : this(new File(path), append)
        {
        }

        public override void Write(string text)
        {
            writer.Write(text);
        }

        public override void Flush()
        {
            writer.Flush();
        }

        public override void Close()
        {
            writer.Dispose();
        }
    }

    public class BufferedWriter : Writer
    {
        readonly Writer inner;

        public BufferedWriter(Writer inner)
        {
            this.inner = inner;
        }

        public override void Write(string text)
        {
            // Each write goes straight to the inner writer; unlike java.io.BufferedWriter, nothing
            // is buffered.
            inner.Write(text);
        }

        public void NewLine()
        {
            inner.Write("\n");
        }

        public override void Flush()
        {
            inner.Flush();
        }

        public override void Close()
        {
            inner.Close();
        }
    }
}
