using System;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary> Event arguments containing trace data. </summary>
    public class TraceDataEventArgs : EventArgs
    {
        private double _xDelta;
        private double _xStart;
        private double[] _trace;
        private int _numPoints;
        private int _numValidPoints;
        private int _index;

        /// <summary> X Delta </summary>
        public double XDelta { get { return _xDelta; } }

        /// <summary> X Start </summary>
        public double XStart { get { return _xStart; } }

        /// <summary> trace array </summary>
        public double[] Trace { get { return _trace; } }

        /// <summary> Num points </summary>
        public int NumPoints { get { return _numPoints; } }

        /// <summary> Num valid points </summary>
        public int NumValidPoints { get { return _numValidPoints; } }

        /// <summary> Index </summary>
        public int Index { get { return _index; } }

        /// <summary>
        /// Creates a new instance of TraceDataEventArgs.
        /// </summary>
        /// <param name="traceNum"> Trace index </param>
        /// <param name="start"> Xstart </param>
        /// <param name="delta"> XDelta </param>
        /// <param name="theTrace"> Trace data </param>
        /// <param name="points"> Number of points </param>
        /// <param name="validPoints"> Number of valid points </param>
        public TraceDataEventArgs(int traceNum, double start, double delta,
                                double[] theTrace, int points, int validPoints)
        {
            // The array is stored by reference, so later writes to it by the caller show through
            // Trace.
            _index = traceNum;
            _xDelta = delta;
            _xStart = start;
            _trace = theTrace;
            _numPoints = points;
            // NumPoints and NumValidPoints are stored as given and are not checked against the
            // length of Trace.
            _numValidPoints = validPoints;
        }
    }

    /// <summary> Event arguments containing scalar data. </summary>
    public class ScalarDataEventArgs : EventArgs
    {
        private double _value;
        private string _name;

        /// <summary> Value Name </summary>
        public double Value { get { return _value; } }

        /// <summary> Name of token </summary>
        public string Name { get { return _name; } }

        /// <summary>
        /// Creates a new instance of ScalarDataEventArgs.
        /// </summary>
        /// <param name="val"> Scalar value </param>
        /// <param name="name"> Name of token </param>
        public ScalarDataEventArgs(double val, string name)
        {
            _value = val;
            _name = name;
        }
    }

    /// <summary> Event arguments containing refresh type. </summary>
    public class RefreshEventArgs : EventArgs
    {
        private string _refreshType;

        /// <summary> Refresh Type </summary>
        public string RefreshType { get { return _refreshType; } }

        /// <summary>
        /// Creates a new instance of RefreshEventArgs.
        /// </summary>
        /// <param name="type"> Refresh Type </param>
        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }

    /// <summary> Event arguments containing setup parameter. </summary>
    public class ExecutedSetupParameterArgs : EventArgs
    {
        private RadioDevice _deviceType;
        private int _codeLevel;
        private int _codeNumber;
        private DemodIqBranchType _iqPart;
        private int _measOffset;
        private int _measInterval;
        private DemodBitsFormatType _demodBitsFormat;
        private int _baseCodeLength;
        private CodeOrderType _codeOrder;

        /// <summary> Device type </summary>
        public RadioDevice deviceType { get { return _deviceType; } }

        /// <summary> Code level </summary>
        public int codeLevel { get { return _codeLevel; } }

        /// <summary> Code number </summary>
        public int codeNumber { get { return _codeNumber; } }

        /// <summary> IQ information </summary>
        public DemodIqBranchType iqPart { get { return _iqPart; } }

        /// <summary> Measurement offset </summary>
        public int measOffset { get { return _measOffset; } }

        /// <summary> Measurement interval </summary>
        public int measInterval { get { return _measInterval; } }

        /// <summary> Demod bits format </summary>
        public DemodBitsFormatType demodBitsFormat { get { return _demodBitsFormat; } }

        /// <summary> Code order </summary>
        public CodeOrderType codeOrder { get { return _codeOrder; } }

        /// <summary> Length of base code </summary>
        public int baseCodeLength { get { return _baseCodeLength; } }

        /// <summary>
        /// Creates a new instance of ExecutedSetupParameterArgs.
        /// </summary>
        /// <param name="deviceType"> device type </param>
        /// <param name="codeLevel"> code level </param>
        /// <param name="codeNumber"> code number </param>
        /// <param name="iqPart"> I Phase or Q Phase or IQ Phase </param>
        /// <param name="measOffset"> measurent offset </param>
        /// <param name="measInterval"> measurement interval </param>
        /// <param name="demodBitsFormat"> demodulation bit format </param>
        /// <param name="baseCodeLength"> length of base code </param>
        /// <param name="codeOrder"> code order </param>
        public ExecutedSetupParameterArgs(RadioDevice deviceType, int codeLevel, int codeNumber,
            DemodIqBranchType iqPart, int measOffset, int measInterval, DemodBitsFormatType demodBitsFormat, int baseCodeLength, CodeOrderType codeOrder)
        {
            // The values are stored as given, and none is checked against another. For example,
            // codeLevel is not checked against baseCodeLength.
            _deviceType = deviceType;
            _codeLevel = codeLevel;
            _codeNumber = codeNumber;
            _iqPart = iqPart;
            _measOffset = measOffset;
            _measInterval = measInterval;
            _demodBitsFormat = demodBitsFormat;
            _baseCodeLength = baseCodeLength;
            _codeOrder = codeOrder;
        }

        /// <summary> Copy constructor </summary>
        public ExecutedSetupParameterArgs(ExecutedSetupParameterArgs original)
        {
            // All nine fields are copied, and the argument must not be null. Since every field is
            // a value, the copy shares nothing with the original.
            this._deviceType = original.deviceType;
            this._codeLevel = original.codeLevel;
            this._codeNumber = original.codeNumber;
            this._iqPart = original.iqPart;
            this._measOffset = original.measOffset;
            this._measInterval = original.measInterval;
            this._demodBitsFormat = original.demodBitsFormat;
            this._codeOrder = original.codeOrder;
            this._baseCodeLength = original.baseCodeLength;
        }
    }

    /// <summary> Event arguments containing IqErrorMetrics Measurement data. </summary>
    public class IqErrorMetricsEventArgs : EventArgs
    {
        private string _modScheme;
        private double _evmRms;
        private double _evmPeak;
        private double _magError;
        private double _phaseError;
        private double _totalPower;
        private double _channelPower;

        /// <summary> Modulation scheme </summary>
        public string modScheme { get { return _modScheme; } }
        /// <summary> EVM RMS (%) </summary>
        public double evmRms { get { return _evmRms; } }
        /// <summary> EVM PEAK (%) </summary>
        public double evmPeak { get { return _evmPeak; } }
        /// <summary> Magnitude Error (%) </summary>
        public double magError { get { return _magError; } }
        /// <summary> Phase Error (rad) </summary>
        public double phaseError { get { return _phaseError; } }
        /// <summary> Total power (dBm) </summary>
        public double totalPower { get { return _totalPower; } }
        /// <summary> Channel power (dB) </summary>
        public double channelPower { get { return _channelPower; } }

        /// <summary>
        /// Creates a new instance of IqErrorMetricsEventArgs.
        /// </summary>
        /// <param name="modScheme"> Modulation Scheme </param>
        /// <param name="evmRms"> EVM RMS (%) </param>
        /// <param name="evmPeak"> EVM PEAK (%) </param>
        /// <param name="magError"> Magnitude Error (%) </param>
        /// <param name="phaseError"> Phase Error (rad) </param>
        /// <param name="totalPower"> Total power (dBm) </param>
        /// <param name="channelPower"> Channel power (dB) </param>
        public IqErrorMetricsEventArgs(string modScheme, double evmRms, double evmPeak,
            double magError, double phaseError, double totalPower, double channelPower)
        {
            _modScheme = modScheme;
            _evmRms = evmRms;
            _evmPeak = evmPeak;
            _magError = magError;
            _phaseError = phaseError;
            _totalPower = totalPower;
            _channelPower = channelPower;
        }
    }

    /// <summary> Event arguments containing CdpMetrics Measurement data. </summary>
    public class CdpMetricsEventArgsDownlink : EventArgs
    {
        private double _totalPower;
        private double _totalActiveCh;
        private double _pich;
        private double _timeOffset;
        private double _maxActiveCh;
        private double _avgActiveCh;
        private double _maxInactiveCh;
        private double _avgInactiveCh;
        private int _numOfActiveCh;

        /// <summary> TotalPower </summary>
        public double totalPower { get { return _totalPower; } }
        /// <summary> TotalActiveCh </summary>
        public double totalActiveCh { get { return _totalActiveCh; } }
        /// <summary> Pich </summary>
        public double pich { get { return _pich; } }
        /// <summary> TimeOffset </summary>
        public double timeOffset { get { return _timeOffset; } }
        /// <summary> MaxActiveCh </summary>
        public double maxActiveCh { get { return _maxActiveCh; } }
        /// <summary> AvgActiveCh </summary>
        public double avgActiveCh { get { return _avgActiveCh; } }
        /// <summary> MaxInactiveCh </summary>
        public double maxInactiveCh { get { return _maxInactiveCh; } }
        /// <summary> AvgInactiveCh </summary>
        public double avgInactiveCh { get { return _avgInactiveCh; } }
        /// <summary> NumOfActiveCh </summary>
        public int numOfActiveCh { get { return _numOfActiveCh; } }

        /// <summary>
        /// Creates a new instance of CdpMetricsEventArgsDownlink.
        /// </summary>
        /// <param name="totalPower"> TotalPower </param>
        /// <param name="totalActiveCh"> TotalActiveCh </param>
        /// <param name="pich"> Pich </param>
        /// <param name="timeOffset"> TimeOffset </param>
        /// <param name="maxActiveCh"> MaxActiveCh </param>
        /// <param name="avgActiveCh"> AvgActiveCh </param>
        /// <param name="maxInactiveCh"> MaxInactiveCh </param>
        /// <param name="avgInactiveCh"> AvgInactiveCh </param>
        /// <param name="numOfActiveCh"> NumOfActiveCh </param>
        public CdpMetricsEventArgsDownlink(double totalPower, double totalActiveCh,
            double pich, double timeOffset, double maxActiveCh, double avgActiveCh,
            double maxInactiveCh, double avgInactiveCh, int numOfActiveCh)
        {
            _totalPower = totalPower;
            _totalActiveCh = totalActiveCh;
            _pich = pich;
            _timeOffset = timeOffset;
            _maxActiveCh = maxActiveCh;
            _avgActiveCh = avgActiveCh;
            _maxInactiveCh = maxInactiveCh;
            _avgInactiveCh = avgInactiveCh;
            _numOfActiveCh = numOfActiveCh;
        }

        /// <summary> Constructor for Invalid CdpMetricsEventArgsDownlink </summary>
        public CdpMetricsEventArgsDownlink(double invalidNumber)
        {
            // The argument is ignored. Every field, including the int channel count, is set to the
            // sentinel -999 to mark the metrics as invalid.
            _totalPower = -999;
            _totalActiveCh = -999;
            _pich = -999;
            _timeOffset = -999;
            _maxActiveCh = -999;
            _avgActiveCh = -999;
            _maxInactiveCh = -999;
            _avgInactiveCh = -999;
            _numOfActiveCh = -999;
        }
    }

    /// <summary> Event arguments containing CdpMetrics Measurement data. </summary>
    public class CdpMetricsEventArgsUplink : EventArgs
    {
        private double _totalPower;
        private double _totalActiveCh;
        private double _iAvgActiveCh;
        private double _iMaxInactiveCh;
        private double _qAvgActiveCh;
        private double _qMaxInactiveCh;
        private int _numOfActiveCh;
        private double _iAvgInactiveCh;
        private double _qAvgInactiveCh;

        /// <summary> TotalPower </summary>
        public double totalPower { get { return _totalPower; } }
        /// <summary> TotalActiveCh </summary>
        public double totalActiveCh { get { return _totalActiveCh; } }
        /// <summary> IAvgActiveCh </summary>
        public double iAvgActiveCh { get { return _iAvgActiveCh; } }
        /// <summary> IMaxInactiveCh </summary>
        public double iMaxInactiveCh { get { return _iMaxInactiveCh; } }
        /// <summary> QAvgActiveCh </summary>
        public double qAvgActiveCh { get { return _qAvgActiveCh; } }
        /// <summary> QMaxInactiveCh </summary>
        public double qMaxInactiveCh { get { return _qMaxInactiveCh; } }
        /// <summary> NumOfActiveCh </summary>
        public int numOfActiveCh { get { return _numOfActiveCh; } }
        /// <summary> IAvgInactiveCh </summary>
        public double iAvgInactiveCh { get { return _iAvgInactiveCh; } }
        /// <summary> QAvgInactiveCh </summary>
        public double qAvgInactiveCh { get { return _qAvgInactiveCh; } }

        /// <summary>
        /// Creates a new instance of CdpMetricsEventArgsUplink.
        /// </summary>
        /// <param name="totalPower"> TotalPower </param>
        /// <param name="totalActiveCh"> TotalActiveCh </param>
        /// <param name="iAvgActiveCh"> IAvgActiveCh </param>
        /// <param name="iMaxInactiveCh"> IMaxInactiveCh </param>
        /// <param name="qAvgActiveCh"> QAvgActiveCh </param>
        /// <param name="qMaxInactiveCh"> QMaxInactiveCh </param>
        /// <param name="numOfActiveCh"> NumOfActiveCh </param>
        /// <param name="iAvgInactiveCh"> IAvgInactiveCh </param>
        /// <param name="qAvgInactiveCh"> QAvgInactiveCh </param>
        public CdpMetricsEventArgsUplink(double totalPower, double totalActiveCh,
            double iAvgActiveCh, double iMaxInactiveCh, double qAvgActiveCh,
            double qMaxInactiveCh, int numOfActiveCh, double iAvgInactiveCh, double qAvgInactiveCh)
        {
            _totalPower = totalPower;
            _totalActiveCh = totalActiveCh;
            _iAvgActiveCh = iAvgActiveCh;
            _iMaxInactiveCh = iMaxInactiveCh;
            _qAvgActiveCh = qAvgActiveCh;
            _qMaxInactiveCh = qMaxInactiveCh;
            _numOfActiveCh = numOfActiveCh;
            _iAvgInactiveCh = iAvgInactiveCh;
            _qAvgInactiveCh = qAvgInactiveCh;
        }

        /// <summary> Constructor for Invalid CdpMetricsEventArgsUplink </summary>
        public CdpMetricsEventArgsUplink(double invalidNumber)
        {
            // The argument is ignored here as well. Every field is set to -999 so readers can tell
            // invalid metrics from a real result.
            _totalPower = -999;
            _totalActiveCh = -999;
            _iAvgActiveCh = -999;
            _iMaxInactiveCh = -999;
            _qAvgActiveCh = -999;
            _qMaxInactiveCh = -999;
            _numOfActiveCh = -999;
            _iAvgInactiveCh = -999;
            _qAvgInactiveCh = -999;
        }
    }

    /// <summary> Event arguments containing Demod Bits metrics </summary>
    public class DemodBitsMetrics : EventArgs
    {
        private int _pilotBitsLength;
        private int _slotNumber;
        /// <summary> Pilot bits length </summary>
        public int pilotBitsLength { get { return _pilotBitsLength; } }
        /// <summary> Slot number </summary>
        public int slotNumber { get { return _slotNumber; } }

        /// <summary>
        /// Creates a new instance of DemodBitsMetrics.
        /// </summary>
        /// <param name="pilotBitsLength"> Pilot bits length </param>
        /// <param name="slotNumber"> Slot number </param>
        public DemodBitsMetrics(int pilotBitsLength, int slotNumber)
        {
            _pilotBitsLength = pilotBitsLength;
            _slotNumber = slotNumber;
        }
    }

    /// <summary> Event arguments containing RC5 measurement data. </summary>
    public class CodeDomainMeasEventArgs : EventArgs
    {
        private ExecutedSetupParameterArgs _executedSetupParameterArgs;
        private TraceDataEventArgs _cdpEventArgs;
        private TraceDataEventArgs _cdeEventArgs;
        private TraceDataEventArgs _activeStateEventArgs;
        private int[] _symbolWidthEventArgs;
        private CdpMetricsEventArgsDownlink _cdpMetricsEventArgsDownlink;
        private CdpMetricsEventArgsUplink _cdpMetricsEventArgsUplink;
        private TraceDataEventArgs _magErrorVsSymbolEventArgs;
        private TraceDataEventArgs _phaseErrorVsSymbolEventArgs;
        private TraceDataEventArgs _evmVsSymbolEventArgs;
        private IqErrorMetricsEventArgs _iqErrorMetricsEventArgs;
        private TraceDataEventArgs _symbolPowerEventArgs;
        private TraceDataEventArgs _chipPowerEventArgs;
        private Double[] _demodBitsTrace;
        private DemodBitsMetrics _demodBitsMetrics;
        private TraceDataEventArgs _iqSymbolVectorEventArgs;

        /// <summary> ExecutedSetupParameterArgs </summary>
        public ExecutedSetupParameterArgs executedSetupParameterArgs { get { return _executedSetupParameterArgs; } }
        /// <summary> CdpTrace </summary>
        public TraceDataEventArgs cdpEventArgs { get { return _cdpEventArgs; } }
        /// <summary> CdeTrace </summary>
        public TraceDataEventArgs cdeEventArgs { get { return _cdeEventArgs; } }
        /// <summary> ActiveStateTrace </summary>
        public TraceDataEventArgs activeStateEventArgs { get { return _activeStateEventArgs; } }
        /// <summary> _symbolWidthEventArgs </summary>
        public int[] symbolWidthEventArgs { get { return _symbolWidthEventArgs; } }
        /// <summary> cdpMetricsEventArgsDownlink </summary>
        public CdpMetricsEventArgsDownlink cdpMetricsEventArgsDownlink { get { return _cdpMetricsEventArgsDownlink; } }
        /// <summary> cdpMetricsEventArgsUplink </summary>
        public CdpMetricsEventArgsUplink cdpMetricsEventArgsUplink { get { return _cdpMetricsEventArgsUplink; } }
        /// <summary> magErrorVsSymbolEventArgs </summary>
        public TraceDataEventArgs magErrorVsSymbolEventArgs { get { return _magErrorVsSymbolEventArgs; } }
        /// <summary> phaseErrorVsSymbolEventArgs </summary>
        public TraceDataEventArgs phaseErrorVsSymbolEventArgs { get { return _phaseErrorVsSymbolEventArgs; } }
        /// <summary> evmVsSymbolEventArgs </summary>
        public TraceDataEventArgs evmVsSymbolEventArgs { get { return _evmVsSymbolEventArgs; } }
        /// <summary> iqErrorMetricsEventArgs </summary>
        public IqErrorMetricsEventArgs iqErrorMetricsEventArgs { get { return _iqErrorMetricsEventArgs; } }
        /// <summary> symbolPowerEventArgs </summary>
        public TraceDataEventArgs symbolPowerEventArgs { get { return _symbolPowerEventArgs; } }
        /// <summary> chipPowerEventArgs </summary>
        public TraceDataEventArgs chipPowerEventArgs { get { return _chipPowerEventArgs; } }
        /// <summary> demodBits Trace </summary>
        public Double[] demodBitsTrace { get { return _demodBitsTrace; } }
        /// <summary> demodBits metrics </summary>
        public DemodBitsMetrics demodBitsMetrics { get { return _demodBitsMetrics; } }
        /// <summary> iqSymbolVectorEventArgs </summary>
        public TraceDataEventArgs IqSymbolVectorEventArgs { get { return _iqSymbolVectorEventArgs; } }

        /// <summary>
        /// Creates a new instance of CodeDomainMeasEventArgs.
        /// </summary>
        /// <param name="executedSetupParameterArgs"> ExecutedSetupParameterArgs </param>
        /// <param name="cdpEventArgs"> CdpTrace </param>
        /// <param name="cdeEventArgs"> CdeTrace </param>
        /// <param name="activeStateEventArgs"> ActiveStateTrace </param>
        /// <param name="symbolWidthEventArgs"> _symbolWidthEventArgs </param>
        /// <param name="cdpMetricsEventArgsDownlink"> cdpMetricsEventArgsDownlink </param>
        /// <param name="cdpMetricsEventArgsUplink"> cdpMetricsEventArgsUplink </param>
        /// <param name="magErrorVsSymbolEventArgs"> magErrorVsSymbolEventArgs </param>
        /// <param name="phaseErrorVsSymbolEventArgs"> phaseErrorVsSymbolEventArgs </param>
        /// <param name="evmVsSymbolEventArgs"> evmVsSymbolEventArgs </param>
        /// <param name="iqErrorMetricsEventArgs"> iqErrorMetricsEventArgs </param>
        /// <param name="symbolPowerEventArgs"> symbolPowerEventArgs </param>
        /// <param name="chipPowerEventArgs"> chipPowerEventArgs </param>
        /// <param name="demodBitsTrace"> demodBits Trace </param>
        /// <param name="demodBitsMetrics"> demodBits metrics </param>
        /// <param name="iqSymbolVectorEventArgs"> iqSymbolVectorEventArgs </param>
        public CodeDomainMeasEventArgs(ExecutedSetupParameterArgs executedSetupParameterArgs,
            TraceDataEventArgs cdpEventArgs, TraceDataEventArgs cdeEventArgs, TraceDataEventArgs activeStateEventArgs,
            int[] symbolWidthEventArgs, CdpMetricsEventArgsDownlink cdpMetricsEventArgsDownlink,
            CdpMetricsEventArgsUplink cdpMetricsEventArgsUplink, TraceDataEventArgs magErrorVsSymbolEventArgs,
            TraceDataEventArgs phaseErrorVsSymbolEventArgs, TraceDataEventArgs evmVsSymbolEventArgs,
            IqErrorMetricsEventArgs iqErrorMetricsEventArgs, TraceDataEventArgs symbolPowerEventArgs,
            TraceDataEventArgs chipPowerEventArgs, Double[] demodBitsTrace,
            DemodBitsMetrics demodBitsMetrics, TraceDataEventArgs iqSymbolVectorEventArgs)
        {
            // All parts are stored by reference with no null checks. Downlink and uplink metrics
            // each have their own slot, so either may be left unset.
            _executedSetupParameterArgs = executedSetupParameterArgs;
            _cdpEventArgs = cdpEventArgs;
            _cdeEventArgs = cdeEventArgs;
            _activeStateEventArgs = activeStateEventArgs;
            _symbolWidthEventArgs = symbolWidthEventArgs;
            _cdpMetricsEventArgsDownlink = cdpMetricsEventArgsDownlink;
            _cdpMetricsEventArgsUplink = cdpMetricsEventArgsUplink;
            _magErrorVsSymbolEventArgs = magErrorVsSymbolEventArgs;
            _phaseErrorVsSymbolEventArgs = phaseErrorVsSymbolEventArgs;
            _evmVsSymbolEventArgs = evmVsSymbolEventArgs;
            _iqErrorMetricsEventArgs = iqErrorMetricsEventArgs;
            _symbolPowerEventArgs = symbolPowerEventArgs;
            _chipPowerEventArgs = chipPowerEventArgs;
            _demodBitsTrace = demodBitsTrace;
            _demodBitsMetrics = demodBitsMetrics;
            _iqSymbolVectorEventArgs = iqSymbolVectorEventArgs;
        }
    }

    /// <summary>
    /// Carries a single paging request, which is set at construction and cannot be changed
    /// afterwards.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        public enum PagingType
        {
            PrevPage,   // Move to previous page
            NextPage,   // Move to next page
            ScrollUp,   // Scroll up (move to previous row)
            ScrollDown, // Scroll down(move to next row)
            FirstPage,  // Move to the first page
            LastPage    // Move to the last page
        };

        PagingEventArgs.PagingType _pagingType;

        public PagingEventArgs.PagingType PagingTypeValue
        {
            get
            {
                return _pagingType;
            }
        }

        public PagingEventArgs(PagingEventArgs.PagingType pagingType)
        {
            _pagingType = pagingType;
        }
    }
}
