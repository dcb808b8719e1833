using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace BriroDor.Measurements.VSA
{
    #region MeasEventMask class

    /// <summary>Handles a list of conditions and transitions.</summary>
    /// <remarks>
    /// Tracks a status flags word and runs masks on the word.
    /// The mask itself remembers the status flags and notices any time
    /// the status changes in any of "Set" or "Neg" transitions,
    /// as described below:
    /// 
    /// Set -- a bit is detected that was not previously set
    /// Neg -- a bit is detected that was not previously clear
    /// 
    /// Detected transitions that pass the event enable mask are queued
    /// and delivered to the subscribers of MaskedEvent.
    /// </remarks>
    public class MeasEventMask
    {
        private bool _isInNotify;
        private int _positiveTransitionMask; // positive transition ("Set")
        private int _negativeTransitionMask; // negative transition as a mask
        /// <summary>
        /// Defaults to all bits enabled, so only the two transition masks decide which changes are
        /// queued.
        /// </summary>
        private int _eventMask = -1;          // mask for "event" detection

        private int _status;   // previous status set
        private bool _isEnable;

        // multi-thread
        private object _lock = new object();
        private List<MeasEventMaskItem> _list = new List<MeasEventMaskItem>();

        private class MeasEventMaskItem
        {
            public int Event;
            public int Mask;

            public MeasEventMaskItem(int evt, int mask)
            {
                Event = evt;
                Mask = mask;
            }
        }

        /// <summary>Called when a set/neg event occurs for any masked bits.</summary>
        /// <remarks>Based on the settings in PositiveTransitionMask and NegativeTransitionMask.
        /// 
        /// Bits are tested for transitions as new status bits arrive, changing
        /// state on set/neg transitions as requested, and generating events.
        /// 
        /// The new status and the bit mask that generated the event
        /// are handed into the event.
        /// 
        /// When notification is requested from another thread, the events are
        /// fired on the thread of the synchronizing object passed to Notify.
        /// </remarks>
        public event Action<int, int> MaskedEvent;

        private void SetEnable()
        {
            // Detection is on only when an enabled bit has a transition selected; turning it off
            // drops any queued events.
            _isEnable = (_eventMask & (_positiveTransitionMask | _negativeTransitionMask)) != 0;
            if (!_isEnable)
            {
                _list.Clear();
            }
        } // SetEnable

        /// <summary>Gets or sets the positive transition mask.</summary>
        /// <value>The mask applied to Set events.</value>
        public int PositiveTransitionMask
        {
            get 
            {
                lock (_lock)
                {
                    return _positiveTransitionMask; 
                }
            } // get
            set 
            {
                lock (_lock)
                {
                    _positiveTransitionMask = value;
                    SetEnable();
                }
            } // set
        } // PositiveTransitionMask property

        /// <summary>Gets or sets the negative transition mask.</summary>
        /// <value>The mask applied to Neg events.</value>
        public int NegativeTransitionMask
        {
            get 
            { 
                lock (_lock)
                {
                    return _negativeTransitionMask; 
                }
            } // get
            set 
            { 
                lock (_lock)
                {
                    _negativeTransitionMask = value;
                    SetEnable();
                }
            } // set
        } // NegativeTransitionMask property

        /// <summary>Gets or sets the event enable mask.</summary>
        /// <value>The mask applied to which events will fire.</value>
        public int EventEnableMask
        {
            get 
            {  
                lock (_lock)
                {
                    return _eventMask; 
                }
            } // get
            set 
            { 
                lock (_lock)
                {
                    _eventMask = value; 
                    SetEnable();
                }
            } // set
        } // EventEnableMask property

        /// <summary>Gets or sets the current event status mask.</summary>
        /// <remarks>This status can be externally set to influence Set events</remarks>
        /// <value>The mask containing events that are set.</value>
        public int Status
        {
            get 
            {
                lock (_lock)
                {
                    return _status;
                }
            }
            set 
            {
                lock (_lock)
                {
                    _status = value;
                }
            }
        } // Status property


        /// <summary>Look for all transitions (Set, Neg) and queue any resulting event.</summary>
        /// <returns>True if any event is pending.</returns>
        /// <remarks>
        /// This is strictly an internal method.
        /// It looks for positive and negatives transitions and queues an event
        /// when any of them passes the event enable mask.
        /// </remarks>
        public bool AddNewStatus(int newStatus)
        {
            lock (_lock)
            {
                bool isPendingEvent = (_list.Count > 0);

                if (!_isEnable)
                {
                    _status = newStatus;
                    return isPendingEvent;
                }

                // Rising edges are bits clear in the old status and set in the new one, filtered
                // by the positive mask; old 0b0101 and new 0b0110 give a rising 0b0010 and a
                // falling 0b0001.
                int set = (~_status) & newStatus & _positiveTransitionMask;
                int neg = (_status) & (~newStatus) & _negativeTransitionMask;
                int evt = _eventMask & (set | neg);

                // The status is stored even when no event is queued, so the next call compares
                // against this value.
                _status = newStatus;

                if (evt == 0)
                {
                    return isPendingEvent; // new status, nothing interesting
                }

                MeasEventMaskItem item = new MeasEventMaskItem(newStatus, evt);
                _list.Add(item);
                return true;
            } // lock
        } // AddNewStatus

        public void Notify(ISynchronizeInvoke uiSync)
        {
            lock (_lock)
            {
                if (_list.Count == 0)
                {
                    if (!uiSync.InvokeRequired)
                        _isInNotify = false;
                    return;
                }
                // When the caller is off the UI thread, delivery is re-posted to the UI thread;
                // _isInNotify ensures only one such post is pending at a time.
                if (uiSync.InvokeRequired)
                {
                    if (_isInNotify)
                        return;

                    _isInNotify = true;
                    uiSync.BeginInvoke(new Action<ISynchronizeInvoke>(Notify), new object[] { uiSync });
                    return;
                }
            }

            // This is reached only on the UI thread or when no sync is needed; the lock is
            // released so handlers can call back into this object.
            _isInNotify = true;
            while (true)
            {
                MeasEventMaskItem item;
                lock (_lock)
                {
                    if (_list.Count == 0)
                    {
                        _isInNotify = false;
                        break;
                    }
                    item = _list[0];
                    // Events are delivered oldest first, one item at a time.
                    _list.RemoveAt(0);
                }

                if (MaskedEvent != null)
                {
                    try
                    {
                        // A handler exception is swallowed so the remaining queued events are
                        // still delivered.
                        MaskedEvent(item.Event, item.Mask);
                    }
                    catch
                    {
                    }
                }
            }
        }
    } //  MeasEventMask class
    #endregion
}
