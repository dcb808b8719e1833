/*
 * Runs a minimal telnet client over a TCP socket. Connect opens the socket, Send writes ASCII
 * text, and Receive starts a chain of asynchronous reads in which each completed read is stripped
 * of telnet commands by Negotiate and the remaining text is raised through DataAvailable. Every
 * option the server offers or requests is refused, and any read failure or end of stream closes
 * both the stream and the client. After that, Disconnected is raised once.
 */
namespace De.Mud.Telnet
{
    using System;
    using System.Net.Sockets;
    using System.Text;
    using Net.Graphite.Telnet;

    /// <summary>
    /// A small telnet client over TCP. Connect opens the connection to Hostname:Port; Receive
    /// starts reading, and each block of text that arrives is handed to DataAvailable. Option
    /// negotiation is answered by refusing every option, so the session stays a plain network
    /// virtual terminal.
    /// </summary>
    public class TelnetWrapper
    {
        /// <summary>
        /// Telnet command bytes. IAC introduces every command, and a doubled IAC stands for a
        /// literal 255 data byte.
        /// </summary>
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;

        private TcpClient m_client;
        private NetworkStream m_stream;
        /// <summary>
        /// One buffer is shared by every read, so only one read may be outstanding at a time, which
        /// the m_reading guard in Receive ensures.
        /// </summary>
        private readonly byte[] m_buffer = new byte[4096];
        /// <summary>
        /// True while a read chain is running. Close resets it so that Receive can start again
        /// after a new Connect.
        /// </summary>
        private bool m_reading;

        public event DataAvailableEventHandler DataAvailable;
        public event DisconnectedEventHandler Disconnected;

        public string Hostname { get; set; }
        /// <summary>
        /// 23 is the standard telnet port.
        /// </summary>
        public int Port { get; set; } = 23;
        public string TerminalType { get; set; }
        public string CRLF { get { return "\r\n"; } }

        public bool Connected { get { return m_client != null && m_client.Connected; } }

        public void Connect()
        {
            // A new TcpClient is made on each call, so Connect after Close opens a fresh
            // connection.
            m_client = new TcpClient();
            m_client.Connect(Hostname, Port);
            m_stream = m_client.GetStream();
        }

        public void Send(string text)
        {
            if (m_stream == null)
                throw new InvalidOperationException("Not connected.");
            // Encoding.ASCII turns any character above 127 into '?'.
            byte[] data = Encoding.ASCII.GetBytes(text);
            m_stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Starts reading; reading goes on until the connection closes.
        /// </summary>
        public void Receive()
        {
            // A second call while reading is already running does nothing, which keeps the shared
            // buffer to a single read.
            if (m_stream == null || m_reading)
                return;
            m_reading = true;
            BeginRead();
        }

        private void BeginRead()
        {
            try
            {
                m_stream.BeginRead(m_buffer, 0, m_buffer.Length, OnRead, null);
            }
            catch (Exception)
            {
                // A failure to start a read is treated as the connection closing.
                OnClosed();
            }
        }

        private void OnRead(IAsyncResult ar)
        {
            int count;
            try
            {
                // EndRead returns 0 when the remote side has closed. An exception is treated the
                // same way.
                count = m_stream.EndRead(ar);
            }
            catch (Exception)
            {
                count = 0;
            }
            if (count <= 0)
            {
                OnClosed();
                return;
            }
            // A block made up only of commands yields empty text, and no event is raised for it.
            string text = Negotiate(m_buffer, count);
            if (text.Length > 0)
                DataAvailable?.Invoke(this, new DataAvailableEventArgs { Data = text });
            // Each block re-arms the next read only after it has been handled, so blocks are
            // delivered in order.
            BeginRead();
        }

        // Takes the telnet commands out of the received bytes, answers option requests, and
        // returns the text.
        private string Negotiate(byte[] buf, int count)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                // Ordinary bytes are cast straight to char, so byte 0xE9 becomes U+00E9.
                if (buf[i] != IAC)
                {
                    text.Append((char)buf[i]);
                    continue;
                }
                // A command cut off at the end of the block is dropped.
                if (++i >= count) break;
                byte cmd = buf[i];
                if (cmd == IAC)
                {
                    text.Append((char)IAC);
                }
                else if (cmd == DO || cmd == DONT || cmd == WILL || cmd == WONT)
                {
                    if (++i >= count) break;
                    // DO is answered with WONT and WILL with DONT. DONT and WONT need no answer,
                    // and their option byte is just consumed.
                    if (cmd == DO) Reply(WONT, buf[i]);
                    else if (cmd == WILL) Reply(DONT, buf[i]);
                }
                else if (cmd == SB)
                {
                    while (i + 1 < count && !(buf[i] == IAC && buf[i + 1] == SE)) i++;
                    // The scan stops on the IAC of IAC SE, and this step moves onto SE so the
                    // loop's own increment passes it. For example, for SB 24 1 IAC SE, the loop
                    // skips to IAC and then past SE.
                    i++;
                }
            }
            return text.ToString();
        }

        private void Reply(byte answer, byte option)
        {
            try
            {
                // A failed reply is ignored. A broken connection will show up on the next read.
                m_stream.Write(new byte[] { IAC, answer, option }, 0, 3);
            }
            catch (Exception)
            {
            }
        }

        private void OnClosed()
        {
            // Close clears m_client, so a second close finds it null and does not raise
            // Disconnected again.
            bool wasOpen = m_client != null;
            Close();
            if (wasOpen)
                Disconnected?.Invoke(this, EventArgs.Empty);
        }

        public void Close()
        {
            m_reading = false;
            // The stream is closed before the client that owns it.
            if (m_stream != null) m_stream.Close();
            if (m_client != null) m_client.Close();
            m_stream = null;
            m_client = null;
        }
    }
}
