/*
 * Builds the decode settings and result values as parameter objects and, in ZigBee mode only,
 * binds three of them to SCPI commands under the measurement's node. The constructor only stores
 * the node and the mode. The InitializeFactory override then creates every parameter before it
 * connects SCPI. The settings are decode on/off, spread code type, data rate, count type, and
 * total bit and packet targets. Only the count type and the two totals are marked
 * HistoryControl.Menu. The result values (error and total counts, ratios and a decoded-bits list)
 * use HistoryControl.None, and the numeric ones allow NaN.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// This class contains all of the states that need to be saved/recalled for the decode settings.
    /// These includes states from data objects.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class DecodeStateFactory : StateFactoryBase
    {
        #region private data members

        /// <summary>
        /// Set once in the constructor; ConnectScpi checks it to decide whether any SCPI command is
        /// bound.
        /// </summary>
        private MeasMode _mode;

        /// <summary>
        /// Spliced between "[:SENSe]:" and each command path; the constructor also prefixes it to
        /// the name passed to the base class.
        /// </summary>
        private string _measScpiNode = string.Empty;
        #endregion

        #region protected data members

        protected IBooleanParameter _decodeState;

        protected IEnumParameter _spreadCodeType;

        /// <summary>
        /// Data-rate selection, defaulting to R1; in ZigBee mode it is bound to the
        /// DECode:DRATe:TYPE command.
        /// </summary>
        protected IEnumParameter _dateRate;
        protected IEnumParameter _decodeCountType;
        protected IDoubleParameter _decodeTotalBitCount;
        protected IDoubleParameter _decodeTotalPacketCount;
        /// <summary>
        /// From here to _packetErrRatio the fields hold decode results; they allow NaN, are shown
        /// in two-decimal exponent form and are not saved or recalled.
        /// </summary>
        protected IDoubleParameter _bitErrNum;
        protected IDoubleParameter _bitTotalNum;
        protected IDoubleParameter _bitErrRatio;
        protected IDoubleParameter _packetErrNum;
        protected IDoubleParameter _packetTotalNum;
        protected IDoubleParameter _packetErrRatio;
        /// <summary>
        /// List of float values under the key ResDecodeBitsV, also excluded from save/recall.
        /// </summary>
        protected SAListParameter<float> _decodedBitsV;

        #endregion

        /// <summary>
        /// Constructs an instance of the DecodeStateFactory class that contains all data that needs
        /// to be saved/recalled
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="measScpiNode">Contains the measurement scpi node</param>
        /// <param name="mode">The measurement mode</param>
        public DecodeStateFactory(IDataDictionary data, string measScpiNode, MeasMode mode)
            : base(measScpiNode + "DecodeStateFactory")
        {
            // With node "X" the base receives the name "XDecodeStateFactory", and ConnectScpi
            // later builds paths such as "[:SENSe]:X:DECode[:STATe]".
            _measScpiNode = measScpiNode;
            _mode = mode;
        }

        /// <summary>
        /// Initializes the factory
        /// </summary>
        protected override void InitializeFactory()
        {
            // The order is required: ConnectScpi passes these fields to SetScpiCommand, so calling
            // it first would hand over fields that are still null.
            InitDataObjects();
            ConnectScpi();
        }

        private void InitDataObjects()
        {

            _decodeState = new BooleanParameter
            {
                Key = "DecodeState",
                DefaultValue = false,
                Value = false,
            };

            _spreadCodeType = new EnumParameter<SpreadCodeType>(convert: true)
            {
                Key = "SpreadCodeType",
                DefaultValue = SpreadCodeType.Bits32,
                Value = SpreadCodeType.Bits32,
            };

            _dateRate = new EnumParameter<DataRateType>(convert: true)
            {
                Key = "DataRateType",
                DefaultValue = DataRateType.R1,
                Value = DataRateType.R1,
            };

            _decodeCountType = new EnumParameter<DecodeCountType>(convert: true)
            {
                Key = "DecodeCountType",
                DefaultValue = DecodeCountType.PER,
                Value = DecodeCountType.PER,
                SaveRecallType = HistoryControl.Menu,
            };

            // Bit-count target from 100 to 1e25, default 1e8. The knob steps by 1e3 and the step
            // keys by 1e5. The E4 format shows the default 1e8 as "1.0000E+008".
            _decodeTotalBitCount = new DoubleParameter()
            {
                Key = "DecodeTotalBitCount",
                MinValue = 100,
                MaxValue = 1e25,
                DefaultValue = 1e8,
                Value = 1e8,
                RpgProvider = new ConstantStepProvider(1E3),
                StepProvider = new ConstantStepProvider(100E3),
                FormatString = "{0:E4}",
                FormattedValueSuffix = "",
                SaveRecallType = HistoryControl.Menu,
            };


            // Same setup as the bit target except that the maximum is 1e12.
            _decodeTotalPacketCount = new DoubleParameter()
            {
                Key = "DecodeTotalPacketCount",
                MinValue = 100,
                MaxValue = 1e12,
                DefaultValue = 1e8,
                Value = 1e8,
                RpgProvider = new ConstantStepProvider(1E3),
                StepProvider = new ConstantStepProvider(100E3),
                FormatString = "{0:E4}",
                FormattedValueSuffix = "",
                SaveRecallType = HistoryControl.Menu,
            };
            
            _bitErrNum = new DoubleParameter()
            {
                Key = "ResErrorBitNum",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _bitTotalNum = new DoubleParameter()
            {
                Key = "ResTotalBitNum",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _bitErrRatio = new DoubleParameter()
            {
                Key = "ResBitErrorRatio",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _packetErrNum = new DoubleParameter()
            {
                Key = "ResErrorPacketNum",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _packetTotalNum = new DoubleParameter()
            {
                Key = "ResTotalPactketNum",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _packetErrRatio = new DoubleParameter()
            {
                Key = "ResPacketErrorRatio",
                FormatString = "{0:E2}",
                FormattedValueSuffix = string.Empty,
                NanAllowed = true,
                SaveRecallType = HistoryControl.None,
            };

            _decodedBitsV = new SAListParameter<float>
            {
                Key = "ResDecodeBitsV",
                SaveRecallType = HistoryControl.None,
            };
        }

        private void ConnectScpi()
        {
            // In any mode other than ZigBee no parameter gets a SCPI command.
            if (_mode == MeasMode.ZigBee)
            {
                this.SetScpiCommand(_decodeState, "[:SENSe]:" + _measScpiNode + ":DECode[:STATe]");
                this.SetScpiCommand(_dateRate, "[:SENSe]:" + _measScpiNode + ":DECode:DRATe:TYPE");
                // Only the packet target is bound; the bit target has no command here.
                this.SetScpiCommand(_decodeTotalPacketCount, "[:SENSe]:" + _measScpiNode + ":DECode:COUNt:PACKet");
            }
        }
    }
}
