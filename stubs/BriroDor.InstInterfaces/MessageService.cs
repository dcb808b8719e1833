// Stand-in for the host platform's instrument services: the message service that
// InstrumentServiceProvider hands out. It keeps the messages posted (newest last) and the status
// bits set, and removes them when cleared.
using System;
using System.Collections.Generic;

namespace BriroDor.InstInterfaces
{
    public class MessageService : IMessageService
    {
        public class Message
        {
            public string Kind;
            public object Code;
            public string Text;
            public override string ToString() { return Kind + " " + Code + ": " + Text; }
        }

        private readonly object _lock = new object();
        public List<Message> Messages { get; } = new List<Message>();
        public HashSet<object> StatusBits { get; } = new HashSet<object>();
        public string MessageLine { get; private set; }
        public event EventHandler PublishInputOverloadErrorChanged;

        private static string Text(object message, object detail)
        {
            string text = message is string s ? s : detail as string ?? message?.ToString();
            return text ?? "";
        }

        private void Post(string kind, object code, string text, bool unique = false)
        {
            lock (_lock)
            {
                if (unique && Messages.Exists(m => m.Kind == kind && Equals(m.Code, code) && m.Text == text)) return;
                Messages.Add(new Message { Kind = kind, Code = code, Text = text });
                MessageLine = text;
            }
        }

        private void Remove(string kind, string text)
        {
            lock (_lock)
            {
                Messages.RemoveAll(m => m.Kind == kind && (text == null || m.Text == text));
                if (text == null || MessageLine == text) MessageLine = null;
            }
        }

        public void PostErrorMsg(object code, object message = null, object detail = null) { Post("Error", code, Text(message, detail)); }
        public void PostErrorMsg(object code, object message, object detail, params object[] args)
        {
            string text = Text(message, detail);
            if (args != null && args.Length > 0 && text.IndexOf('{') >= 0) text = string.Format(System.Globalization.CultureInfo.InvariantCulture, text, args);
            Post("Error", code, text);
        }
        public void PostErrorMsgGuiOnly(object code, object message = null, object detail = null) { Post("Error", code, Text(message, detail)); }
        public void PostErrorMsgIfNotDuplicate(object code, object message = null, object detail = null) { Post("Error", code, Text(message, detail), true); }
        public void PostWarningMsg(object code, object message = null, object detail = null) { Post("Warning", code, Text(message, detail)); }
        public void PostWarningMsgGuiOnly(object code, object message = null, object detail = null) { Post("Warning", code, Text(message, detail)); }
        public void PostAdvisoryMsg(object message, object detail = null, object extra = null) { Post("Advisory", null, Text(message, detail)); }
        public void PostPopupAdvisoryMsg(object message, object detail = null, object extra = null) { Post("Popup", null, Text(message, detail)); }
        public void ClearAdvisoryMsg(object message, object detail = null, object extra = null) { Remove("Advisory", Text(message, detail)); }
        public void ClearPopupAdvisoryMsg(object message = null, object detail = null) { Remove("Popup", message == null ? null : Text(message, detail)); }
        public void ClearMsgLine() { lock (_lock) MessageLine = null; }

        public void SetStatusBit(Enum bit, object message = null, object detail = null) { SetBit(bit, message, detail); }
        public void SetStatusBit(global::BriroDor.Application.StatusBit bit, object message = null, object detail = null) { SetBit(bit, message, detail); }
        public void ClearStatusBit(Enum bit, object message = null, object detail = null) { ClearBit(bit); }
        public void ClearStatusBit(global::BriroDor.Application.StatusBit bit, object message = null, object detail = null) { ClearBit(bit); }

        private void SetBit(object bit, object message, object detail)
        {
            lock (_lock) StatusBits.Add(bit);
            if (message != null) Post("Status", bit, Text(message, detail));
        }

        private void ClearBit(object bit)
        {
            lock (_lock)
            {
                StatusBits.Remove(bit);
                Messages.RemoveAll(m => m.Kind == "Status" && Equals(m.Code, bit));
            }
        }

        public string GetMessageByStatusNumber(object code, System.Globalization.CultureInfo culture) { return GetMessageByStatusNumber(code); }
        public string GetMessageByStatusNumber(object code)
        {
            lock (_lock)
            {
                var m = Messages.FindLast(x => Equals(x.Code, code));
                return m?.Text;
            }
        }
    }
}
