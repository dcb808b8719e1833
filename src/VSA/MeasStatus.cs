using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace BriroDor.Measurements.VSA
{
    /// <summary>API for handling conditions strip and detect events.</summary>
    /// <remarks>Usage is described in MeasCore/MeasStatus.cs, but the just of it is
    /// to set the 'Condition' property, and if you want only to be informed about 
    /// certain transitions and/or bits set use the GetEventMask() function
    /// to obtain a MeasEventMask object. However you may also want to call AddEventMask
    /// or call GetEventMask followed by AddEventMask with an externally constructed
    /// MeasEventMask object.</remarks>
    public class MeasStatus : AgtVsaDataLib.IStatusWriter
    {
        private int _status;       // FIRST: current status conditions 
        private ISynchronizeInvoke _uiSync = null;

        private object _lock = new object();
        // SECOND: any 'event condition masks' hooked up

        private List<MeasEventMask> _list = new List<MeasEventMask>();  
        private bool[] _isNotify = new bool[0];

        /// <summary>Sets conditions bits FIRST, then clears bits (AgtVsaDataLib.IStatusWriter).</summary>
        /// <param name="nSetBits">Bits to be set</param>
        /// <param name="nClearBits">Bits to be cleared</param>
        public void ChangeStatusBits(int nSetBits, int nClearBits)
        {
            lock (_lock)
            {
                // Bits are set before bits are cleared, so a bit present in both arguments ends up
                // clear.
                _status |= nSetBits;
                _status &= ~nClearBits;
                Notify();
            } // lock
        } // ChangeStatusBits

        /// <summary>Sets the Condition status (AgtVsaDataLib.IStatusWriter).</summary>
        /// <remarks>
        /// There are no bits cleared, use ChangeStatusBits instead of assigning Condition
        /// to direct the transition detection so that fewer 'non-events' get through.
        /// </remarks>
        public int Condition
        {
            get
            {
                // Read without the lock, so a reader may see a value that is being changed at the
                // same moment.
                return _status; 
            }
            set
            {
                lock (_lock)
                {
                    _status = value;
                    Notify();
                }
            } // set
        }
        /// <summary>Used to get the status after an optional timeout (AgtVsaDataLib.IStatusWriter).</summary>
        public int get_ConditionTimeout(int msTimeout)
        {
            // The timeout is ignored and the current condition is returned at once.
            return Condition;
        }

        /// <summary>Get a bit in the 'Condition' variable (AgtVsaDataLib.IStatusWriter).</summary>
        public bool get_Bit(int nBitMask)
        {
            return Bit(nBitMask);
        } // get Bit

        /// <summary>Set a bit in the 'Condition' variable (AgtVsaDataLib.IStatusWriter).</summary>
        public void set_Bit(int nBitMask, bool newVal)
        {
            Bit(nBitMask, newVal);
        } // set Bit

        /// <summary>Get a bit in the 'Condition' variable.</summary>
        public bool Bit(int bitMask)
        {
            return ((_status & bitMask) != 0);
        }

        /// <summary>Set a bit in the 'Condition' variable</summary>
        public void Bit(int bitMask, bool value)
        {
            lock (_lock)
            {
                _status = ((_status & ~bitMask) | (value? bitMask: 0));
                Notify();
            }
        }

        /// <summary>Get and add an event mask.</summary>
        /// <returns>returns a new event mask</returns>
        public MeasEventMask GetEventMask()
        {
            MeasEventMask result = new MeasEventMask();
            AddEventMask(result);
            return result;
        }

        /// <summary>Like GetEventMask, but uses an existing mask.</summary>
        /// <param name="evtMask">Already constructed event mask.</param>
        public void AddEventMask(MeasEventMask evtMask)
        {
            lock (_lock)
            {
                if (_list.Contains(evtMask)) return;
                _list.Add(evtMask);
                bool[] isNotify = new bool[_list.Count];
                // _isNotify always has the old list size, so the loop leaves one existing flag
                // uncopied; the new mask's slot starts false.
                for (int i = 0; i < _isNotify.Length-1; i++)
                {
                    isNotify[i] = _isNotify[i];
                }
                isNotify[isNotify.Length-1] = false; // the new guy will be set accordingly by compare in notify
                _isNotify = isNotify;
                // also keep the flags synchronized so we don't get a transition notify
                evtMask.Status = _status;
            }
        }

        /// <summary>Force detach of this event mask to this object.</summary>
        public void DropEventMask(MeasEventMask evtMask)
        {
            RemoveEventMask(evtMask);
        }

        /// <summary>Like DropEventMask, but better naming paradigm</summary>
        public void RemoveEventMask(MeasEventMask evtMask)
        {
            lock (_lock)
            {
                if (!_list.Contains(evtMask)) return;
                _list.Remove(evtMask);
                bool[] isNotify = new bool[_list.Count];
                // Flags are copied by position, so after removing an entry from the middle they
                // may belong to different masks; only flags that are still pending matter.
                for (int i = 0; i < isNotify.Length-1; i++)
                {
                    isNotify[i] = _isNotify[i];
                }
                _isNotify = isNotify;
            }
        }

        public ISynchronizeInvoke UISync
        {
            get { return _uiSync; }
            set { _uiSync = value; }
        }

        private void Notify()
        {
            lock (_lock)
            {
                if (_list.Count == 0)
                    return;

                bool isPendingNotify = false;
                for (int i = 0; i < _list.Count; ++i)
                {
                    // Each mask gets the new status; the assignment records which masks now have
                    // queued events.
                    if (_isNotify[i] = _list[i].AddNewStatus(_status))
                    {
                        isPendingNotify = true;
                    }
                } // for all masks

                // we do not expect or want to send a notify event if nothing
                // interesting happened in our masks
                if (!isPendingNotify)
                    return;
            } // lock

            //  we don't need to keep the lock while we call out and this
            //  avoids deadlocks
            for (int i = 0; ; ++i)
            {
                MeasEventMask evt = null;
                lock (_lock)
                {
                    if (i >= _isNotify.Length)
                        break;
                    if (!_isNotify[i])
                        continue;
                    evt = _list[i];
                    _isNotify[i] = false;
                }

                if (evt != null)
                    evt.Notify(UISync);
            }

        } // notify
    } // MeasStatus
}
