using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using AgtVsaDataLib;
using System.Diagnostics;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Measurement messages for current measurements.
    /// This is essentially a private class with a public interface. It tracks
    /// the messages pushed on top of the VSA measurement's message stack.
    /// </summary>
    /// <remarks>Also tracks the current progress of a long measurement
    /// and supports the message interface used by MeasurementSuper
    /// to report messages and progress.
    /// </remarks>
    public class MeasMessageList : IMeasMessage
    {
        // Win32 interface for getting the message token.
        [DllImport("user32.dll", EntryPoint = "LoadString", CharSet = CharSet.Auto)]
        static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

        // stack of messages and their priorities assumes first is highest
        private class MeasMessage
        {
            public VsaMsgPriority Priority;
            public int MessageId;
            public int ResourceInst;
            public MeasMessage(VsaMsgPriority priority, int messageId, int resourceInst)
            {
                Priority = priority;
                MessageId = messageId;
                ResourceInst = resourceInst;
            }
        } // class
        List<MeasMessage> _messages = new List<MeasMessage>();
        private bool _isTopMessageChanged = true;

        private object _lock = new object();
        // method of progress reporting - makes message progress cell percent based
        private float _progress = -1.0F;
        private Stopwatch _lastProgressReset = new Stopwatch();
        private string _measurementPauseMessage = "";

        /// <summary>
        /// Add a message to the message list, sorting according to priority.
        /// </summary>
        /// <param name="priority">Priority is same as VSA AgtVsa priority.</param>
        /// <param name="msgId">Message ID in resources.</param>
        /// <param name="resInst">Message resource instance. Used to discriminate message ID's avoiding collisions.</param>
        public void Add(VsaMsgPriority priority, int msgId, int resInst)
        {
            lock (_lock)
            {
                for (int i = 0; i < _messages.Count; ++i)
                {
                    // The list stays ordered highest priority first; a new message goes ahead of
                    // existing ones with equal priority, so among equal priorities the newest is
                    // on top.
                    if (priority >= _messages[i].Priority)
                    {
                        _messages.Insert(i, new MeasMessage(priority, msgId, resInst));
                        // a new higher priority messages has been inserted,
                        // so update the message we display to the user
                        if (i == 0)
                            _isTopMessageChanged = true;
                        // Any change to the message list resets progress and restarts the progress
                        // timer.
                        Progress = -1.0F;
                        return;
                    }
                }

                // add new messages to the end of the list
                if (_messages.Count == 0)
                    _isTopMessageChanged = true;
                _messages.Add(new MeasMessage(priority, msgId, resInst));
                Progress = -1.0F;
            } // lock
        } // add
        /// <summary>
        /// Remove a message from the message list.
        /// </summary>
        /// <param name="priority">Message priority</param>
        /// <param name="messageId">Message ID</param>
        /// <param name="resourceInst">Resource instance. Used to discriminate message ID's avoiding collisions.</param>
        public void Remove(VsaMsgPriority priority, int messageId, int resourceInst)
        {
            lock (_lock)
            {
                for (int i = 0; i < _messages.Count; ++i)
                {
                    MeasMessage m = _messages[i];
                    // The list is ordered, so once a lower priority is reached no match can follow
                    // and the search stops.
                    if (priority > m.Priority)
                        return;

                    if (priority >= m.Priority
                     && messageId == m.MessageId
                     && resourceInst == m.ResourceInst)
                    {
                        if (i == 0)
                            _isTopMessageChanged = true;
                        _messages.RemoveAt(i);
                        Progress = -1.0F;
                        return;
                    }

                } // for
            } // lock
        } // remove

        /// <summary>
        /// Remove all messages from the message list and reset progress
        /// </summary>
        public void Reset()
        {
            lock (_lock)
            {
                _messages.Clear();
                Progress = -1.0F;
                _isTopMessageChanged = true;
            } // lock
        } // reset

        /// <summary>
        /// The message used to notify the user that the measurement is paused.
        /// </summary>
        public string MeasurementPauseMessage
        {
            get
            {
                lock (_lock)
                {
                    return _measurementPauseMessage;
                }
            }
            set
            {
                lock (_lock)
                {
                    _measurementPauseMessage = value;
                }
            }
        }

        /// <summary>
        /// Gets the string associated with the highest priority message present.
        /// </summary>
        /// <remarks>
        /// Also appends progress percentage information to the string based on
        /// the value of 'Progress'. 
        /// </remarks>
        public string TopMessage
        {	
            get
            {
                lock (_lock)
                {
                    _isTopMessageChanged = false;
                    if (_messages.Count == 0)
                    {
                        return "----- ----- -----";
                    }
                    else
                    {
                        // the first message in the list is the highest priority
                        MeasMessage m = _messages[0];
                        StringBuilder sb = new StringBuilder(255);
                        // The resource instance is used as a module handle; a zero length means
                        // the string was not found and gives the error text.
                        int len = LoadString(new IntPtr(m.ResourceInst), (uint)m.MessageId, sb, sb.Capacity + 1);
                        if (len == 0)
                        {
                            return "Error: Message not available";
                        }
                        if (_progress != -1.0f)
                        {
                            // The division is in whole seconds, so 2999 ms counts as 2 and does
                            // not yet pass the check below.
                            double progressTime = _lastProgressReset.ElapsedMilliseconds / 1000;
                            if (_progress != 0.0 && progressTime > 2)
                            {
                                // in order to show progress, more than 2 whole seconds have to have elapsed
                                if (_showedProgressOnce || _progress / progressTime < 0.2)
                                {
                                    // and the progress rate has to be slow enough,
                                    // unless progress has already been displayed

                                    if ((_progress < 1) || _showedProgressOnce)
                                    {
                                        sb.AppendFormat(" ({0:F0}%)", Math.Round((_progress * 100)));
                                        _showedProgressOnce = true;
                                    }
                                } // rate in range
                            } // meaningful interval
                        } // progress defined
                        return sb.ToString();
                    } // m_messages not empty
                } // lock
            }
        }

        private bool _showedProgressOnce;
        /// <summary>
        /// Test to see if the top message has changed
        /// </summary>
        public bool TopMsgChanged()
        {
            lock (_lock)
            {
                // return true if Add() or Remove() changed the top message
                return _isTopMessageChanged;
            }
        }

        /// <summary>
        /// Gets or sets the estimated progress for a long operation
        /// </summary>
        /// <remarks>
        /// Set this to -1.0 to disable the estimated progress bar. Set it to 0 - 1
        /// to show an estimated amount of progress.
        /// </remarks>
        public float Progress
        {
            get
            {
                lock (_lock)
                {
                    return _progress;
                }
            }
            set
            {
                lock (_lock)
                {
                    // Moving to -1 or going backwards restarts timing, so the display gate above
                    // starts fresh.
                    if (value == -1.0f || value < _progress)
                    {
                        // going back to -1 means starting over and going back in general also
                        _lastProgressReset.Restart();
                        _showedProgressOnce = false;
                    }

                    // once more than a short time interval has passed, set changed 
                    // true to get the message to display again
                    if (_lastProgressReset.ElapsedMilliseconds > 200)
                    {
                        _isTopMessageChanged = true;
                    }

                    _progress = value;
                } // lock
            }
        }
    }
}
