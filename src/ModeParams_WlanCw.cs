/*
 * Builds the WLAN CW mode parameters, plus two helpers that restrict a capture-interval value to
 * 0.067, 0.2 or 1.0. WlanModeParamFactory's constructor stores the measurement and creates its
 * parameters from the measurement's data dictionary and platform database. It binds each parameter
 * to a SCPI path built from ScpiStrings, then registers three enable flags with the measurement's
 * dependency resolver under the NameStringDepInfo names. The sequence provider steps between the
 * three interval values, and the quantizer snaps a typed value to one of them. Each keeps its own
 * copy of the three values, so a change to one must be made in the other too.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Collections;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class FrameCaptureIntervalSequenceProvider :
        INumericSequenceProvider,
        INumericSequenceProvider<double>,
        INumericStepProvider<double>,
        INumericStepProvider
    {
        /// <summary>
        /// Kept in ascending order, because GetNextValue treats a higher index as a larger value.
        /// </summary>
        private readonly double[] m_CaptureInterval = new double[3];

        public FrameCaptureIntervalSequenceProvider()
        {
            this.m_CaptureInterval[0] = 0.067;
            this.m_CaptureInterval[1] = 0.2;
            this.m_CaptureInterval[2] = 1.0;
        }

        /// <summary>
        /// Snaps currentValue to the nearest table entry, moves stepCount entries from there and
        /// clamps the result to the table ends. Example: 0.15 is 0.083 from 0.067, 0.05 from 0.2
        /// and 0.85 from 1.0, so it snaps to index 1. A stepCount of 1 then gives 1.0, 5 is clamped
        /// to index 2 and also gives 1.0, and -3 is clamped to index 0 and gives 0.067.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            double minDistance = double.PositiveInfinity;
            int nearestIndex = 0;
            for (int index = 0; index < this.m_CaptureInterval.Length; ++index)
            {
                double distance = this.m_CaptureInterval[index] - currentValue;
                // The strict comparison keeps the lower index on a tie, so a value exactly halfway
                // between two entries snaps down. A NaN input never passes this test and leaves
                // index 0.
                if (System.Math.Abs(distance) < minDistance)
                {
                    minDistance = System.Math.Abs(distance);
                    nearestIndex = index;
                }
            }
            // A stepCount of zero returns the nearest entry itself, which turns a value that is
            // not in the table into one that is.
            int newIndex = nearestIndex + stepCount;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            else if (newIndex >= this.m_CaptureInterval.Length)
            {
                newIndex = this.m_CaptureInterval.Length - 1;
            }
            return this.m_CaptureInterval[newIndex];
        }
    }

    [DesignerCategory("")]
    public class FrameCaptureIntervalQuantizer : INumericQuantizationProvider, INumericQuantizationProvider<double>
    {
        public FrameCaptureIntervalQuantizer()
        {

        }

        /// <summary>
        /// Maps a value to the nearest of 0.067, 0.2 and 1.0, using the midpoints 0.1335 and 0.6 as
        /// cut points. A value exactly on a midpoint goes up, whereas GetNextValue rounds a tie
        /// down. Example: 0.13 becomes 0.067, 0.1335 becomes 0.2 and 0.7 becomes 1.0. Values below
        /// 0.067 or above 1.0 match no branch and come back unchanged, so this does not clamp.
        /// </summary>
        public double AdjustValue(double currentValue)
        {
            double adjustedValue = currentValue;
            if (adjustedValue >= 0.067 && adjustedValue < 0.1335)
            {
                adjustedValue = 0.067;
            }
            else if (adjustedValue >= 0.067 && adjustedValue < 0.6)
            {
                adjustedValue = 0.2;
            }
            else if (adjustedValue >= 0.067 && adjustedValue <= 1.0)
            {
                adjustedValue = 1.0;
            }
            return adjustedValue;
        }
    }

    [DesignerCategory("")]
    public class WlanModeParamFactory : StateFactoryBase
    {
        // Keys of the RF envelope results.
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string MaxCurrentRfEnvPwr = "MaxCurrentRfEnvPwr";
        /// <summary>
        /// Aliases NameStrings.RfEnvelopeOn, so the outer key and the nested key are the same
        /// string and cannot drift apart.
        /// </summary>
        public const string RfEnvelopeOn = NameStrings.RfEnvelopeOn;
        public const string TxOutputLimitFailClear = "TxOutputLimitFailClear";

        // Keys of the burst capture settings.
        public const string BurstCount = "BurstCount";
        public const string BurstPrefixArray = "BurstPrefixArray";
        public const string BurstLengthArray = "BurstLengthArray";
        public const string BurstSuffixArray = "BurstSuffixArray";

        /// <summary>
        /// Holds the same three names that AddDependencyInfo registers; a new instigating flag must
        /// be added in both places for this list to include it.
        /// </summary>
        public static string[] WlanModeSetupRestartDepInfoNameList = new string[]
        { NameStringDepInfo.TxOutputSpecOnDepInfo,
          NameStringDepInfo.ModAccuracyOnDepInfo,
          NameStringDepInfo.RfEnvelopeOnDepInfo
        };        

        [DesignerCategory("")]
        public class NameStrings
        {
            public const string RadioStd = "RadioStd";
            public const string MeasOptimization = "MeasOptimization";
            public const string TxOutputSpecOn = "TxOutputSpecOn";
            public const string ModAccuracyOn = "ModAccuracyOn";
            public const string RfEnvelopeOn = "RfEnvelopeOn";
        }

        [DesignerCategory("")]
        public class NameStringDepInfo
        {
            public const string TxOutputSpecOnDepInfo = "TxOutputSpecOnDepInfo";
            public const string ModAccuracyOnDepInfo = "ModAccuracyOnDepInfo";
            public const string RfEnvelopeOnDepInfo = "RfEnvelopeOnDepInfo";
        }

        [DesignerCategory("")]
        public class ScpiStrings
        {
            private const string node = ":CWLan";
            private const string nodeSense = "[:SENSe]";
            private const string nodeRadio = ":RADio";
            private const string nodeSync = ":SYNC";
            private const string nodeChannel = ":CHANnel";

            public const string RadioStd = "[:SENSe]:RADio:STANdard";
            public const string MeasConfig = "[:SENSe]:CWLan";            
            /// <summary>
            /// Concatenated at compile time to "[:SENSe]:CWLan", the same string as MeasConfig.
            /// </summary>
            public const string MeasOptNode = "[:SENSe]" + node;   

        }

        /// <summary>
        /// STATIC and DYNAMIC carry ScpiName and GuiName attributes; NONE, Continuous and Packet
        /// carry neither.
        /// </summary>
        public enum BurstType
        {
            [ScpiName("STATic")]
            [GuiName("Static")]
            STATIC,
            [ScpiName("DYNamic")]
            [GuiName("Dynamic")]
            DYNAMIC,
            NONE,
            Continuous,
            Packet,
        }

        public enum MeasOptimization
        {
            [ScpiName("FAST")]
            [GuiName("Fast")]
            FAST,
            [ScpiName("BALanced")]
            [GuiName("Balanced")]
            BALANCED,
            [ScpiName("ACCuracy")]
            [GuiName("Accuracy")]
            ACCURACY
        }

        public enum RadioStd
        {
            [ScpiName("W11A")]
            [GuiName("802.11a")]
            STD_A,
            [ScpiName("W11B")]
            [GuiName("802.11b")]
            STD_B,
            [ScpiName("W11GOFDM")]
            [GuiName("802.11g-OFDM")]
            G_OFDM,
            [ScpiName("W11GDSSS")]
            [GuiName("802.11g-DSSS")]
            G_DSSS,
            [ScpiName("W11N")]
            [GuiName("802.11n")]
            STD_N
        }

        /// <summary>
        /// m_measBase must be assigned first because CreateDataObjects reads its DataDictionary.
        /// AddDependencyInfo must come after CreateDataObjects because it wraps the parameter
        /// fields, which are still null before then.
        /// </summary>
        public WlanModeParamFactory(MeasurementBase measBase)
            : base( "WlanModeParamFactory" )
        {
            this.m_measBase = measBase;
            CreateDataObjects();
            AddDependencyInfo();
        }

        protected void CreateDataObjects()
        {
            IDataDictionary dictionary = m_measBase.DataDictionary;
            // This cast throws InvalidCastException if the entry is not a Hashtable. The unboxing
            // casts to double further down throw if a key such as FreqMax is missing (Hashtable
            // then returns null) or holds a value that is not a double.
            Hashtable platformDatabase = (Hashtable)dictionary["PlatformDatabase"];

            m_measOptimization = new EnumParameter<MeasOptimization>( true );
            m_measOptimization.Key = NameStrings.MeasOptimization;
            m_measOptimization.DefaultValue = MeasOptimization.ACCURACY;
            m_measOptimization.DisplayName = "Meas Method";
            m_measOptimization.Value = m_measOptimization.DefaultValue;
            m_measOptimization.SaveRecallType = 0x16;
            // Example: the full path here is "[:SENSe]:CWLan:METHod".
            SetScpiCommand( m_measOptimization, ScpiStrings.MeasOptNode + ":METHod", doQuery: true, doWrite: true );

            m_radioStd = new EnumParameter<RadioStd>( true );
            m_radioStd.Key = NameStrings.RadioStd;
            m_radioStd.DefaultValue = RadioStd.STD_A;
            m_radioStd.DisplayName = "Radio Standard";
            m_radioStd.Value = m_radioStd.DefaultValue;
            m_radioStd.SaveRecallType = 0x16;
            SetScpiCommand( m_radioStd, ScpiStrings.RadioStd, doQuery: true, doWrite: true );

            m_txOutputSpecOn = new BooleanParameter();
            m_txOutputSpecOn.Key = NameStrings.TxOutputSpecOn;
            m_txOutputSpecOn.DefaultValue = false;
            m_txOutputSpecOn.Value = m_txOutputSpecOn.DefaultValue;
            m_txOutputSpecOn.DisplayName = "Tx Output Spectrum Enable";
            m_txOutputSpecOn.SaveRecallType = 0x16;
            SetScpiCommand( m_txOutputSpecOn, ScpiStrings.MeasOptNode + ":TOSPectrum[:ENABle]", doQuery: true, doWrite: true );

            m_modAccuracyOn = new BooleanParameter();
            m_modAccuracyOn.Key = NameStrings.ModAccuracyOn;
            m_modAccuracyOn.DefaultValue = false;
            m_modAccuracyOn.Value = m_modAccuracyOn.DefaultValue;
            m_modAccuracyOn.DisplayName = "Mod Accuracy Enable";
            m_modAccuracyOn.SaveRecallType = 0x16;
            SetScpiCommand( m_modAccuracyOn, ScpiStrings.MeasOptNode + ":EVM[:ENABle]", doQuery: true, doWrite: true );

            // An existing Center Frequency parameter is reused and reconfigured in place, so the
            // settings below also change it for every other holder of that object. If the entry is
            // not an IFrequencyParameter, the as-cast yields null and the next line throws.
            if (dictionary.Contains( "Center Frequency" ))
            {
                this.m_centerFrequency = dictionary["Center Frequency"] as IFrequencyParameter;
            }
            else
            {
                this.m_centerFrequency = new FrequencyParameter();
                this.m_centerFrequency.Key = "Center Frequency";
            }
            this.m_centerFrequency.Accuracy = AccuracyFactory.Complex( 11, 0 );
            this.m_centerFrequency.FormatString = "{0:A11}Hz";
            this.m_centerFrequency.DisplayName = "CH Freq";
            this.m_centerFrequency.FormattedValue = "10.000000000 GHz";
            // The limits sit 5.0 inside the platform range on each side; for example, a FreqMin of
            // 10 and a FreqMax of 100 give a range of 15 to 95. The default is copied from
            // CFDefault unchanged and is not checked against these limits.
            this.m_centerFrequency.MaxValue = (double) platformDatabase["FreqMax"] - 5.0;
            this.m_centerFrequency.MinValue = (double) platformDatabase["FreqMin"] + 5.0;
            this.m_centerFrequency.DefaultValue = (double) platformDatabase["CFDefault"];
            this.m_centerFrequency.Value = this.m_centerFrequency.DefaultValue;

            m_RfEnvelopeOn = new BooleanParameter();
            m_RfEnvelopeOn.Key = NameStrings.RfEnvelopeOn;
            // This enable flag defaults to true, unlike the other two, which default to false.
            m_RfEnvelopeOn.DefaultValue = true;
            m_RfEnvelopeOn.DisplayName = "Rf Envelope Enable";
            m_RfEnvelopeOn.Value = m_RfEnvelopeOn.DefaultValue;
            m_RfEnvelopeOn.SaveRecallType = 0x16;
            // No doQuery or doWrite arguments are passed, so this binding takes whatever defaults
            // SetScpiCommand declares instead of the explicit true, true used for the other
            // parameters.
            SetScpiCommand(m_RfEnvelopeOn, WlanModeParamFactory.ScpiStrings.MeasOptNode + ":TRACe:RF[:ENABle]");
        }

        /// <summary>
        /// Registers each enable flag as an instigating parameter under its NameStringDepInfo name;
        /// these are the same names collected in WlanModeSetupRestartDepInfoNameList.
        /// </summary>
        private void AddDependencyInfo()
        {
            DependencyResolver dependencyResolver = m_measBase.DependencyResolver;
            dependencyResolver.Add(new InstigationDepInfo(m_txOutputSpecOn, NameStringDepInfo.TxOutputSpecOnDepInfo));
            dependencyResolver.Add(new InstigationDepInfo(m_modAccuracyOn, NameStringDepInfo.ModAccuracyOnDepInfo));
            dependencyResolver.Add(new InstigationDepInfo(m_RfEnvelopeOn, NameStringDepInfo.RfEnvelopeOnDepInfo));
        }

        /// <summary>
        /// Holds either the shared dictionary instance or a new parameter, depending on what
        /// CreateDataObjects found.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;
        private IEnumParameter m_radioStd;
        private IEnumParameter m_measOptimization;
        private IBooleanParameter m_txOutputSpecOn;
        private IBooleanParameter m_modAccuracyOn;

        private BriroDor.Application.MeasurementBase m_measBase;
        private IBooleanParameter m_RfEnvelopeOn;
    }
}
