/*
 * Keeps one trace's spectrogram display settings in step with the trace's state parameters and
 * with a Windows Forms or WPF color-map control. The abstract base subscribes to three trace
 * parameters: visible, enhance and color map. It routes their changes into virtual properties,
 * which each subclass maps onto its control's CMap, clamping values into the protected constant
 * ranges. SaveTo writes all eight properties into an IState under keys built from a trace string.
 * RecallFrom copies the "TS_" entries of a state into the measurement's own state under this
 * trace's keys. While the measurement is in a change group and not forced, parameter changes are
 * held back and flagged, and RestoreIfValueChange later replays them from the parameters' current
 * values.
 */
using System;
using System.Diagnostics;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.SA.Data;
using AgtVsaDataLib;

namespace BriroDor.Measurements.VSA
{
    #region Spectrogram
    /// <summary>
    /// Holds no setting values itself; every property is overridden to read and write the concrete
    /// color-map control, so getters always report what the control currently shows.
    /// </summary>
    public abstract class Spectrogram : VsaMeasInterfaceBase
    {
        /// <summary>
        /// Supplies the change-group flags read by CanValueChange, the measurement state written on
        /// recall, and UpdateMeas and IsRunning used by the subclasses.
        /// </summary>
        protected IVsaMeasurementBase _meas;
        protected TraceViewBase _trc;
        /// <summary>
        /// Set when a handler is skipped inside a change group; cleared only by Restore, so several
        /// skipped changes collapse into one pending restore.
        /// </summary>
        protected bool _isValueChange;
        // Same as WPF
        protected const double MAX_ENHANCE = 100;
        protected const double MIN_ENHANCE = 0; 
        /// <summary>
        /// ColorCount setters clamp to 2..64 before narrowing to short, so for example 100 is
        /// stored as 64.
        /// </summary>
        protected const int MAX_CLRCNT = 64;
        protected const int MIN_CLRCNT = 2;
        /// <summary>
        /// Height setters clamp to 0..1e30, so a negative height becomes 0.
        /// </summary>
        protected const double MAX_HEIGHT = 1e+30;
        protected const double MIN_HEIGHT = 0;
        
        
        /// <summary>
        /// Subscribes to the trace parameters before the subclass constructor runs, so trc must
        /// already expose the spectrogram state parameters; later handler calls reach the subclass
        /// overrides.
        /// </summary>
        public Spectrogram(IVsaMeasurementBase app, TraceViewBase trc)
            : base (app.ScpiName)
        {
            _meas = app;
            _trc = trc;
            InitializeEvents();
        }
        
        public virtual bool IsVisible { get; set; }
        public virtual double Enhance { get; set; }
        public virtual int ColorCount { get; set; }
        public virtual SpecColorMapType ColorMap { get; set; }
        public virtual bool IsFirstAuto { get; set; }
        public virtual int First { get; set; }
        public virtual bool IsHeightAuto { get; set; }
        public virtual double Height { get; set; }
        
        /// <summary>
        /// Builds this trace's state key from its index; with index 2 and "Height" it yields
        /// "Trace2.Spec.Height", the form recall writes to.
        /// </summary>
        private string Key(string value)
        {
            return "Trace" + _trc.Index + ".Spec." + value;
        }

        /// <summary>
        /// An empty trace string gives the shared "TS_" form ("TS_Height"), while "3" gives
        /// "Trace3.Spec.Height"; RecallFrom reads back only the "TS_" form.
        /// </summary>
        private string KeyTrc(string value, string sTrc)
        {
            if (sTrc.Length == 0)
                return "TS_" + value;
            return "Trace" + sTrc + ".Spec." + value;
        }

        /// <summary>
        /// Every value is read through the overridden getters, so it reflects the live control;
        /// First is stored 1-based and ColorMap as its enum value.
        /// </summary>
        public void SaveTo(AgtVsaDataLib.IState state, string sTrc)
        {
            state.set_Item(KeyTrc("Visible", sTrc), IsVisible);
            state.set_Item(KeyTrc("ColorCount", sTrc), ColorCount);
            state.set_Item(KeyTrc("ColorMap", sTrc), ColorMap);
            state.set_Item(KeyTrc("Enhance", sTrc), Enhance);
            state.set_Item(KeyTrc("HeightAuto", sTrc), IsHeightAuto);
            state.set_Item(KeyTrc("Height", sTrc), Height);
            state.set_Item(KeyTrc("FirstAuto", sTrc), IsFirstAuto);
            state.set_Item(KeyTrc("First", sTrc), First);
        }

        // Save/Recall

        #region Persistent

        public void RecallKeysFrom(string prefix, AgtVsaDataLib.IState state, string[] keys, ref bool isChg)
        {
            // Keys equal to the bare prefix are skipped by the length test. For prefix "TS_" and
            // key "TS_Enhance", the suffix "Enhance" is written to "Trace{Index}.Spec.Enhance" in
            // the measurement state. isChg is only ever set to true, so the caller's starting
            // value is kept when nothing matches.
            int preLen = prefix.Length;
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix) && key.Length > preLen)
                {
                    string sk = key.Substring(preLen);
                    _meas.Measurement.State.set_Item(Key(sk), state.get_Item(key));
                    TracePrint(TraceLevel.Info, "RecallFrom {0} = {1}", sk, state.get_Item(key));
                    isChg = true;
                }
            }

        }
        public bool RecallFrom(AgtVsaDataLib.IState state)
        {
            // When Keys() does not yield a string array, nothing is recalled and false is
            // returned.
            string[] keys = state.Keys() as string[];
            if (keys == null)
                return false;

            bool isChg=false;

            // KeyTrc("", "") is "TS_", so only entries saved with an empty trace string are
            // recalled.
            RecallKeysFrom(KeyTrc("", ""), state, keys, ref isChg);
                
            return isChg;
        }
        #endregion Persistent

        // ValueChange

        private void InitializeEvents()
        {
            // Only visible, enhance and color map follow trace parameters; color count, first scan
            // and height change only through their setters.
            _trc.StateIndex(NameStringTrace.SpecVisible).ValueChanged += new EventHandler(SpecVisible_ValueChanged);
            _trc.StateIndex(NameStringTrace.SpecEnhance).ValueChanged += new EventHandler(SpecEnhance_ValueChanged);
            _trc.StateIndex(NameStringTrace.SpecColorMap).ValueChanged += new EventHandler(SpecColorMap_ValueChanged);
        }
        /// <summary>
        /// The getter has a side effect: refusing a change also records it in _isValueChange so
        /// that RestoreIfValueChange can replay it.
        /// </summary>
        bool CanValueChange
        {
            get
            {
                if (_meas.IsChangeGroup && !_meas.IsForceChange)
                {
                    _isValueChange = true;
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Intended to be called once the change group ends; does nothing when no change was held
        /// back.
        /// </summary>
        public void RestoreIfValueChange()
        {
            if (!_isValueChange)
                return;
            Restore();            
        }
        /// <summary>
        /// The flag is cleared first, because each handler call may set it again if the change
        /// group is still active. The parameter objects are passed as sender, and the null event
        /// args are never read.
        /// </summary>
        public void Restore()
        {
            _isValueChange = false;
            SpecVisible_ValueChanged(_trc.StateIndex(NameStringTrace.SpecVisible), null);
            SpecEnhance_ValueChanged(_trc.StateIndex(NameStringTrace.SpecEnhance), null);
            SpecColorMap_ValueChanged(_trc.StateIndex(NameStringTrace.SpecColorMap), null);
        }
        void SpecVisible_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange)
                return;
            // The sender must be the boolean parameter itself, as in Restore; the value is pushed
            // to the overridden setter.
            bool isVisible = (sender as IBooleanParameter).Value;
            IsVisible = isVisible;
        }
        void SpecEnhance_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange)
                return;
            double enhance = (sender as IDoubleParameter).Value;
            Enhance = enhance;
        }
        void SpecColorMap_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange)
                return;
            // The parameter's value is cast straight to SpecColorMapType, so both must share
            // numbering; the setter then clamps it.
            SpecColorMapType colorMap = (SpecColorMapType)((sender as IEnumParameter).Value);
            ColorMap = colorMap;
        }
    }
    #endregion Spectrogram
   
    #region SpectrogramForm
    public class SpectrogramForm : Spectrogram
    {
        /// <summary>
        /// The constructor only accepts a TraceViewForm, so this cast yields the same object typed
        /// for the Forms control.
        /// </summary>
        public TraceViewForm TrcViewForm { get { return _trc as TraceViewForm; } }
        public SpectrogramForm(IVsaMeasurementBase app, TraceViewForm trc)
            : base (app, trc)
        {
        }
        public override bool IsVisible
        {
            get { return _trc.MultiScan.Enable; }
            set
            {
                // Visible maps to the Spectrum appearance and hidden to None. If both multi-scan
                // and appearance already match, it returns early and skips the measurement update
                // and the redraw. Otherwise it sets both, calls UpdateMeas and refreshes the
                // graph.
                Graph.DrawEngine.Wpf.MapType mapType = value ? Graph.DrawEngine.Wpf.MapType.Spectrum : Graph.DrawEngine.Wpf.MapType.None;
                if (_trc.MultiScan.Enable == value && TrcViewForm.ControlForm.CMap.Appearance == mapType)
                    return;
                _trc.MultiScan.Enable = value;
                TrcViewForm.ControlForm.CMap.Appearance = mapType;
                _meas.Measurement.UpdateMeas();
                TrcViewForm.ControlForm.Refresh(BriroDor.Graph.DrawEngine.RefreshType.Graph);
            }
        }

        public override double Enhance
        {
            get {return TrcViewForm.ControlForm.CMap.Enhance;}
            set
            {
                // Clamped to 0..100, then rounded to a whole number for the short field; for
                // example 42.6 becomes 43 and -5 becomes 0.
                if (value < MIN_ENHANCE) value = MIN_ENHANCE;
                if (value > MAX_ENHANCE) value = MAX_ENHANCE;
                TrcViewForm.ControlForm.CMap.Enhance = (short)Math.Round(value);
            }
        }

        public override int ColorCount
        {
            get { return TrcViewForm.ControlForm.CMap.ColorCount; }
            set
            {
                if (value < MIN_CLRCNT) value = MIN_CLRCNT;
                if (value > MAX_CLRCNT) value = MAX_CLRCNT;
                TrcViewForm.ControlForm.CMap.ColorCount = (short)value;
            }
        }

        public override SpecColorMapType ColorMap
        {
            get { return (SpecColorMapType)(int)TrcViewForm.ControlForm.CMap.ColorType; }
            set
            {
                // Out-of-range values are pinned to ColorNormal or User, then converted through
                // int to the control's color type, which relies on matching numeric values.
                if (value < SpecColorMapType.ColorNormal)
                    value = SpecColorMapType.ColorNormal;
                if (value > SpecColorMapType.User)
                    value = SpecColorMapType.User;
                TrcViewForm.ControlForm.CMap.ColorType = (TallalorTrace.TrcMapColorType)(int)value;
            }
        }

        // First Scan is 0 based.
        // IVsaSpectrogram interfcae is 1 based.
        public override bool IsFirstAuto {
            // Auto is the inverse of the control's fixed-first-scan flag.
            get { return !TrcViewForm.ControlForm.CMap.IsFirstScanFixed; }
            set {
                // While the measurement runs, any request is turned into auto, so the first scan
                // can only be fixed while stopped.
                if (_meas.Measurement.IsRunning) // Virtual Meas not in this group
                    value = true; //auto  when running since STATe:SGRam:FIX is still accessible via SCPI command
                TrcViewForm.ControlForm.CMap.IsFirstScanFixed = !value;
            }
        }
        public override int First
        {
            // The control counts scans from 0 and the property from 1: FirstScan 0 reads as First
            // 1. Setting 5 stores 4, and setting 0 or less is raised to 1 and stores 0.
            get { return TrcViewForm.ControlForm.CMap.FirstScan + 1; }
            set
            {
                if (value < 1) value = 1; 
                TrcViewForm.ControlForm.CMap.FirstScan = value - 1;
            }
        }
        public override bool IsHeightAuto
        {
            get { return !TrcViewForm.ControlForm.CMap.IsHeightFixed;}
            // Auto height is stored as the inverse of the control's fixed-height flag.
            set { TrcViewForm.ControlForm.CMap.IsHeightFixed = !value; }
        }

        public override double Height
        {
            get { return TrcViewForm.ControlForm.CMap.Height; }
            set 
            {
                // Clamped to 0..1e30 before it reaches the control.
                if (value < MIN_HEIGHT) value = MIN_HEIGHT;
                if (value > MAX_HEIGHT) value = MAX_HEIGHT;
                TrcViewForm.ControlForm.CMap.Height = value;
            }
        }
    }
    #endregion SpectrogramForm
  

    #region SpectrogramWpf
    /// <summary>
    /// Mirrors SpectrogramForm with the same clamping, offsets and change checks, but drives the
    /// WPF control through TrcViewEx.ControlWpf.
    /// </summary>
    public class SpectrogramWpf : Spectrogram
    {
        public TraceViewWpf TrcViewEx { get { return _trc as TraceViewWpf; } }
        public SpectrogramWpf(IVsaMeasurementBase app, TraceViewWpf trc)
            : base(app, trc)
        {
        }

        public override bool IsVisible
        {
            get { return _trc.MultiScan.Enable; }
            set
            {
                BriroDor.Graph.DrawEngine.Wpf.MapType mapType = value ? BriroDor.Graph.DrawEngine.Wpf.MapType.Spectrum : BriroDor.Graph.DrawEngine.Wpf.MapType.None;
                // Same early return as the Forms version: no UpdateMeas or refresh when nothing
                // differs.
                if (_trc.MultiScan.Enable == value && TrcViewEx.ControlWpf.CMap.Appearance == mapType)
                    return;
                _trc.MultiScan.Enable = value;
                TrcViewEx.ControlWpf.CMap.Appearance = mapType;
                _meas.Measurement.UpdateMeas();
                TrcViewEx.ControlWpf.Refresh(Graph.DrawEngine.RefreshType.Graph);
            }
        }

        public override double Enhance
        {
            get { return TrcViewEx.ControlWpf.CMap.Enhance; }
            set
            {
                if (value < MIN_ENHANCE) value = MIN_ENHANCE;
                if (value > MAX_ENHANCE) value = MAX_ENHANCE;
                // 0..100 clamp, then rounding, as in the Forms version.
                TrcViewEx.ControlWpf.CMap.Enhance = (short)Math.Round(value);
            }
        }

        public override int ColorCount
        {
            get { return TrcViewEx.ControlWpf.CMap.ColorCount; }
            set
            {
                if (value < MIN_CLRCNT) value = MIN_CLRCNT;
                if (value > MAX_CLRCNT) value = MAX_CLRCNT;
                TrcViewEx.ControlWpf.CMap.ColorCount = (short)value;
            }
        }
        public override SpecColorMapType ColorMap
        {
            get { return (SpecColorMapType)(int)TrcViewEx.ControlWpf.CMap.ColorType; }
            set
            {
                if (value < SpecColorMapType.ColorNormal)
                    value = SpecColorMapType.ColorNormal;
                if (value > SpecColorMapType.User)
                    value = SpecColorMapType.User;
                // Pinned to ColorNormal..User, then cast via int to TrcMapColorType.
                TrcViewEx.ControlWpf.CMap.ColorType = (TrcMapColorType)(int)value;
            }
        }

        public override bool IsFirstAuto {
            get { return !TrcViewEx.ControlWpf.CMap.IsFirstScanFixed; }
            set {
                // Running measurements force auto first scan here too.
                if (_meas.Measurement.IsRunning) // Virtual Meas not in this group
                    value = true; //auto  when running since STATe:SGRam:FIX is still accessible via SCPI command
                TrcViewEx.ControlWpf.CMap.IsFirstScanFixed = !value;
            }
        }
        public override int First
        {
            // Converts between the control's 0-based scan index and the 1-based property value.
            get { return TrcViewEx.ControlWpf.CMap.FirstScan + 1; }
            set 
            {
                if (value < 1) value = 1;
                TrcViewEx.ControlWpf.CMap.FirstScan = value - 1; 
            }
        }
        public override bool IsHeightAuto
        {
            get { return !TrcViewEx.ControlWpf.CMap.IsHeightFixed; }
            set { TrcViewEx.ControlWpf.CMap.IsHeightFixed = !value; }
        }

        public override double Height
        {
            get { return TrcViewEx.ControlWpf.CMap.Height; }
            set
            {
                // Height is clamped to 0..1e30.
                if (value < MIN_HEIGHT) value = MIN_HEIGHT;
                if (value > MAX_HEIGHT) value = MAX_HEIGHT;
                TrcViewEx.ControlWpf.CMap.Height = value;
            }
        }
    }
    #endregion SpectrogramWpf
}
