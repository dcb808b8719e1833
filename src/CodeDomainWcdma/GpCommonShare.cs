/*
 * Converts between numeric settings and enum values for the code domain measurement, and defines
 * event argument classes for traces, named scalars, refresh notices and the executed setup.
 * CalculateUtil holds no state. Each of its static methods maps a number or an enum through a
 * fixed chain of ranges or cases. Several methods come in pairs where a round trip from enum to
 * number and back returns the same enum, such as GetCaptureIntervalType with
 * GetCaptureIntervalValue and GetIqRotationType with GetIqAxisRotationValue. The event argument
 * classes store what their constructor receives and expose it only through getters.
 */
using System;
using BriroDor.Types;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.MAC.WcdmaCodeSearch;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Only static helpers and no fields, so calls can be made in any order.
    /// </summary>
    public class CalculateUtil
    {
        /// <summary>
        /// Only ids 0, 2 and 4 have labels; any other id, including 1 or 3, yields the placeholder
        /// ---.
        /// </summary>
        public static string GetModSchemeInString(int modSchemeId)
        {
            switch (modSchemeId)
            {
                case 0:
                    return "QPSK";
                case 2:
                    return "16QAM";
                case 4:
                    return "64QAM";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Uses its own id range, 10 to 17. Ids 10 and 11 share one label, and so do 12 and 13, so
        /// the label alone cannot tell those ids apart. Ids from the other method's range, such as
        /// 0, fall to ---.
        /// </summary>
        public static string GetModSchemeIQInString(int modSchemeId)
        {
            switch (modSchemeId)
            {
                case 10:
                case 11:
                    return "BPSK";

                case 12:
                case 13:
                    return "4PAM";

                case 14:
                    return "BPSK-IQ";

                case 15:
                    return "4PAM+BPSK";

                case 16:
                    return "BPSK+4PAM";

                case 17:
                    return "4PAM-IQ";

                default:
                    return "---";
            }
        }

        /// <summary>
        /// Snaps an interval to a type using band edges that sit midway between the values of
        /// GetCaptureIntervalValue. For example, 5.0 falls in 3.5 to 6.0 and gives FRAME_4, 1.4
        /// gives FRAME_1, and anything from 12.0 up gives FRAME_16.
        /// </summary>
        public static CaptureIntervalType GetCaptureIntervalType(double captureInterval)
        {
            // This start value survives only when no branch matches, which for a double happens
            // only with NaN, because every comparison with NaN is false.
            var retVal = CaptureIntervalType.FRAME_1;

            // Everything below 0.2, including zero and negative intervals, becomes SLOT_1.
            if (captureInterval < 0.2)
            {
                retVal = CaptureIntervalType.SLOT_1;
            }
            else if (0.2 <= captureInterval && captureInterval < 1.0)
            {
                retVal = CaptureIntervalType.SLOT_3;
            }
            else if (1.0 <= captureInterval && captureInterval < 1.5)
            {
                retVal = CaptureIntervalType.FRAME_1;
            }
            else if (1.5 <= captureInterval && captureInterval < 2.5)
            {
                retVal = CaptureIntervalType.FRAME_2;
            }
            else if (2.5 <= captureInterval && captureInterval < 3.5)
            {
                retVal = CaptureIntervalType.FRAME_3;
            }
            else if (3.5 <= captureInterval && captureInterval < 6.0)
            {
                retVal = CaptureIntervalType.FRAME_4;
            }
            else if (6.0 <= captureInterval && captureInterval < 12.0)
            {
                retVal = CaptureIntervalType.FRAME_8;
            }
            else if (12.0 <= captureInterval)
            {
                retVal = CaptureIntervalType.FRAME_16;
            }

            return retVal;
        }

        /// <summary>
        /// Reverse of GetCaptureIntervalType: each value returned here maps back to the same type
        /// there. For example, FRAME_8 gives 8.0, which lies in the 6.0 to 12.0 band.
        /// </summary>
        public static double GetCaptureIntervalValue(CaptureIntervalType captureIntervalTypeValue)
        {
            switch (captureIntervalTypeValue)
            {
                case CaptureIntervalType.SLOT_1:
                    return 0.067;
                case CaptureIntervalType.SLOT_3:
                    return 0.2;
                case CaptureIntervalType.FRAME_1:
                    return 1.0;
                case CaptureIntervalType.FRAME_2:
                    return 2.0;
                case CaptureIntervalType.FRAME_3:
                    return 3.0;
                case CaptureIntervalType.FRAME_4:
                    return 4.0;
                case CaptureIntervalType.FRAME_8:
                    return 8.0;
                case CaptureIntervalType.FRAME_16:
                    return 16.0;
                // Reached only by values outside the listed members, such as an integer cast to
                // the enum.
                default:
                    return 1.0; // default
            }
        }

        /// <summary>
        /// Floors the interval into a band and gives 15 slots per unit: 5.0 lies in 4.0 to 8.0 and
        /// gives 60, and intervals below 1.0 give 1 or 3. Its edges differ from
        /// GetCaptureIntervalType, so 1.7 gives 15 slots here but FRAME_2 there.
        /// </summary>
        public static int GetTotalNumSlots(double captureInterval)
        {
            // Kept only for NaN input, which fails every comparison below.
            var totalNumSlots = 1;
            if (captureInterval < 0.2)
            {
                totalNumSlots = 1;
            }
            else if (captureInterval >= 0.2 && captureInterval < 1.0)
            {
                totalNumSlots = 3;
            }
            else if (captureInterval >= 1.0 && captureInterval < 2.0)
            {
                totalNumSlots = 15;
            }
            else if (captureInterval >= 2.0 && captureInterval < 3.0)
            {
                totalNumSlots = 30;
            }
            else if (captureInterval >= 3.0 && captureInterval < 4.0)
            {
                totalNumSlots = 45;
            }
            else if (captureInterval >= 4.0 && captureInterval < 8.0)
            {
                totalNumSlots = 60;
            }
            else if (captureInterval >= 8.0 && captureInterval < 16.0)
            {
                totalNumSlots = 120;
            }
            else if (captureInterval >= 16.0)
            {
                totalNumSlots = 240;
            }

            return totalNumSlots;
        }

        /// <summary>
        /// Multiplies numOfIQPoints / samplingRate by 100, then floors the result to one of the
        /// values GetCaptureIntervalValue returns, using the band edges of GetTotalNumSlots. For
        /// example, 25000 points at 1000000 gives 0.025 * 100 = 2.5, which lies in 2.0 to 3.0 and
        /// returns 2.0.
        /// </summary>
        public static double GetCaptureIntervalByIQPoints(int numOfIQPoints, double samplingRate)
        {
            // The int is promoted to double before dividing, so nothing is truncated. A
            // samplingRate of zero gives infinity for positive points, which returns 16.0, while 0
            // / 0 gives NaN, which keeps 0.067.
            var captureInterval = (numOfIQPoints / samplingRate) * 100.0;
            var dsIntervalValue = 0.067;

            if (captureInterval < 0.2)
            {
                dsIntervalValue = 0.067;
            }
            else if (captureInterval >= 0.2 && captureInterval < 1.0)
            {
                dsIntervalValue = 0.2;
            }
            else if (captureInterval >= 1.0 && captureInterval < 2.0)
            {
                dsIntervalValue = 1.0;
            }
            else if (captureInterval >= 2.0 && captureInterval < 3.0)
            {
                dsIntervalValue = 2.0;
            }
            else if (captureInterval >= 3.0 && captureInterval < 4.0)
            {
                dsIntervalValue = 3.0;
            }
            else if (captureInterval >= 4.0 && captureInterval < 8.0)
            {
                dsIntervalValue = 4.0;
            }
            else if (captureInterval >= 8.0 && captureInterval < 16.0)
            {
                dsIntervalValue = 8.0;
            }
            else if (captureInterval >= 16.0)
            {
                dsIntervalValue = 16.0;
            }

            return dsIntervalValue;
        }

        /// <summary>
        /// Snaps an angle to the nearest multiple of 45 between -135 and 180, with band edges at
        /// the midpoints. For example, 30.0 gives 45.0. Ties move away from zero: 22.5 gives 45.0
        /// and -22.5 gives -45.0.
        /// </summary>
        public static double RoundupIqRotation(double iqRotationValue)
        {
            // Stays 0.0 only for NaN, because the bands below together cover every other double.
            var iqRotationValueRounded = 0.0;

            // +
            if (-22.5 < iqRotationValue &&
                iqRotationValue < 22.5)
            {
                iqRotationValueRounded = 0.0;
            }
            else if (22.5 <= iqRotationValue &&
                     iqRotationValue < 67.5)
            {
                iqRotationValueRounded = 45.0;
            }
            else if (67.5 <= iqRotationValue &&
                     iqRotationValue < 112.5)
            {
                iqRotationValueRounded = 90.0;
            }
            else if (112.5 <= iqRotationValue &&
                     iqRotationValue < 157.5)
            {
                iqRotationValueRounded = 135.0;
            }
            else if (157.5 <= iqRotationValue)
            {
                // Open at the top: any value of 157.5 or more, such as 400.0, becomes 180.0 with
                // no wrapping.
                iqRotationValueRounded = 180.0;
            }

                // -
            else if (-22.5 >= iqRotationValue &&
                     iqRotationValue > -67.5)
            {
                iqRotationValueRounded = -45.0;
            }
            else if (-67.5 >= iqRotationValue &&
                     iqRotationValue > -112.5)
            {
                iqRotationValueRounded = -90.0;
            }
            else if (-112.5 >= iqRotationValue)
            {
                // Open at the bottom: every value at or below -112.5, such as -170.0, becomes
                // -135.0; there is no -180 result.
                iqRotationValueRounded = -135.0;
            }

            return iqRotationValueRounded;
        }

        /// <summary>
        /// Uses the same bands as RoundupIqRotation but returns the enum, so both methods must
        /// change together to stay consistent. For example, -100.0 gives MINUS90 here and -90.0
        /// there.
        /// </summary>
        public static IqAxisRotationType GetIqRotationType(double iqRotationValue)
        {
            var iqRotationType = IqAxisRotationType.ZERO;

            // +
            if (-22.5 < iqRotationValue &&
                iqRotationValue < 22.5)
            {
                iqRotationType = IqAxisRotationType.ZERO;
            }
            else if (22.5 <= iqRotationValue &&
                     iqRotationValue < 67.5)
            {
                iqRotationType = IqAxisRotationType.PLUS45;
            }
            else if (67.5 <= iqRotationValue &&
                     iqRotationValue < 112.5)
            {
                iqRotationType = IqAxisRotationType.PLUS90;
            }
            else if (112.5 <= iqRotationValue &&
                     iqRotationValue < 157.5)
            {
                iqRotationType = IqAxisRotationType.PLUS135;
            }
            else if (157.5 <= iqRotationValue)
            {
                iqRotationType = IqAxisRotationType.PLUS180;
            }

                // -
            else if (-22.5 >= iqRotationValue &&
                     iqRotationValue > -67.5)
            {
                iqRotationType = IqAxisRotationType.MINUS45;
            }
            else if (-67.5 >= iqRotationValue &&
                     iqRotationValue > -112.5)
            {
                iqRotationType = IqAxisRotationType.MINUS90;
            }
            else if (-112.5 >= iqRotationValue)
            {
                iqRotationType = IqAxisRotationType.MINUS135;
            }

            return iqRotationType;
        }

        /// <summary>
        /// Reverse of GetIqRotationType: each listed member yields an angle that maps back to that
        /// member.
        /// </summary>
        public static double GetIqAxisRotationValue(IqAxisRotationType iqAxisRotationTypeValue)
        {
            var iqAxisRotationValue = 0.0;
            switch (iqAxisRotationTypeValue)
            {
                case IqAxisRotationType.ZERO:
                    iqAxisRotationValue = 0.0;
                    break;
                case IqAxisRotationType.PLUS45:
                    iqAxisRotationValue = 45.0;
                    break;
                case IqAxisRotationType.PLUS90:
                    iqAxisRotationValue = 90.0;
                    break;
                case IqAxisRotationType.PLUS135:
                    iqAxisRotationValue = 135.0;
                    break;
                case IqAxisRotationType.PLUS180:
                    iqAxisRotationValue = 180.0;
                    break;
                case IqAxisRotationType.MINUS45:
                    iqAxisRotationValue = -45.0;
                    break;
                case IqAxisRotationType.MINUS90:
                    iqAxisRotationValue = -90.0;
                    break;
                case IqAxisRotationType.MINUS135:
                    iqAxisRotationValue = -135.0;
                    break;
                // Unlisted enum values fall back to 0.0, the same angle as ZERO.
                default:
                    iqAxisRotationValue = 0.0;
                    break;
            }
            return iqAxisRotationValue;
        }
    }
    // end of class

    public class TraceDataEventArgs : EventArgs
    {
        /// <summary>
        /// Trace event data: the array, two point counts, the x start and step, and the trace
        /// number passed in as traceNum.
        /// </summary>
        private double _xDelta;
        private double _xStart;
        /// <summary>
        /// Holds the caller's array reference, not a copy, so later changes to that array show
        /// through Trace, and Trace hands out the same array.
        /// </summary>
        private double[] _trace;
        private int _numPoints;
        /// <summary>
        /// Kept separately from NumPoints; neither count is checked against the other or against
        /// Trace.Length.
        /// </summary>
        private int _numValidPoints;
        private int _index;

        public double XDelta
        {
            get { return _xDelta; }
        }

        public double XStart
        {
            get { return _xStart; }
        }

        public double[] Trace
        {
            get { return _trace; }
        }

        public int NumPoints
        {
            get { return _numPoints; }
        }

        public int NumValidPoints
        {
            get { return _numValidPoints; }
        }

        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// The parameter order (traceNum, start, delta, ...) differs from the field order, and
        /// start and delta are both double, so swapping them at a call site compiles without error.
        /// </summary>
        public TraceDataEventArgs(
            int traceNum, double start, double delta, double[] theTrace, int points, int validPoints)
        {
            _index = traceNum;
            _xDelta = delta;
            _xStart = start;
            _trace = theTrace;
            _numPoints = points;
            _numValidPoints = validPoints;
        }
    }
    // end of class

    public class ScalarDataEventArgs : EventArgs
    {
        /// <summary>
        /// A named double; the name is stored exactly as given.
        /// </summary>
        private double _value;
        private string _name;

        public double Value
        {
            get { return _value; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ScalarDataEventArgs(double val, string name)
        {
            _value = val;
            _name = name;
        }
    }
    // end of class

    public class RefreshEventArgs : EventArgs
    {
        /// <summary>
        /// A free-form string tag; no set of allowed values is enforced here.
        /// </summary>
        private string _refreshType;

        public string RefreshType
        {
            get { return _refreshType; }
        }

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }
    // end of class

    public class ExecutedSetupParameterArgs : EventArgs
    {
        /// <summary>
        /// Setup values fixed once built; the copy constructor below must list every field.
        /// </summary>
        private RadioDevice m_deviceType;
        private int m_codeLevel;
        private int m_codeNumber;
        private DemodIqBranchType m_iqPart;
        private int m_measOffset;
        private int m_measInterval;
        private DemodBitsFormatType m_demodBitsFormat;
        private SlotFormatType m_slotFormat;
        private bool m_codeDomainComposite;
        private int m_codeDomainCompositeSymbolRate;

        public RadioDevice deviceType
        {
            get { return m_deviceType; }
        }

        public int codeLevel
        {
            get { return m_codeLevel; }
        }

        public int codeNumber
        {
            get { return m_codeNumber; }
        }

        public DemodIqBranchType iqPart
        {
            get { return m_iqPart; }
        }

        public int measOffset
        {
            get { return m_measOffset; }
        }

        public int measInterval
        {
            get { return m_measInterval; }
        }

        public DemodBitsFormatType demodBitsFormat
        {
            get { return m_demodBitsFormat; }
        }

        public SlotFormatType slotFormat
        {
            get { return m_slotFormat; }
        }

        public bool codeDomainComposite
        {
            get { return m_codeDomainComposite; }
        }

        /// <summary>
        /// The property is spelled Symbolrate with a lower-case r, while the field and the
        /// constructor parameter use SymbolRate; code reading the value must use the property
        /// spelling.
        /// </summary>
        public int codeDomainCompositeSymbolrate
        {
            get { return m_codeDomainCompositeSymbolRate; }
        }

        /// <summary>
        /// Ten positional arguments with several ints in a row (codeLevel, codeNumber, measOffset,
        /// measInterval), so a swap among them compiles silently.
        /// </summary>
        public ExecutedSetupParameterArgs(RadioDevice deviceType,
                                          int codeLevel,
                                          int codeNumber,
                                          DemodIqBranchType iqPart,
                                          int measOffset,
                                          int measInterval,
                                          DemodBitsFormatType demodBitsFormat,
                                          SlotFormatType slotFormat,
                                          bool codeDomainComposite,
                                          int codeDomainCompositeSymbolRate
                                          )
        {
            m_deviceType = deviceType;
            m_codeLevel = codeLevel;
            m_codeNumber = codeNumber;
            m_iqPart = iqPart;
            m_measOffset = measOffset;
            m_measInterval = measInterval;
            m_demodBitsFormat = demodBitsFormat;
            m_slotFormat = slotFormat;
            m_codeDomainComposite = codeDomainComposite;
            m_codeDomainCompositeSymbolRate = codeDomainCompositeSymbolRate;
        }

        /// <summary>
        /// Copies each value through the source's public getters. A field added later stays at its
        /// default in copies unless it is added here too, and a null original throws
        /// NullReferenceException at the first read.
        /// </summary>
        public ExecutedSetupParameterArgs(ExecutedSetupParameterArgs original)
        {
            m_deviceType = original.deviceType;
            m_codeLevel = original.codeLevel;
            m_codeNumber = original.codeNumber;
            m_iqPart = original.iqPart;
            m_measOffset = original.measOffset;
            m_measInterval = original.measInterval;
            m_demodBitsFormat = original.demodBitsFormat;
            m_slotFormat = original.slotFormat;
            m_codeDomainComposite = original.codeDomainComposite;
            m_codeDomainCompositeSymbolRate = original.codeDomainCompositeSymbolrate;
        }
    }
    // end of class
}
// end of namespace
