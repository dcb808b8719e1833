/*
 * Adapts the shared analog output dependencies to the strip chart's demodulation state.
 * StripChartAnalogOutDepInfo picks the automatic analog output mode from the demod type.
 * StripChartAnalogOutConflictDepInfo marks the Log, Lin and Freq modes as supported, unsupported
 * or absent, depending on the demod type and on the detectors of bargraphs that are on. Both
 * update their own settings first, then run the base Adjust, and both expose the demod type
 * parameter.
 */
using System;

using Common;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class StripChartAnalogOutDepInfo : AnalogOutDepInfo.ActionEngine
    {
        private IEnumParameter m_demodType;
        public static readonly Type[] AdditionalSuperiors = new Type[]
        {
            typeof(AnalogOutDemodTypeDepInfo)
        };
        public StripChartAnalogOutDepInfo(IDataDictionary data)
            : base(data)
        {
            m_demodType = data["DemodType"] as IEnumParameter;
        }

        public override void Adjust()
        {
            // Any demod type other than Off makes demodulated audio the automatic output. The
            // default is set before base.Adjust runs, so the base works with the current value.
            DemodType demodType = (DemodType)m_demodType.Value;
            if (demodType == DemodType.Off)
            {
                this.AutoModeDefault = AnalogOutMode.Off;
            }
            else
            {
                this.AutoModeDefault = AnalogOutMode.DemodAudio;
            }
            base.Adjust();
        }

        public IEnumParameter DemodTypeParam
        {
            get { return m_demodType; }
        }
    }

    public class StripChartAnalogOutConflictDepInfo : AnalogOutConflictDepInfo.ActionEngine
    {
        private IEnumParameter m_demodType;
        private IEnumParameterArray m_det;
        private IBooleanParameterArray m_bargraphState;
        /// <summary>
        /// Detector and bargraph state are listed next to demod type because both feed the detector
        /// conflict check.
        /// </summary>
        public static readonly Type[] AdditionalSuperiors = new Type[]
        {
            typeof(AnalogOutDemodTypeDepInfo),
            typeof(MeterDetectorDepInfo),
            typeof(BargraphStateDepInfo)
        };
        public StripChartAnalogOutConflictDepInfo(IDataDictionary data)
            : base(data)
        {
            m_demodType = data["DemodType"] as IEnumParameter;
            m_det = data[Names.BargraphDetector] as IEnumParameterArray;
            m_bargraphState = data.SafeGet<IBooleanParameterArray>(NameStrings.BargraphState);
        }

        public override void Adjust()
        {
            DemodType demodType = (DemodType)m_demodType.Value;
            // With demod Off, the three modes become NotSupported if any bargraph has a
            // conflicting detector, and Supported otherwise. Example: bargraph 0 off and bargraph
            // 1 on with a conflicting detector gives NotSupported, and the loop stops at index 1.
            if (demodType == DemodType.Off)
            {
                // any conflicting detector?
                MeasEnumSupportLevel supportLevel = MeasEnumSupportLevel.Supported;
                for (int i = 0; i < m_det.Size; ++i)
                {
                    if (DetectorConflict(i))
                    {
                        supportLevel = MeasEnumSupportLevel.NotSupported;
                        break;
                    }
                }
                SetMeasSupportLevel(supportLevel);
            }
            else
            {
                // demodType not Off
                SetMeasSupportLevel(MeasEnumSupportLevel.DoesNotExist);
            }
            base.Adjust();
        }

        private bool DetectorConflict(int traceIndex)
        {
            // An index whose bargraph is off never conflicts, so its detector setting is ignored.
            if (!m_bargraphState[traceIndex].Value)
            {
                // bargraph is off, no conflict possible
                return false;
            }
            // bargraph is on
            Detector det = (Detector)m_det[traceIndex].Value;
            return PossibleDetectorConflict(det);
        }

        /// <summary>
        /// Only Log, Lin and Freq are changed; other entries of MeasSupportTable keep whatever
        /// level they had.
        /// </summary>
        private void SetMeasSupportLevel(MeasEnumSupportLevel supportLevel)
        {
            MeasSupportTable[AnalogOutMode.Log].SupportLevel = supportLevel;
            MeasSupportTable[AnalogOutMode.Lin].SupportLevel = supportLevel;
            MeasSupportTable[AnalogOutMode.Freq].SupportLevel = supportLevel;
        }

        public IEnumParameter DemodTypeParam
        {
            get { return m_demodType; }
        }
    }
}
