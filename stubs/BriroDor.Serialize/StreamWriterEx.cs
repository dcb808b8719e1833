// Stand-in for the host platform's data model: StreamWriterEx (BriroDor.Serialize), a file writer that records
// write failures in IsSucceeded instead of throwing them.
using System;
using System.IO;

namespace BriroDor.Serialize
{
    public class StreamWriterEx : StreamWriter
    {
        public StreamWriterEx(string path) : base(path) { }

        public bool IsSucceeded { get; private set; } = true;

        void Guard(Action write)
        {
            if (!IsSucceeded) return;
            try { write(); }
            catch (IOException) { IsSucceeded = false; }
            catch (UnauthorizedAccessException) { IsSucceeded = false; }
        }

        public override void Write(char value) => Guard(() => base.Write(value));
        public override void Write(string value) => Guard(() => base.Write(value));
        public override void Write(char[] buffer, int index, int count) => Guard(() => base.Write(buffer, index, count));
        public override void Flush() => Guard(() => base.Flush());
        public override void Close() { Guard(() => base.Flush()); try { base.Close(); } catch (IOException) { IsSucceeded = false; } }
    }
}
