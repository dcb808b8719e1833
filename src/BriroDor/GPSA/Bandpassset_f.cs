/*
 * Builds the bandwidth parameters of the spectrum analyzer measurement, along with the step and
 * knob (RPG) helpers those parameters use. The BandParamFactory constructor reads value tables
 * from the "PlatformDatabase" hashtable in the shared state. It then creates the RBW, VBW, ratio,
 * mode, shape, filter-bandwidth and wide-bandwidth parameters plus state-saved backups, and binds
 * SCPI last. The providers receive the same state dictionary and look parameters up in it by key
 * on each request, so the keys set in the constructor must match the strings the providers use.
 * Most providers walk a sorted table of allowed values and clamp at its ends.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    	/// <summary>
    	/// Each parameter is created, keyed and limited in the constructor; ConnectScpi then
    	/// registers its command strings through the inherited _scpiExtender.
    	/// </summary>
    	public class BandParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Carries the key "Resolution Band Width", which RbwRpgProvider looks up to read and to
        /// rewrite this parameter's MaxValue on knob turns.
        /// </summary>
        private IFrequencyParameter       _rbw;
        private IFrequencyParameter       _rbwx;      // bandwidth for gaussian 3db freq offset measurement
        private IFrequencyParameter       _vbw;
        private IBooleanParameter         _vbwMode;
        private IDoubleParameter          _vbwRbwRatio;
        private IBooleanParameter         _rbwMode;
        private IBooleanParameter         _rbwZspanMode;  // Remembers the RBW Mode state for zero span
        private IBooleanParameter         _vbwRbwMode;
        private RbwShapeEnumParam         _rbwShape;
        /// <summary>
        /// Keyed "Resolution Bandwidth Filter Bandwidth"; RbwRpgProvider reads it to choose the
        /// Gaussian value table.
        /// </summary>
        private RbwFilterBwEnumParam      _rbwFiltBw;
        /// <summary>
        /// Starts disabled; RbwRpgProvider reads it with SafeGetIfExists and treats its absence as
        /// wide bandwidth off.
        /// </summary>
        private BooleanParameter _wideBandwidth;
        private FrequencyParameter        _rbwSavedWbw;       // value of actual RBW when toggling Wide BW
        private BooleanParameter          _rbwModeSavedWbw;   // value of RBW mode when toggling Wide BW
        private RbwShapeEnumParam         _rbwFilterSavedWbw; // RBW filter when toggling Wide BW
        private RbwFilterBwEnumParam      _rbwFilterBwSavedWbw;   // Rbw filter BW setting when wideband state on or off
        private FrequencyParameter        _vbwSavedWbw;       // VBW when toggling wideband state
        private BooleanParameter          _vbwModeSavedWbw;   // VBW mode saved with wideband state toggles
        private DoubleParameter           _rbwVbwRatioSavedWbw;   // RBW VBW ratio saved with wideband state toggles
        private BooleanParameter          _rbwVbwModeSavedWbw;    // RBW VBW RAtio Mode 

        /// <summary>
        /// With allScpi true the full command set is bound; with false only the RBW query is. The
        /// state must hold a "PlatformDatabase" Hashtable, and meas must be a GPSAMeasurement,
        /// because the cast in the final call throws otherwise.
        /// </summary>
        public BandParamFactory(IMeasurement meas, IDataDictionary state, bool allScpi = true) : base("BandGroup")
        {

            Hashtable DB;

           //FXD155422
            DB = state.SafeGet<Hashtable>("PlatformDatabase") as Hashtable;

            // This table is the entry quantizer of both _rbw and _rbwx, and it is also the default
            // table RbwRpgProvider starts from under the same key.
            double[] RbwSequence = DB["RbwSetTenPercent"] as double[];
            var rbwSeq = new Keysight.Ccl.Api.UI.ExplicitSequence(RbwSequence);
            var rbwSeqProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbwSeq);

            // VbwRpgProvider reads the same key, so the VBW entry quantizer and the VBW knob work
            // from one table.
            double[] VbwSequence = DB["VbwSetRpgTenPercent"] as double[];
            var vbwSeq = new Keysight.Ccl.Api.UI.ExplicitSequence(VbwSequence);
            var vbwSeqProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(vbwSeq);

            double[] vbwRbwRatioSeq = {1e-6, 3e-6, 1e-5, 3e-5, 1e-4, 3e-4, 1e-3, 3e-3, 1e-2, 3e-2, 1e-1, 3e-1, 1, 3, 1e1, 3e1, 1e2,
                                   3e2, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 1e7, 3e7, 1e8 };
            var vbwRbwRatioSeqence = new Keysight.Ccl.Api.UI.ExplicitSequence(vbwRbwRatioSeq);
            var vbwRbwRatioSeqenceProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(vbwRbwRatioSeqence);

            // Parameters
            _rbw = new FrequencyParameter();
            _rbw.AllowReentrantCalls = true;
            _rbw.FormatString = "{0:A2}Hz";
            _rbw.DisplayName = "RBW";
            _rbw.Key = "Resolution Band Width";
            // Only the starting limit: RbwRpgProvider rewrites MaxValue at each knob turn, to 1e7
            // or to the last entry of an EMC channel table.
            _rbw.MaxValue = 8.0e+6;
            _rbw.MinValue = 1.0;
            // Arrow steps and knob turns use different providers: GpsaRbwStepProvider for steps
            // and RbwRpgProvider for the knob.
            _rbw.StepProvider = new GpsaRbwStepProvider(state);
            _rbw.EntryQuantizer = rbwSeqProvider;
            _rbw.RpgProvider = new RbwRpgProvider(state);
            _rbw.RpgTicksPerRevolution = 24;                // 15 degree steps
            // Example: if stepped-buckets mode is supported, the default is 1 MHz; otherwise it is
            // 3 MHz.
            _rbw.DefaultValue = (InputOutputUtility.IsSteppedBucketsModeSupported(state) ? 1.0E+006 : 3.0E+006);

            _rbwx = new FrequencyParameter();
            _rbwx.Key = "Gaussian3dBRbw";
            _rbwx.FormatString = "{0:A2}Hz";
            // Follows the same rule as _rbw, so both parameters share one default.
            _rbwx.DefaultValue = (InputOutputUtility.IsSteppedBucketsModeSupported(state) ? 1.0E+006 : 3.0E+006);
            _rbwx.Value = _rbwx.DefaultValue;
            // Allows 1 Hz to 100 GHz, a far wider range than the 8 MHz ceiling of _rbw.
            _rbwx.MaxValue = 100.0e+9;
            _rbwx.MinValue = 1.0;
            _rbwx.EntryQuantizer = rbwSeqProvider;
            _rbwx.StepProvider = new GpsaRbwStepProvider(state);

            _vbw = new FrequencyParameter();
            _vbw.Key = "Video Bandwidth";
            _vbw.DisplayName = "Video BW";
            _vbw.FormatString = "{0:A2}Hz";
            // Default 3 MHz. The 1 Hz to 50 MHz limits equal the first and last entries of
            // VbwStepProvider's tables, so arrow stepping stays inside the range.
            _vbw.DefaultValue = 3.0E+006;
            _vbw.Value = _vbw.DefaultValue;
            _vbw.MaxValue = 50.0e+6;
            _vbw.MinValue = 1.0;
            _vbw.StepProvider = new VbwStepProvider(state);
            _vbw.EntryQuantizer = vbwSeqProvider;
            _vbw.RpgProvider = new VbwRpgProvider(state);
            _vbw.RpgTicksPerRevolution = 24;                // 15 degree steps

            _vbwRbwRatio = new DoubleParameter();
            _vbwRbwRatio.Key = "Video Bandwidth Resolution Bandwidth Ratio";
            _vbwRbwRatio.DisplayName = "VBW:3 dB RBW";
            _vbwRbwRatio.FormatString = "{0:F1}";
            _vbwRbwRatio.DefaultValue = 1.0;
            _vbwRbwRatio.Value = _vbwRbwRatio.DefaultValue;
            _vbwRbwRatio.MaxValue = 3.0e+006;             
            _vbwRbwRatio.MinValue = 0.00001;               // 10 PPM
            _vbwRbwRatio.StepProvider = new VbwRbwRatioStepProvider(state);
            // Typed ratios are quantized by a logarithmic sequence provider. Arrow steps go
            // through VbwRbwRatioStepProvider, and knob turns use the fixed table in
            // VbwRbwRatioRpgProvider.
            _vbwRbwRatio.EntryQuantizer = new Keysight.Ccl.Api.UI.LogarithmicSequenceProvider(2, Keysight.Ccl.Api.UI.AccuracyFactory.Relative(1));
            _vbwRbwRatio.RpgProvider = new VbwRbwRatioRpgProvider(state);
            _vbwRbwRatio.RpgTicksPerRevolution = 24;                // 15 degree steps
         

            _rbwMode = new BooleanParameter();
            _rbwMode.Key = "RbwMode";
            _rbwMode.DefaultValue = true;

            _rbwZspanMode = new BooleanParameter();
            _rbwZspanMode.DefaultValue = true;
            _rbwZspanMode.Key = "Rbw ZspanMode";
            // Among the live mode flags, only this one is marked SaveRecallType.State.
            _rbwZspanMode.SaveRecallType = SaveRecallType.State;

            _vbwMode = new BooleanParameter();
            _vbwMode.Key = "VbwMode";
            _vbwMode.DefaultValue = true;

            _vbwRbwMode = new BooleanParameter();
            _vbwRbwMode.Key = "VbwRbwRatioMode";
            _vbwRbwMode.DefaultValue = true;

            _rbwShape = new RbwShapeEnumParam();
			_rbwShape.Key = "Resolution Bandwidth Shape";
			_rbwShape.DefaultValue = RbwShape.Gaussian;
			_rbwShape.AllowReentrantCalls = true;

			_rbwFiltBw = new RbwFilterBwEnumParam();
			_rbwFiltBw.Key = "Resolution Bandwidth Filter Bandwidth";
			_rbwFiltBw.DefaultValue = RbwFilterBw.Three_dB;
            
            
			_wideBandwidth = new BooleanParameter();
			_wideBandwidth.DefaultValue = false;
			_wideBandwidth.DefaultEnableState = false;
			_wideBandwidth.Key = "WideBandwidth";
			// DisabledErrorMessage supplies the text reported for this parameter while it is
			// disabled, which is its state from construction.
			_wideBandwidth.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.EE_WIDEBANDWIDTH_MINSPAN);
			_wideBandwidth.Enabled = false;

            // Wide bandwidth state watch parameter _rbwSavedWbw, _rbwModeSavedWbw
            _rbwSavedWbw = new FrequencyParameter();
            _rbwSavedWbw.Key = "RbwSavedWbw";
            _rbwSavedWbw.SaveRecallType = SaveRecallType.State;
            double[] rbwdb = DB["RbwChannelTable"] as double[];
            // The backup starts at the first entry of "RbwChannelTable". If that table is missing
            // or empty it falls back to 1E7, the same value RbwRpgProvider restores as the RBW
            // limit when wide bandwidth is off.
            _rbwSavedWbw.Value = (rbwdb != null && rbwdb.Length > 0 ? rbwdb[0] : 1E7);

            _rbwModeSavedWbw = new BooleanParameter();
            _rbwModeSavedWbw.Key = "RbwModeSavedWbw";
            // Each backup copies the live parameter's current value and default at construction
            // time, so backup and live parameter start out equal.
            _rbwModeSavedWbw.Value = _rbwMode.Value;
            _rbwModeSavedWbw.DefaultValue = _rbwMode.DefaultValue;
            _rbwModeSavedWbw.SaveRecallType = SaveRecallType.State;

            // VBW Wide bandwidth state backup
            _vbwSavedWbw = new FrequencyParameter();
            _vbwSavedWbw.Key = "VbwSavedWbw";
            _vbwSavedWbw.Value = _vbw.Value;
            _vbwSavedWbw.DefaultValue = _vbw.DefaultValue;
            _vbwSavedWbw.SaveRecallType = SaveRecallType.State;
            
            _vbwModeSavedWbw = new BooleanParameter();
            // The chained assignment sets DefaultValue to the current VBW mode first, then sets
            // Value to that same result.
            _vbwModeSavedWbw.Value = _vbwModeSavedWbw.DefaultValue = _vbwMode.Value;
            _vbwModeSavedWbw.Key = "WbwModeSavedWbw";
            _vbwModeSavedWbw.SaveRecallType = SaveRecallType.State;

            // Wide bandwidth state backup
            _rbwVbwRatioSavedWbw = new DoubleParameter();
            _rbwVbwRatioSavedWbw.Key = "RbwVbwRatioSavedWbw";            
            _rbwVbwRatioSavedWbw.Value = _rbwVbwRatioSavedWbw.DefaultValue = _vbwRbwRatio.Value;
            _rbwVbwRatioSavedWbw.SaveRecallType = SaveRecallType.State;

            _rbwVbwModeSavedWbw = new BooleanParameter();
            _rbwVbwModeSavedWbw.Key = "RbwVbwModeSavedWbw";
            _rbwVbwModeSavedWbw.Value = _vbwRbwMode.Value;
            _rbwVbwModeSavedWbw.DefaultValue = _vbwRbwMode.DefaultValue;
            _rbwVbwModeSavedWbw.SaveRecallType = SaveRecallType.State;

            // The shape and filter-bandwidth backups get only a key and a save type, with no
            // explicit value or default.
            _rbwFilterSavedWbw = new RbwShapeEnumParam();
            _rbwFilterSavedWbw.Key = "RbwShapeSavedWbw";
            _rbwFilterSavedWbw.SaveRecallType = SaveRecallType.State;

            _rbwFilterBwSavedWbw = new RbwFilterBwEnumParam();
            _rbwFilterBwSavedWbw.Key = "RbwFilterBwSavedWbw";
            _rbwFilterBwSavedWbw.SaveRecallType = SaveRecallType.State;
       

            // Do this last to circumvent parameters that are open-coded
            // and thus already have SCPI commands bound to them.
            ConnectScpi(allScpi, (GPSAMeasurement)meas, DB);
        }

        /// <summary>
        /// Binds the SCPI strings, with BWIDth aliases for each BANDwidth command. The platform
        /// hashtable supplies the flag that gates the wide-bandwidth commands.
        /// </summary>
        protected void ConnectScpi(bool allScpi, GPSAMeasurement meas, Hashtable platform)
        {
            var se = _scpiExtender;

            // Bound before the early return, so the RBW query answers even when only the shadow
            // command set is connected.
            se.SetScpiQuery(_rbw, "[:SENSe]:BANDwidth[:RESolution]");

            if (allScpi == false)   // Exit if GPSA shadow SCPI only
                return;

            // Replaces -SCPI-  :SENSe:BANDwidth|BWIDth[:RESolution] <bandwidth>
            se.SetScpiCommand(_rbw, "[:SENSe]:BANDwidth[:RESolution]");

            // Provide aliases
            se.SetScpiAlias(_rbw, "[:SENSe]:BWIDth[:RESolution]", true, true);

            // Exposes the Gaussian 3 dB RBW parameter through a diagnostic command and query only.
            se.SetScpiCommand(_rbwx, "DIAGnostic:BAND:RES:X");
            se.SetScpiQuery(_rbwx, "DIAGnostic:BAND:RES:X");

            se.SetScpiCommand(_vbw, "[:SENSe]:BANDwidth:VIDeo");
            se.SetScpiQuery(_vbw, "[:SENSe]:BANDwidth:VIDeo");
            se.SetScpiAlias(_vbw, "[:SENSe]:BWIDth:VIDeo", true, true);

            se.SetScpiCommand(_vbwMode, "[:SENSe]:BANDwidth:VIDeo:AUTO");
            se.SetScpiQuery(_vbwMode, "[:SENSe]:BANDwidth:VIDeo:AUTO");
            se.SetScpiAlias(_vbwMode, "[:SENSe]:BWIDth:VIDeo:AUTO", true, true);

            se.SetScpiCommand(_vbwRbwRatio, "[:SENSe]:BANDwidth:VIDeo:RATio");
            se.SetScpiQuery(_vbwRbwRatio, "[:SENSe]:BANDwidth:VIDeo:RATio");
            se.SetScpiAlias(_vbwRbwRatio, "[:SENSe]:BWIDth:VIDeo:RATio", true, true);

            se.SetScpiCommand(_rbwMode, "[:SENSe]:BANDwidth[:RESolution]:AUTO");
            se.SetScpiQuery(_rbwMode, "[:SENSe]:BANDwidth[:RESolution]:AUTO");
            se.SetScpiAlias(_rbwMode, "[:SENSe]:BWIDth[:RESolution]:AUTO", true, true);

            se.SetScpiCommand(_vbwRbwMode, "[:SENSe]:BANDwidth:VIDeo:RATio:AUTO");
            se.SetScpiQuery(_vbwRbwMode, "[:SENSe]:BANDwidth:VIDeo:RATio:AUTO");
            se.SetScpiAlias(_vbwRbwMode, "[:SENSe]:BWIDth:VIDeo:RATio:AUTO", true, true);

            se.SetScpiCommand(_rbwShape, "[:SENSe]:BANDwidth:SHAPe");
            se.SetScpiQuery(_rbwShape, "[:SENSe]:BANDwidth:SHAPe");
            se.SetScpiAlias(_rbwShape, "[:SENSe]:BWIDth:SHAPe", true, true);

            // The filter-type command is registered only when the measurement's
            // CurrentMeasurementName is the empty string.
            if (meas.CurrentMeasurementName == string.Empty)
                {
                    se.SetScpiCommand(_rbwFiltBw, "[:SENSe]:BANDwidth:TYPE");
                    se.SetScpiQuery(_rbwFiltBw, "[:SENSe]:BANDwidth:TYPE");
                    se.SetScpiAlias(_rbwFiltBw, "[:SENSe]:BWIDth:TYPE", true, true);
                } 


            // Read from the platform hashtable passed in, the same DB the constructor used.
            bool wideZerospanAvailable = platform.SafeGet<bool>("WideZerospanAvailable");

            // Compares the exact runtime type, so subclasses of GPSAMeasurement do not get the
            // WIDE commands even when the platform flag is set.
            if ((meas.GetType() == typeof(GPSAMeasurement)) &&
                wideZerospanAvailable)
            {
                se.SetScpiQuery(_wideBandwidth, "[:SENSe]:BANDwidth[:RESolution]:WIDE");
                se.SetScpiCommand(_wideBandwidth, "[:SENSe]:BANDwidth[:RESolution]:WIDE");
                se.SetScpiAlias(_wideBandwidth, "[:SENSe]:BWIDth[:RESolution]:WIDE", true, true);
            }
        }                        
    }

        #region Extenders for both Bandwidth.State and Band2.State


        #region RbwRpgProvider
        /// <summary>
        /// Knob provider for RBW. On each call it picks a value table from the live EMC standard,
        /// wide-bandwidth flag, shape and filter type, then moves numTicks entries along it and
        /// clamps at the ends.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class RbwRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider
        {

            /// <summary>
            /// Held rather than copied out, so every call reads current parameter values from the
            /// shared state.
            /// </summary>
            IDataDictionary m_parms;
            Hashtable m_gpsadb;

            const double RPG_RAW_TICKS_PER_REV = 480.0;

            public RbwRpgProvider(IDataDictionary state)
            {
                m_parms = state;
                m_gpsadb = m_parms.SafeGet<Hashtable>("PlatformDatabase");
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                double[] rbwDatatable;
                // These lookups use the key strings BandParamFactory assigned; a key mismatch
                // would leave a lookup result unusable below.
                IFrequencyParameter rbw = m_parms.SafeGet<IFrequencyParameter>("Resolution Band Width");
                IEnumParameter filtbw = m_parms.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
                IEnumParameter rbwShape = m_parms.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
                IBooleanParameterArray updateTraces = m_parms.SafeGet<IBooleanParameterArray>("Trace Update");
                IEnumParameterArray traceTypes = m_parms.SafeGet<IEnumParameterArray>("Detector");

                IEnumParameter emcStandard = m_parms.SafeGet<IEnumParameter>(Names.EmcStandard);
                // SafeGetIfExists allows a state without the wide-bandwidth parameter; null is
                // then handled like wide bandwidth off.
                IBooleanParameter wideBandwidth = m_parms.SafeGetIfExists<IBooleanParameter>("WideBandwidth");
                
                // FXD155422:
                rbwDatatable = m_gpsadb["RbwSetTenPercent"] as double[];

                // When an EMC standard is on, it overrides both the shape and the filter type in
                // choosing the table.
                if ((EmcStandard)emcStandard.Value != EmcStandard.Off)
                {
                    if (wideBandwidth != null && wideBandwidth.Value == true)
                     {
                        // Wide Bandwidth On:  channel filter table depends on Standard
                        if ((EmcStandard)emcStandard.Value == EmcStandard.Cispr)
                        {
                            rbwDatatable = m_gpsadb["RbwChannelTableCispr"] as double[];
                        }
                        else
                        {
                            rbwDatatable = m_gpsadb["RbwChannelTableMil"] as double[];
                        }

                        // Limit based on the new table
                        rbw.MaxValue = rbwDatatable[rbwDatatable.Length - 1];
                    }
                    else
                    {
                        // Wide Bandwidth Off:  restore limit, channel filter table depends on Standard
                        rbw.MaxValue = 1.0E+007;

                        if ((EmcStandard)emcStandard.Value == EmcStandard.Cispr)
                        {
                            rbwDatatable = m_gpsadb["RbwCisprTable"] as double[];
                        }
                        else
                        {
                            rbwDatatable = m_gpsadb["RbwMilTable"] as double[];
                        }
                        
                    }

                }
                
                else

                    if ((RbwShape)rbwShape.Value == RbwShape.Flattop)
                    {
                        // Flattop and Channel shapes pick their table without regard to the
                        // filter-type setting.
                        rbwDatatable = m_gpsadb["RbwFlattopTable"] as double[];
                    }
                    else if ((RbwShape)rbwShape.Value == RbwShape.Channel)
                    {
                        rbwDatatable = m_gpsadb["RbwChannelTable"] as double[];
                    }
                    else
                    {
                        // For the Gaussian shape, 6 dB, Noise and Impulse each have their own
                        // table; 3 dB keeps the default table.
                        if ((RbwFilterBw)filtbw.Value == RbwFilterBw.Six_dB)
                        {
                            rbwDatatable = m_gpsadb["RbwSixdBTable"] as double[];
                        }
                        else if ((RbwFilterBw)filtbw.Value == RbwFilterBw.Noise)
                        {
                            rbwDatatable = m_gpsadb["RbwNoiseTable"] as double[];
                        }
                        else if ((RbwFilterBw)filtbw.Value == RbwFilterBw.Impulse)
                        {
                            rbwDatatable = m_gpsadb["RbwImpulseTable"] as double[];
                        }
                    }

                // Precondition: curVal must equal a table entry exactly, because the search uses
                // double equality and has no bound.
                int tablePos = 0;
                while (curVal != rbwDatatable[tablePos])
                    tablePos++;
                // Example: in a 10-entry table with curVal at index 8, numTicks 5 gives 13, which
                // clamps to 9; from index 2, numTicks -4 gives -2, which clamps to 0.
                int nextPos = tablePos + numTicks;
                if (numTicks >= 0)
                {
                    if (nextPos >= rbwDatatable.Length)
                        nextPos = rbwDatatable.Length - 1;
                }
                else
                {
                    if (nextPos < 0)
                        nextPos = 0;
                }

                return rbwDatatable[nextPos];
            }
        }  
        #endregion RbwRpgProvider

        #region VbwStepProvider
        /// <summary>
        /// Arrow-key provider for VBW. It steps through the 1-3 sequence from 1 Hz up to 3 MHz,
        /// then jumps to 50 MHz.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class VbwStepProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider
        {
            IDataDictionary m_state;

            public VbwStepProvider(IDataDictionary state)
            {
                m_state = state;
            }

            /// <summary>
            /// Returns the first entry strictly greater than currentValue. Example: 300 skips 1
            /// through 300 and returns 1000, and an off-table 450 also returns 1000.
            /// </summary>
            private double GetNextValueUp(double currentValue)
            {
                //FXD155422
                double[] valTable = new double[] { 1, 3, 10, 
							30, 100, 300,
							1000, 3000, 10000,
							30000, 100000, 300000,
							1000000, 3000000, 50000000 };

                int valIndex = 0;
                while (valIndex < valTable.Length && currentValue >= valTable[valIndex])
                    valIndex++;
                // Clamp at the top: from 50 MHz or above, the index runs off the end and falls
                // back to 50 MHz.
                if (valIndex == valTable.Length)
                    valIndex--;

                return (valTable[valIndex]);
            }

            /// <summary>
            /// The table is descending, so this returns the first entry strictly below
            /// currentValue. Example: 300 returns 100, 450 returns 300, and values of 1 or less
            /// stay at 1.
            /// </summary>
            private double GetNextValueDown(double currentValue)
            {
                double[] valTable = new double[] { 50000000, 3000000, 1000000,
							300000, 100000, 30000,
							10000, 3000, 1000,
							300, 100, 30, 10, 3, 1 };

                int valIndex = 0;
                while (valIndex < valTable.Length && currentValue <= valTable[valIndex])
                    valIndex++;
                if (valIndex == valTable.Length)
                    valIndex--;

                return (valTable[valIndex]);
            }

            /// <summary>
            /// Applies one single step per count in the sign's direction, and a count of zero
            /// returns the value unchanged. Example: 300 with stepCount 2 goes to 1000, then to
            /// 3000.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                if (stepCount < 0)
                {
                    for (int i = 0; i < (-1 * stepCount); i++)
                        currentValue = GetNextValueDown(currentValue);
                }
                else if (stepCount > 0)
                {
                    for (int i = 0; i < stepCount; i++)
                        currentValue = GetNextValueUp(currentValue);
                }
                return currentValue;
            }
        } 
        #endregion VbwStepProvider


        #region VbwRpgProvider
        [System.ComponentModel.DesignerCategory("")]
        public class VbwRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider
        {

            IDataDictionary m_parms;
            Hashtable m_gpsadb;

            public VbwRpgProvider(IDataDictionary state)
            {
                m_parms = state;
                m_gpsadb = state.SafeGet<Hashtable>("PlatformDatabase");
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                IFrequencyParameter vbw = m_parms["Video Bandwidth"] as IFrequencyParameter;
                // The same table the constructor uses as the VBW entry quantizer.
                double[] tenPPD = m_gpsadb["VbwSetRpgTenPercent"] as double[];

                //find curVal in the tenPPD table
                int tablePos = 0;
                // Requires curVal to equal an entry exactly; the search has no bound.
                while (curVal != tenPPD[tablePos])
                    tablePos++;

                double currentVal = 0.0;

                // Each tick moves one table entry in the sign's direction and updates tablePos, so
                // multiple ticks accumulate.
                for (int i = 0; i < Math.Abs(numTicks); i++)
                {
                    if (numTicks < 0)
                    {
                        // Example: from index 3, numTicks -5 visits indexes 2 and 1; the remaining
                        // ticks yield tenPPD[0] without decrementing further.
                        if (tablePos > 1)
                            currentVal = tenPPD[--tablePos];
                        else
                            currentVal = tenPPD[0];
                    }
                    else
                    {
                        if (tablePos < tenPPD.Length - 1)
                            currentVal = tenPPD[++tablePos];
                        else
                            currentVal = curVal;

                    }
                }

                return currentVal;
            }
         }         
        #endregion

        #region VbwRbwRatioStepProvider
        /// <summary>
        /// Arrow-key provider for the VBW:RBW ratio. Only the sign of stepCount matters, and zero
        /// counts as Up. One call moves a single step through CommonPPDSequence.NextVal with twoPPD
        /// and a 0.1 resolution.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class VbwRbwRatioStepProvider :  Keysight.Ccl.Api.UI.INumericSequenceProvider,Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider
        {
            IDataDictionary m_state;
            double resolution;

            public VbwRbwRatioStepProvider(IDataDictionary state)
            {
                m_state = state;
                resolution = 0.1;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                StepDirection sd = stepCount >= 0 ? StepDirection.Up : StepDirection.Down;
                double val = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.twoPPD, sd, false);
                return val;
            }

        }
        #endregion

        #region VbwRbwRatioRpgProvider
        [System.ComponentModel.DesignerCategory("")]
        public class VbwRbwRatioRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider<double>,Keysight.Ccl.Api.UI.INumericStepProvider
        {
            IDataDictionary m_parms;
            Hashtable m_gpsadb;
            /// <summary>
            /// The same 29 values, 1 and 3 per decade from 1e-6 to 1e8, as the vbwRbwRatioSeq array
            /// in the factory constructor.
            /// </summary>
            double[] m_vbwrbwtable = new double[] { 1e-6, 3e-6, 1e-5, 3e-5, 1e-4, 3e-4, 1e-3, 3e-3, 1e-2, 3e-2, 1e-1, 3e-1, 1, 3, 1e1, 3e1, 1e2,
                                       3e2, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 1e7, 3e7, 1e8 };

            public VbwRbwRatioRpgProvider(IDataDictionary state)
            {
                m_parms = state;
                m_gpsadb = m_parms.SafeGet<Hashtable>("PlatformDatabase");
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                double step;

                // find the first table value not below the current value
                int tablePos = 0;
                // Example: curVal 2 stops at 3 (index 13), so +1 gives 10 and -1 gives 1. An exact
                // entry such as 3 also lands on index 13.
                while (m_vbwrbwtable[tablePos] < curVal)
                    tablePos++;

                tablePos += numTicks;
                // Clamps both ends. Example: index 2 with numTicks -5 gives -3, which clamps to 0
                // and returns 1e-6.
                if (tablePos < 0)
                    tablePos = 0;
                if (tablePos >= m_vbwrbwtable.Length)
                    tablePos = m_vbwrbwtable.Length - 1;
                step = m_vbwrbwtable[tablePos];
              
                return step;
            }
        }        
        #endregion

        #endregion Extenders
    }
