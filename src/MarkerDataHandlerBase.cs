/*
 * Keeps each marker's on/off state, type (Normal, Delta or Null), reference marker, trace and
 * absolute X position consistent inside a shared data dictionary as single parameters change. The
 * base class registers change and touch handlers on the parameter arrays through an event
 * connection manager. Each handler finds its marker by locating the sender in its array, then
 * writes to related arrays, and those writes can set off further handlers. For example, switching
 * a marker off sets its type to Null, and setting a type to Normal switches the marker on. The
 * handlers are disconnected while a preset or recall rewrites the dictionary and reconnected
 * afterwards. Initialize must run after construction for any of this to happen. The spectrum
 * subclass maps absolute X frequencies to trace sample indices to read Y values and applies a
 * frequency offset when the dictionary defines one. Static helpers search float traces for maxima,
 * minima and local peaks inside offset windows of a backing array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Serialize;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Marker numbers held in SelectedMarker and ReferenceTo are 1-based while the parameter arrays
    /// are 0-based, which is why the code subtracts or adds 1 whenever it moves between them.
    /// </summary>
    public abstract class MarkerDataHandlerBase : ICommonMarkerDataHandler
    {
        #region fields

        /// <summary>
        /// Every property below looks its parameter up in this dictionary on each access rather
        /// than caching it.
        /// </summary>
        protected IDataDictionary _dataDictionary;
        /// <summary>
        /// Upper bound for every loop over markers; each marker array is indexed from 0 up to this
        /// count minus 1.
        /// </summary>
        protected int _numOfMarkers;
        /// <summary>
        /// Holds the handler registrations so they can be disconnected and reconnected as a group
        /// around preset and recall.
        /// </summary>
        protected EventConnectionManager _eventConnectionManager;
        /// <summary>
        /// Used only to post the settings-conflict error when a marker is made to reference itself.
        /// </summary>
        protected IMessageService _messageService;

        #endregion fields

        #region common properties

        
        /// <summary>
        /// Absolute X of each marker, the position actually used for Y lookups; it is set to 0 when
        /// a marker is turned off.
        /// </summary>
        protected IDoubleParameterArray MarkerAbsXArray
        {
            get {return this._dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX"); }
        }
        protected IParameterArray MarkerYDataArray
        {
            get { return this._dataDictionary.SafeGet<IParameterArray>("MarkerYValue"); }
        }
        /// <summary>
        /// X value as entered; for a Delta marker it is an offset added to the reference marker's
        /// absolute X.
        /// </summary>
        protected IDoubleParameterArray MarkerXDataArray
        {
            get { return this._dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue"); }
        }
        /// <summary>
        /// Sample-index form of the X position, turned into an absolute X by MarkerAbsXFromXIndex.
        /// </summary>
        protected IDoubleParameterArray MarkerXIndexDataArray
        {
            get { return this._dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition"); }
        }
        protected IBooleanParameterArray MarkerStateDataArray
        {
            get { return this._dataDictionary.SafeGet<IBooleanParameterArray>("MarkerState"); }
        }
        protected IEnumParameterArray MarkerTypeDataArray
        {
            get { return this._dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum"); }
        }
        protected IEnumParameterArray MarkerTraceDataArray
        {
            get { return this._dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"); }
        }
        /// <summary>
        /// For each marker, the 1-based number of the marker it is measured against when it is a
        /// Delta.
        /// </summary>
        protected IIntParameterArray MarkerRefDataArray
        {
            get {return this._dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo"); }
        }
        /// <summary>
        /// Checked against null before use in SetMarkerAbsXPosition; the cast to object there
        /// avoids any overloaded equality operator.
        /// </summary>
        protected IBooleanParameter MarkerCoupling
        {
            get { return this._dataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers"); }
        }
        protected IIntParameter SelectedMarker
        {
            get { return this._dataDictionary.SafeGet<IIntParameter>("SelectedMarker"); }
        }

        #endregion common properties

        /// <summary>
        /// Only stores state; no handlers are hooked until Initialize is called.
        /// </summary>
        protected MarkerDataHandlerBase(int markerCount, IDataDictionary dic)
        {
            this._dataDictionary = dic;
            this._numOfMarkers = markerCount;
            this._eventConnectionManager = new EventConnectionManager(false, true);
            this._messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// InitializeLocal runs first so that subclasses resolve their own parameters, such as the
        /// spectrum trace array, before any handler can fire.
        /// </summary>
        public void Initialize()
        {
            this.InitializeLocal();
            this.InitializeEvents();
        }

        /// <summary>
        /// Returns null for a null or unknown key instead of passing it to SafeGet.
        /// </summary>
        protected TOut NullableSafeGet<TOut>(string key) where TOut : class
        {
            if (key != null && this._dataDictionary.Contains(key))
            {
                return this._dataDictionary.SafeGet<TOut>(key);
            }
            return default(TOut);
        }

        protected virtual void InitializeLocal() { }

        /// <summary>
        /// X value and X index route both change and touch events to one handler, so re-entering
        /// the same value still recomputes the absolute X. State and type touches only reselect the
        /// marker, and the reference array reacts only to changes. The save/recall events are
        /// subscribed directly rather than through the manager, so they stay connected while the
        /// manager's handlers are disconnected.
        /// </summary>
        protected virtual void InitializeEvents()
        {
            this._eventConnectionManager.Add(this.MarkerXDataArray, MarkerXDataTouchedOrChanged);
            this._eventConnectionManager.AddToDataTouched(this.MarkerXDataArray, MarkerXDataTouchedOrChanged);
            this._eventConnectionManager.Add(this.MarkerXIndexDataArray, MarkerXIndexDataTouchedOrChanged);
            this._eventConnectionManager.AddToDataTouched(this.MarkerXIndexDataArray, MarkerXIndexDataTouchedOrChanged);
            this._eventConnectionManager.Add(this.MarkerStateDataArray, MarkerStateValueChanged);
            this._eventConnectionManager.AddToDataTouched(this.MarkerStateDataArray, MarkerStateDataTouched);
            this._eventConnectionManager.Add(this.MarkerTypeDataArray, MarkerTypeValueChanged);
            this._eventConnectionManager.AddToDataTouched(this.MarkerTypeDataArray, MarkerTypeDataTouched);
            this._eventConnectionManager.Add(this.MarkerRefDataArray, MarkerRefDataValueChanged);
            ((ISaveRecallable)this._dataDictionary).Recalling += this.OnRecalling;
            ((ISaveRecallable)this._dataDictionary).Recalled += this.OnRecalled;
            ((ISaveRecallable)this._dataDictionary).Presetting += this.OnPresetting;
            ((ISaveRecallable)this._dataDictionary).Presetted += this.OnPresetted;
        }

        private void OnPresetting(object sender, EventArgs e)
        {
            this._eventConnectionManager.DisconnectEvents();
        }
        
        private void OnPresetted(object sender, EventArgs e)
        {
            this._eventConnectionManager.ConnectEvents();
        }

        /// <summary>
        /// Each marker type is reset to its preset value before the recall writes the stored ones;
        /// because the handlers are already disconnected, this reset does not switch markers off or
        /// demote delta markers.
        /// </summary>
        private void OnRecalling(object sender, EventArgs e)
        {
            this._eventConnectionManager.DisconnectEvents();
            for (int i = 0; i < this._numOfMarkers; i++)
            {
                this.MarkerTypeDataArray[i].Preset();
            }
        }

        /// <summary>
        /// The selection is read before reconnecting and written back afterwards, so the recalled
        /// selected marker remains even if reconnecting changes it.
        /// </summary>
        private void OnRecalled(object sender, EventArgs e)
        {
            int selMarker = SelectedMarker.Value;
            this._eventConnectionManager.ConnectEvents();
            SelectedMarker.Value = selMarker;
        }

        /// <summary>
        /// With handlers connected, each false runs MarkerStateValueChanged, which sets the type to
        /// Null, zeroes the absolute X and demotes delta markers that pointed at that marker.
        /// </summary>
        public virtual void MarkerAllOff()
        {
            for(int i = 0; i < this._numOfMarkers; i++)
            {
                this.MarkerStateDataArray[i].Value = false;
            }
        }

        /// <summary>
        /// SelectedMarker is 1-based. The type change runs MarkerTypeValueChanged, which switches
        /// the marker and its reference on.
        /// </summary>
        public virtual void MarkerZeroDelta()
        {
            // Change the type of the selected marker to be Delta
            int selMarkerIndex = this.GetSelectedMarker() - 1;
            IEnumParameter ep = this.MarkerTypeDataArray[selMarkerIndex];
            ep.Value = MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>
        /// Stops at the first marker found on; returns false when the marker count is 0.
        /// </summary>
        public bool IsAnyMarkerOn
        {
            get
            {
                for (int i = 0; i < this._numOfMarkers; i++ )
                {
                    if (this.GetMarkerState(i))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Off markers are ignored. For a Delta, the entered value is added to the reference's
        /// absolute X: with the reference at 1.000 GHz and an entered value of 10 MHz, the absolute
        /// X becomes 1.010 GHz. If the reference is off, its position reads as NaN, so the result
        /// is NaN. Coupling applies because the two-argument setter is used.
        /// </summary>
        protected virtual void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = this.MarkerXDataArray.FindIndex(sender);
            if (this.GetMarkerState(index))
            {
                if (this.GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int refIndex = this.GetMarkerReference(index) - 1; 
                    this.SetMarkerAbsXPosition(index, this.GetMarkerAbsXPosition(refIndex) + this.MarkerXDataArray[index].Value);
                }
                else
                {
                    this.SetMarkerAbsXPosition(index, this.MarkerXDataArray[index].Value);
                }
            }
        }

        /// <summary>
        /// A NaN index or a NaN conversion result leaves the position unchanged. The base
        /// conversion returns 0.0, so only subclasses give a real mapping.
        /// </summary>
        protected virtual void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = this.MarkerXIndexDataArray.FindIndex(sender);
            if (this.GetMarkerState(index) && !double.IsNaN(this.MarkerXIndexDataArray[index].Value))
            {
                double value = this.MarkerAbsXFromXIndex(index, this.MarkerXIndexDataArray[index].Value);
                if (!double.IsNaN(value)) this.SetMarkerAbsXPosition(index, value);
            }
        }

        /// <summary>
        /// An absolute X of 0 is treated as never positioned, matching the reset to 0 below, so a
        /// newly enabled marker is placed at the default position without moving coupled markers.
        /// </summary>
        protected virtual void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = this.MarkerStateDataArray.FindIndex(sender);
            if (this.GetMarkerState(index))
            {
                this.SelectedMarker.Value = index + 1;
                // if null, make normal
                if (this.GetMarkerType(index) == MarkerDepInfos.MarkerType.Null)
                {
                    // This assignment runs MarkerTypeValueChanged, which sets the state to true
                    // again; since it is already true, no further state change follows.
                    this.MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Normal;
                }

                if (this.MarkerAbsXArray[index].Value == 0)
                {
                    this.SetMarkerAbsXPosition(index, this.MarkerDefaultPosition(), true);
                }
                
            }
            else
            {
                //Set the type to NULL and clear the X in dictionary
                this.MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Null;
                // Written straight to the array, so coupling and any frequency offset in an
                // override are bypassed.
                this.MarkerAbsXArray[index].Value = 0;
                // Check if any Delta marker is related to this marker
                for (int i = 0; i < this._numOfMarkers; i++)
                {
                    // Example: turning marker 3 off while marker 1 is a Delta referencing 3 makes
                    // marker 1 Normal, so no delta is left pointing at an off marker.
                    if (this.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta && this.GetMarkerReference(i) == index + 1)
                    {
                        // Turn this Delta marker to a normal one
                        this.MarkerTypeDataArray[i].Value = MarkerDepInfos.MarkerType.Normal;
                    }
                }
                
            }
        }

        protected virtual void MarkerStateDataTouched(object sender, EventArgs args)
        {
            int index = this.MarkerStateDataArray.FindIndex(sender);
            if (this.GetMarkerState(index))
            {
                this.SelectedMarker.Value = index + 1;
            }

        }

        /// <summary>
        /// Null switches the marker off. Normal and Delta switch it on, set the X display name and
        /// select it. A Delta also makes sure its reference is on: an off reference becomes Normal,
        /// takes the delta's trace and, if it sits at the default position, is moved onto the
        /// delta's absolute X without coupling.
        /// </summary>
        protected virtual void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            int index = this.MarkerTypeDataArray.FindIndex(sender);
            if (this.MarkerTypeDataArray[index].Value.Equals(MarkerDepInfos.MarkerType.Null))
            {
                this.MarkerStateDataArray[index].Value = false;
            }
            else if (this.MarkerTypeDataArray[index].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                this.MarkerStateDataArray[index].Value = true;
                this.MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetNormalMarkerDisplayName(index);
                this.SelectedMarker.Value = index + 1;
            }
            else if (this.MarkerTypeDataArray[index].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                this.MarkerStateDataArray[index].Value = true;
                this.MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(index);
                int refMarker = this.GetMarkerReference(index) - 1;
                if (!this.MarkerStateDataArray[refMarker].Value)
                {
                    this.MarkerTypeDataArray[refMarker].Value = MarkerDepInfos.MarkerType.Normal;
                    this.MarkerStateDataArray[refMarker].Value = true;
                    this.MarkerTraceDataArray[refMarker].Value = this.MarkerTraceDataArray[index].Value;

                    if (this.GetMarkerAbsXPosition(refMarker) == this.MarkerDefaultPosition())
                    {
                        this.SetMarkerAbsXPosition(refMarker, this.GetMarkerAbsXPosition(index), true);
                    }
                }
                this.SelectedMarker.Value = index + 1;
            }
        }

        /// <summary>
        /// Setting Delta again on a marker that is already Delta, detected through PreviousValue,
        /// moves its reference onto it; touching a Null marker does nothing.
        /// </summary>
        protected virtual void MarkerTypeDataTouched(object sender, EventArgs args)
        {
            int index = this.MarkerTypeDataArray.FindIndex(sender);
            if (!this.MarkerTypeDataArray[index].Value.Equals(MarkerDepInfos.MarkerType.Null))
            {
                this.SelectedMarker.Value = index + 1;
                if (this.MarkerTypeDataArray[index].Value.Equals(MarkerDepInfos.MarkerType.Delta) && 
                    this.MarkerTypeDataArray[index].PreviousValue.Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    this.MoveRefMarkers(index);
                }
            }
        }

        
        /// <summary>
        /// Unlike the Delta branch of MarkerTypeValueChanged, this always copies the trace and
        /// always moves the reference to the delta's absolute X, whether or not the reference was
        /// already on or at the default position.
        /// </summary>
        private void MoveRefMarkers(int index)
        {
            this.MarkerStateDataArray[index].Value = true;
            this.MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(index);
            int refMarker = this.GetMarkerReference(index) - 1;
            if (!this.MarkerStateDataArray[refMarker].Value)
            {
                this.MarkerTypeDataArray[refMarker].Value = MarkerDepInfos.MarkerType.Normal;
                this.MarkerStateDataArray[refMarker].Value = true;
            }
            this.MarkerTraceDataArray[refMarker].Value = this.MarkerTraceDataArray[index].Value;
            this.SetMarkerAbsXPosition(refMarker, this.GetMarkerAbsXPosition(index), true);
        }

        /// <summary>
        /// A marker referencing itself is rejected: the error is posted and the previous reference
        /// is restored, which is itself a value change that reaches this handler again. Otherwise,
        /// when this marker is on and the new reference is off, the reference is switched on as
        /// Normal and placed as in MarkerTypeValueChanged. This happens whatever this marker's type
        /// is. Example: with marker 1 on, setting its reference to 3 while 3 is off switches 3 on.
        /// </summary>
        protected virtual void MarkerRefDataValueChanged(object sender, EventArgs args)
        {
            int index = this.MarkerRefDataArray.FindIndex(sender);
            int refIndex = this.MarkerRefDataArray[index].Value - 1;
            if (index == refIndex)
            {
                this._messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, CommonResources.MarkerDeltaDiffMarkerError);
                this.MarkerRefDataArray[index].Value = this.MarkerRefDataArray[index].PreviousValue;
                return;
            }
            if (this.MarkerStateDataArray[index].Value && !this.MarkerStateDataArray[refIndex].Value)
            { 
                this.MarkerTypeDataArray[refIndex].Value = MarkerDepInfos.MarkerType.Normal;
                this.MarkerStateDataArray[refIndex].Value = true;
                this.MarkerTraceDataArray[refIndex].Value = this.MarkerTraceDataArray[index].Value;

                if (this.GetMarkerAbsXPosition(refIndex) == this.MarkerDefaultPosition())
                {
                    this.SetMarkerAbsXPosition(refIndex, this.GetMarkerAbsXPosition(index), true);
                }
                this.SelectedMarker.Value = index + 1;
            }
            
            
        }

        /// <summary>
        /// Uses coupling whenever it is enabled.
        /// </summary>
        public void SetMarkerAbsXPosition(int index, double val)
        {
            this.SetMarkerAbsXPosition(index, val, false);
        }

        /// <summary>
        /// With coupling on, every other marker, off ones included, is shifted by the same amount
        /// this marker moves. Example: marker 1 moving from 100 to 130 moves marker 2 from 200 to
        /// 230. The others are written directly to the array, so this method does not recurse.
        /// skipAutoCouple moves only this marker.
        /// </summary>
        public virtual void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if ((object)this.MarkerCoupling != null && !skipAutoCouple && this.MarkerCoupling.Value)
                {
                    double delta = val - this.MarkerAbsXArray[index].Value;
                    for (int i = 0; i < this._numOfMarkers; i++)
                    {
                        if (i != index)
                        {
                            IDoubleParameter ip = this.MarkerAbsXArray[i];
                            ip.Value = ip.Value + delta;
                        }
                    }
                }

                this.MarkerAbsXArray[index].Value = val;

            }
        }

        /// <summary>
        /// An off marker yields NaN, and the NaN spreads through any arithmetic callers do with it.
        /// </summary>
        public virtual double GetMarkerAbsXPosition(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                return this.GetMarkerState(index) ? this.MarkerAbsXArray[index].Value : double.NaN;
            }
        }

        /// <summary>
        /// The base class has no trace to read, so it returns NaN; the spectrum subclass overrides
        /// this.
        /// </summary>
        public virtual double GetMarkerAbsYPosition(int index)
        {
            return double.NaN;
        }

        /// <summary>
        /// Calculate a response to a SCPI marker Y query.
        /// </summary>
        /// <returns>A double representing te returned Y marker value.</returns>
        public virtual double GetMarkerScpiY(int index)
        {
            return double.NaN;
        }

        /// <summary>
        /// Calculate a response to a SCPI marker Y query.
        /// </summary>
        /// <returns>A list containing two double values for the marker Y values. For Spectrum, they are identical.  For I/Q, they are the I and Q values.</returns>
        public virtual ListValue GetMarkerScpiYList(int index)
        {
            // Base result is two NaN values, one for each Y slot.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                double[] dblArray = new double[] { double.NaN, double.NaN };
                return new ListValue(dblArray);
            }
        }

        /// <summary>
        /// Calculate a response to a SCPI marker X query.
        /// </summary>
        /// <returns>A double representing te returned X marker value as a frequency (CenterFreq + X marker Freq).</returns>
        public virtual double GetMarkerScpiX(int index)
        {
            return double.NaN;
        }

        public virtual double GetMarkerXIndex(int index)
        {
            return double.NaN;
        }

        public virtual int GetMarkerReference(int index)
        {
            return this.MarkerRefDataArray[index].Value;
        }

        /// <summary>
        /// The trace enum is cast to its number; the spectrum subclass treats it as 1-based.
        /// </summary>
        public virtual int GetMarkerTrace(int index)
        {
            return (int)this.MarkerTraceDataArray[index].Value;
        }

        public virtual bool GetMarkerState(int index)
        {
            return this.MarkerStateDataArray[index].Value;
        }

        public virtual MarkerDepInfos.MarkerType GetMarkerType(int index)
        {
            return (MarkerDepInfos.MarkerType)this.MarkerTypeDataArray[index].Value;
        }

        /// <summary>
        /// Base default of 0.0 equals the never-positioned marker value, so a newly enabled marker
        /// in the base class stays at 0.
        /// </summary>
        protected virtual double MarkerDefaultPosition()
        {
            return 0.0;
        }

        protected virtual double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            return 0.0;
        }

        #region static methods
        
        /// <summary>
        /// SAListValue exposes a backing array, a window length and the window's start offset in
        /// that array; the result is relative to the window.
        /// </summary>
        public static int SearchMax(SAListValue<float> list)
        {
            return SearchMax(list.RefArray, list.Length, list.RefArrayInnerOffset);
        }

        public static int SearchMin(SAListValue<float> list)
        {
            return SearchMin(list.RefArray, list.Length, list.RefArrayInnerOffset);
        }

        /// <summary>
        /// Uses a strict comparison, so on ties the first maximum wins and NaN samples are never
        /// chosen. The returned index is relative to offset.
        /// </summary>
        public static int SearchMax(IList<float> list, int length, int offset)
        {
            if (list == null)
                return -1;

            int index = -1;
            float mxVal = float.MinValue;

            for (int i = offset; i < offset + length; i++)
            {
                float val = list[i];
                if (mxVal < val)
                {
                    mxVal = val;
                    index = i;
                }
            }

            return index - offset;
        }

        /// <summary>
        /// Mirrors SearchMax: the first minimum wins on ties and the index is relative to offset.
        /// </summary>
        public static int SearchMin(IList<float> list, int length, int offset)
        {
            if (list == null)
                return - 1;

            int index = -1;
            float minVal = float.MaxValue;

            for (int i = offset; i < offset + length; i++)
            {
                float val = list[i];
                if (minVal > val)
                {
                    minVal = val;
                    index = i;
                }
            }

            return index - offset;
        }

        /// <summary>
        /// Returns the highest of the local peaks lying strictly below refPeak, as a
        /// window-relative index. The seed pair with key -1 makes the result -1 when no such peak
        /// exists.
        /// </summary>
        static public int SearchNextLowerPeak(SAListValue<float> trace, int start, int length, float refPeak)
        {
            if (trace.RefArray == null)
                return -1;

            // Find all peaks
            Dictionary<int, float> allPeaksList = FindAllPeaks(trace.RefArray, start, length, refPeak, trace.RefArrayInnerOffset);

            // Looking for the max peak in the list
            return allPeaksList.Aggregate<KeyValuePair<int, float>, KeyValuePair<int, float>>(new KeyValuePair<int, float>(-1, float.MinValue),
                                    (z, last) => { return z.Value > last.Value ? z : last; }).Key;

        }

        /// <summary>
        /// Each search starts from the previous peak, so peaks come out in increasing order without
        /// duplicates. Peaks at or above refPeak are skipped but the scan continues past them, and
        /// it ends when FindPeak returns -1. The stop is length - 1, a window-relative index.
        /// </summary>
        static public Dictionary<int, float> FindAllPeaks(IList<float> trace, int start, int length, float refPeak, int offset)
        {
            Dictionary<int, float> peakList = new Dictionary<int, float>();
            int curStart = start;

            do
            {
                curStart = FindPeak(trace, curStart, length - 1, offset);
                if (curStart != -1)
                {
                    float peakVal = trace[curStart + offset];
                    if (peakVal < refPeak)
                    {
                        peakList.Add(curStart, peakVal);
                    }
                }
            } while (curStart != -1);

            return peakList;
        }

        /// <summary>
        /// Scans from start toward stop in either direction. A peak is the last sample before the
        /// first fall that follows a rise, so flat runs neither start nor end a peak. Example: on
        /// [1,3,3,2,5] from 0 to 4, the rise 1→3 arms the scan, 3→3 is ignored and 3→2 returns
        /// index 2. When start and stop clamp to the same array index, the result is -1.
        /// </summary>
        static public int FindPeak(IList<float> trace, int start, int stop, int offset)
        {
            if (trace == null)
                return -1;

            //These are technically indicies on the full array
            int realStart = ConvertToIndexOnArray(trace, start, offset);
            int realStop = ConvertToIndexOnArray(trace, stop, offset);

            // Find the peak on a sequential sample array
            if (realStart == realStop)
                return -1;

            int increment = (start < stop) ? 1 : -1;
            bool inPeakCapable = false;    // Whether we can possibly be inside a peak
            int i = realStart + increment;
            while (i != realStop)
            {
                int j = i - increment;
                float y0 = trace[i];
                float y1 = trace[j];

                if (y0 > y1)
                    inPeakCapable = true;
                else if (y0 < y1)
                {
                    
                    if (inPeakCapable)
                    {
                        return ConvertFromIndexOnArray(j, offset);
                    }
                }
                i = i + increment;
            }
            return -1;
        }

        /// <summary>
        /// Adds the window offset, then clamps the result into the backing array. Example: with
        /// offset 10, index -15 gives -5, which clamps to 0.
        /// </summary>
        static private int ConvertToIndexOnArray(IList<float> trace, int index, int offset)
        {
            index += offset;

            int indexMax = trace.Count - 1;
            
            if (index < 0)
            {
                return 0;
            }
            else if (index > indexMax)
            {
                return indexMax;
            }
            else
            {
                return index;
            }
        }

        static private int ConvertFromIndexOnArray(int index, int offset)
        {
            index -= offset;
            return index;
        }

        /// <summary>
        /// The cast to object avoids any overloaded equality operator on SAListValue.
        /// </summary>
        protected static int FindPeak(SAListValue<float> trace, int start, int stop)
        {
            if ((object)trace == null)
                return -1;

            return FindPeak(trace.RefArray, start, stop, trace.RefArrayInnerOffset);
        }

        /// <summary>
        /// Returns the 1-based marker number.
        /// </summary>
        public int GetSelectedMarker()
        {
            return this.SelectedMarker.Value;
        }

        #endregion static methods
    }

    /// <summary>
    /// Treats absolute X as a frequency: the samples of a result trace are evenly spaced across the
    /// span, centred on the centre frequency.
    /// </summary>
    public class MarkerDataHandlerSpectrum : MarkerDataHandlerBase
    {
        /// <summary>
        /// Resolved once in InitializeLocal and indexed by trace number minus 1.
        /// </summary>
        protected IListParameterArray m_resultTraceArray;
        /// <summary>
        /// Center and span last read while DirtyMarker was false. While it is true, Y lookups keep
        /// using these saved values instead of the current settings.
        /// </summary>
        private double _traceCenterFreq;
        private double _traceSpan;

        /// <summary>
        /// When a Frequency Offset parameter exists, the "Center Frequency UI" key is read instead
        /// of "Center Frequency".
        /// </summary>
        protected virtual IDoubleParameter m_centerFrequency
        {
            get
            {
                return this._dataDictionary.SafeGet<IDoubleParameter>(
                    this._dataDictionary.Contains("Frequency Offset") ?
                    "Center Frequency UI" : "Center Frequency");
            }
        }

        protected virtual IDoubleParameter m_span
        {
            get { return this._dataDictionary.SafeGet<IDoubleParameter>("Span"); }
        }

        /// <summary>
        /// Null when the dictionary has no offset parameter, which turns off the offset adjustment
        /// in the X getter and setter.
        /// </summary>
        protected virtual IFrequencyParameter m_frequencyOffset
        {
            get { return !this._dataDictionary.Contains("Frequency Offset")
                ? null : this._dataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset"); }
        }

        public MarkerDataHandlerSpectrum(int markerCount, IDataDictionary dic) : base(markerCount, dic) { }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            this.m_resultTraceArray = this._dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
        }

        /// <summary>
        /// Returns NaN when the marker is off, its trace is empty, or its X, offset included, lies
        /// outside the saved center and span.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                ListValue trace = this.m_resultTraceArray[this.GetMarkerTrace(index) - 1].Value;
                if (!this.GetMarkerState(index) || trace.Length == 0)
                    return double.NaN;

                bool dirtyMarker = this._dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker").Value;
                if (!dirtyMarker)
                {
                    this._traceCenterFreq = this.m_centerFrequency.Value;
                    this._traceSpan = this.m_span.Value;
                }

                double x = this.GetMarkerAbsXPosition(index);

                if (!MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(x, this._traceCenterFreq, this._traceSpan))
                    return double.NaN;

                return CalcYValue(trace, x);
            }
        }

        /// <summary>
        /// Rounds the marker's fractional sample position to the nearest sample, using Math.Round's
        /// round-half-to-even. Example: center 1 GHz, span 100 MHz, 1001 points and x = 1.025 GHz
        /// give a minimum of 0.95 GHz and index 1000 × 0.075 / 0.1 = 750. A zero span always reads
        /// the first sample.
        /// </summary>
        protected virtual double CalcYValue(ListValue trace, double xPos)
        {
            double minFreq = this._traceCenterFreq - this._traceSpan / 2;
            double exactIndex = (this._traceSpan == 0) ? 0 : (trace.Length - 1) * (xPos - minFreq) / this._traceSpan;
            return Convert.ToDouble(trace[(int)System.Math.Round(exactIndex)], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A Delta returns a value only when both it and its reference lie within the current, not
        /// saved, center and span. Null and other types give NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (this.GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Normal))
                {
                    return this.GetMarkerAbsYPosition(index);
                }
                else if (this.GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int refIndex = this.GetMarkerReference(index) - 1; // Convert to zero base index

                    if (MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(this.GetMarkerAbsXPosition(index),
                        this.m_centerFrequency.Value, this.m_span.Value)
                        && MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(this.GetMarkerAbsXPosition(refIndex),
                        this.m_centerFrequency.Value, this.m_span.Value))
                    {
                        return this.CalculateDeltaValue(index, refIndex);
                    }
                    return double.NaN;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// Example: Y values of -20 and -35 give 15.
        /// </summary>
        protected virtual double CalculateDeltaValue(int markerIndex, int refMarker)
        {
            return this.GetMarkerAbsYPosition(markerIndex) - this.GetMarkerAbsYPosition(refMarker);
        }

        /// <summary>
        /// Every type other than Normal, Null included, takes the delta branch; an off marker's NaN
        /// position makes the result NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (this.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                {
                    return this.GetMarkerAbsXPosition(index);
                }
                else
                {
                    int refIndex = this.GetMarkerReference(index) - 1; // minus 1 to convert to zero base
                    return this.GetMarkerAbsXPosition(index) - this.GetMarkerAbsXPosition(refIndex);
                }
            }
        }

        /// <summary>
        /// Inverse of MarkerAbsXFromXIndex, using current settings; the earlier example gives index
        /// 750. Positions before the first sample or after the last give NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (!this.GetMarkerState(index))
                    return double.NaN;

                double traceLength = Convert.ToDouble(this.m_resultTraceArray[this.GetMarkerTrace(index) - 1].Value.Length,
                    System.Globalization.CultureInfo.InvariantCulture);
                double minFreq = this.m_centerFrequency.Value - this.m_span.Value / 2;
                double deltaFreq = this.m_span.Value / (traceLength - 1);

                double exactIndex = (GetMarkerAbsXPosition(index) - minFreq) / deltaFreq;
                if (exactIndex > (traceLength-1) || exactIndex < 0)
                {
                    return double.NaN;
                }
                return exactIndex;
            }
        }

        protected override double MarkerDefaultPosition()
        {
            return this.m_centerFrequency.Value;
        }

        /// <summary>
        /// Example: 1001 points over 100 MHz give a 100 kHz step, so index 750 from 0.95 GHz maps
        /// to 1.025 GHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                double traceLength = Convert.ToDouble(this.m_resultTraceArray[this.GetMarkerTrace(markerIndex) - 1].Value.Length,
                    System.Globalization.CultureInfo.InvariantCulture);
                double minFreq = this.m_centerFrequency.Value - this.m_span.Value / 2;
                double deltaFreq = this.m_span.Value / (traceLength - 1);

                return minFreq + (deltaFreq * xIndex);
            }
        }

        /// <summary>
        /// The stored absolute X excludes the frequency offset, so the getter adds it and the
        /// setter subtracts it. Example: with a 10 MHz offset, setting 1.01 GHz stores 1.00 GHz and
        /// reads back 1.01 GHz.
        /// </summary>
        public override double GetMarkerAbsXPosition(int index)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (this.m_frequencyOffset != null)
                {
                    return base.GetMarkerAbsXPosition(index) + this.m_frequencyOffset.Value;
                }
                else
                {
                    return base.GetMarkerAbsXPosition(index);
                }
            }
        }

        /// <summary>
        /// Subtracting the offset before the base call keeps the coupling shift correct, because
        /// the base compares the new value against stored, offset-free positions.
        /// </summary>
        public override void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if (this.m_frequencyOffset != null)
                {
                    base.SetMarkerAbsXPosition(index, val - this.m_frequencyOffset.Value, skipAutoCouple);
                }
                else
                {
                    base.SetMarkerAbsXPosition(index, val, skipAutoCouple);
                }
            }
        }
    }
}
