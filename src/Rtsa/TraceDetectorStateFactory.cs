/*
 * Creates the trace-selection and detector parameters for the RTS and PVT results, and binds both
 * detectors and their auto flags to SCPI commands. Both detectors default to LogPower with auto
 * on. Only the RTS detector is passed to DisableHelper with a list of supported values, so the PVT
 * detector keeps the full Detector set. The trace selectors and the saved trace get no SCPI
 * binding here, and the data argument is not read.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    public class TraceDetectorStateFactory : StateFactoryBase
    {
        private IIntParameter m_SelectedTraceRTS;
        private IIntParameter m_SelectedTracePVT;
        private IIntParameter m_savedRtsaTrace;
        private IEnumParameter m_rtsDetector;
        private IBooleanParameter m_rtsDetectorAuto;
        private IEnumParameter m_pvtDetector;
        private IBooleanParameter m_pvtDetectorAuto;

        /// <summary>
        /// generates all state items for trace and detector control
        /// </summary>
        /// <param name="data">a persistent object dictionary</param>
        public TraceDetectorStateFactory(IDataDictionary data)
            : base("TraceDetectorStateFactory")
        {
            // Both trace selectors have the range 1 to 6 and a default of 1.
            m_SelectedTraceRTS = new IntParameter();
            m_SelectedTraceRTS.DefaultValue = 1;
            m_SelectedTraceRTS.MinValue = 1;
            m_SelectedTraceRTS.MaxValue = 6;
            m_SelectedTraceRTS.Key = "SelectedTraceRTS";

            m_SelectedTracePVT = new IntParameter();
            m_SelectedTracePVT.DefaultValue = 1;
            m_SelectedTracePVT.MinValue = 1;
            m_SelectedTracePVT.MaxValue = 6;
            m_SelectedTracePVT.Key = "SelectedTracePVT";

            m_savedRtsaTrace = new IntParameter();
            m_savedRtsaTrace.Key = "RtsaSavedTrace";
            // This reads m_SelectedTraceRTS.DefaultValue, so it must come after that default is
            // assigned. If the RTS default changes, the saved trace's default and value follow it.
            m_savedRtsaTrace.Value = m_savedRtsaTrace.DefaultValue = m_SelectedTraceRTS.DefaultValue;

            m_rtsDetector = new EnumParameter<Detector>(true);
            m_rtsDetector.Key = "RtsDetector";
            m_rtsDetector.Value = m_rtsDetector.DefaultValue = Detector.LogPower;
            Enum[] supportedValues = { Detector.AvgLogTrace, Detector.LogPower, Detector.AverageVoltage, Detector.AverageVoltageSquared };
            // The Detector settings are common across many apps, it has many more values than when Rtsa is the stand alone application
            DisableHelper.WhitelistValues(m_rtsDetector, supportedValues, ApplicationResourceHelper.GetMessage(CommonResources.MeasureQuestions));
            m_rtsDetectorAuto = new BooleanParameter();
            m_rtsDetectorAuto.Key = "RtsDetectorAuto";
            m_rtsDetectorAuto.Value = m_rtsDetectorAuto.DefaultValue = true;

            // The PVT detector is not passed to DisableHelper, so none of its Detector values are
            // restricted here.
            m_pvtDetector = new EnumParameter<Detector>(true);
            m_pvtDetector.Key = "PvtDetector";
            m_pvtDetector.Value = m_pvtDetector.DefaultValue = Detector.LogPower;
            m_pvtDetectorAuto = new BooleanParameter();
            m_pvtDetectorAuto.Key = "PvtDetectorAuto";
            m_pvtDetectorAuto.Value = m_pvtDetectorAuto.DefaultValue = true;

            // Each detector's AUTO command sits one level below its value command, and the PVT
            // pair extends the RTS path with :PVTime.
            SetScpiCommand(m_rtsDetector, "[:SENSe]:DETector:TRACe", true, true);
            SetScpiCommand(m_rtsDetectorAuto, "[:SENSe]:DETector:TRACe:AUTO", true, true);

            SetScpiCommand(m_pvtDetector, "[:SENSe]:DETector:TRACe:PVTime", true, true);
            SetScpiCommand(m_pvtDetectorAuto, "[:SENSe]:DETector:TRACe:PVTime:AUTO", true, true);
        }
    }
}
