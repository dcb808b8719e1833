/*
 * Sets how the three video analog output modes are offered, based on the demodulation type and the
 * detectors of updating traces. It then runs the base engine's Adjust on the updated support
 * table. With normal demod, any updating trace whose detector the base class flags as a possible
 * conflict makes the modes invisible and imposing; otherwise they are independent. Any other demod
 * type makes them visible.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.GPSA.Deps
{
    public class GpsaAnalogOutConflictDepInfoEngine : AnalogOutConflictDepInfo.ActionEngine
    {
        public GpsaAnalogOutConflictDepInfoEngine(
            BriroDor.InstInterfaces.IDataDictionary data
            )
            : base(data)
        {
            _demodType = data["DemodType"] as IEnumParameter;
            _det = data["Detector"] as IEnumParameterArray;
            _traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
        }

        public override void Adjust()
        {
            DemodType demod = (DemodType)_demodType.Value;

            if (demod == DemodType.Normal)
            {
                MeasEnumSupportLevel detMsl = MeasEnumSupportLevel.Independent;

                // Stops at the first conflicting trace, since one is enough to impose; assumes
                // _traceUpdate has at least _det.Size entries.
                for (int traceIndex = 0; traceIndex < _det.Size; traceIndex++)
                {
                    if (DetectorConflict(traceIndex))
                    {
                        detMsl = MeasEnumSupportLevel.InvisibleImposing;
                        break;
                    }
                }
                SetMeasSupportLevel(detMsl);
            }
            else
            {
                SetMeasSupportLevel(MeasEnumSupportLevel.Visible);
            }

            base.Adjust();
        }

        private bool DetectorConflict(int traceIndex)
        {
            var traceUpdated = _traceUpdate[traceIndex].Value;
            // Traces that are not updating never conflict, whatever their detector.
            if (!traceUpdated)
            {
                return false;
            }

            var detector = (Detector)_det[traceIndex].Value;

            return PossibleDetectorConflict(detector);
        }
        private void SetMeasSupportLevel(MeasEnumSupportLevel supportLevel)
        {
            // All three video modes always receive the same level.
            this.MeasSupportTable[AnalogOutMode.ScreenVideo].SupportLevel = supportLevel ;
            this.MeasSupportTable[AnalogOutMode.LogVideo].SupportLevel = supportLevel;
            this.MeasSupportTable[AnalogOutMode.LinearVideo].SupportLevel = supportLevel;

        }
        public IEnumParameter DemodTypeParam
        {
            get { return _demodType; }
        }

        private IEnumParameter _demodType;
        private IEnumParameterArray _det;
        private IBooleanParameterArray _traceUpdate;
        /// <summary>
        /// Dependency types matching the three parameters this engine reads.
        /// </summary>
        public static readonly Type[] AdditionalSuperiors = new Type[] { typeof(AnalogOutDemodTypeDepInfo),
                                                                            typeof(DetectorDepInfo),
                                                                            typeof(TraceUpdateDepInfo)};

    }//end GpsaAnalogOutConflictDepInfoEngine
}
