// Stand-in for the host platform's services: MessageLogger (BriroDor.SystemInternal), the system log.
// Keeps the entries published (source text with %1.. filled from the arguments, the others after it, and their type) and writes them to the trace.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BriroDor.SystemInternal
{
    public class MessageLogger
    {
        public static MessageLogger Instance { get; } = new MessageLogger();
        readonly List<(EventLogEntryType Type, string Text)> _entries = new List<(EventLogEntryType, string)>();

        public IList<(EventLogEntryType Type, string Text)> Entries { get { lock (_entries) return _entries.ToArray(); } }

        public void Publish(string message, EventLogEntryType type, params string[] args)
        {
            var text = message ?? "";
            // An argument that the text does not name follows it (a caller's exception text).
            if (args != null) for (int i = 0; i < args.Length; i++) text = text.Contains("%" + (i + 1)) ? text.Replace("%" + (i + 1), args[i]) : text + ": " + args[i];
            lock (_entries) _entries.Add((type, text));
            Trace.WriteLine(text, type.ToString());
        }
        public void PublishException(Exception exception) => Publish(exception?.ToString(), EventLogEntryType.Error);
        public void PublishException(string message, Exception exception) => Publish(message + ": " + exception, EventLogEntryType.Error);
    }
}
