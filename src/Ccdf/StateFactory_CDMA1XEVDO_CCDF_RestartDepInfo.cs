/*
 * Aborts and restarts the CDMA1XEVDO CCDF measurement after its trigger source, interval, offset
 * or pre-defined I/O reset changes.
 */
using System;
using BriroDor.Application;
using Common.DR;
using BriroDor.Application.CDMA1XEVDO;
namespace BriroDor.Measurements.Ccdf
{
    public class StateFactory_CDMA1XEVDO_CCDF_RestartDepInfo : DependencyInfo
    {
        private IMeasurement _theMeas;
        /// <summary>
        /// These four dependency types set parameters that need a fresh measurement.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(CDMA1XEVDO_CCDF_TriggerSourceDepInfo),
            typeof(CDMA1XEVDO_CCDF_MeasIntervalDepInfo),
            typeof(CDMA1XEVDO_CCDF_MeasOffsetDepInfo),
            typeof(CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo)
        };

        public StateFactory_CDMA1XEVDO_CCDF_RestartDepInfo(IMeasurement theMeas)
            : base(_superiors)
        {
            _theMeas = theMeas;
        }

        public override void Adjust()
        {
            // The restart happens on every adjust, with no check of which superior caused it.
            _theMeas.AbortAndRestart();
        }
    }
}
