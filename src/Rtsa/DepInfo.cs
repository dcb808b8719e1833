/*
 * Keeps the real-time detector settings, the PVT time-axis scale and the PVT amplitude settings
 * consistent with each other inside a dependency resolver. Each class wraps one parameter taken
 * from the shared data dictionary. It names the nodes it depends on, either by string name or by
 * type, and recomputes its parameter in FirstChange or Adjust when the resolver runs it. Several
 * Adjust methods branch on the resolver's instigator: they return early when it is null, or
 * compare its Name with a class name. The detector classes copy values between the single
 * RtsDetector and PvtDetector parameters and the per-trace "Detector" and "Detector Auto" arrays.
 */
#region using directives
using System;
using System.Linq;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements.Rtsa
{
    #region DetectorDepInfo

    /// <summary>
    /// Links the single RtsDetector parameter to the per-trace Detector array. On the first change
    /// it writes RtsDetector into every trace, and on a later Adjust it reads trace 0 back into
    /// RtsDetector.
    /// </summary>
    internal class RtsDetectorDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_rtsDetector;
        IBooleanParameter m_rtsDetectorAuto;
        IEnumParameterArray m_gpsaDetector;

        public RtsDetectorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("RtsDetector"), data, m_sups, "RtsDetectorDepInfo")
        {
            m_rtsDetector = _externalObj as IEnumParameter;
            m_rtsDetectorAuto = data.SafeGet<IBooleanParameter>("RtsDetectorAuto");
            m_gpsaDetector = data.SafeGet<IEnumParameterArray>("Detector");

            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            // The enum value is cast to Detector and then copied into each trace with auto
            // cleared, so every trace holds the chosen detector as a manual setting.
            Detector det = (Detector)m_rtsDetector.Value;
            SetGpsaDetector(det, _data, false);
        }

        public override void Adjust()
        {
            // Without an instigator there is nothing to copy back, so RtsDetector keeps its value.
            if (_dependencyResolver.Instigator == null)
                return;

            // Only element 0 is read. If other traces carry different detectors, they have no
            // effect on RtsDetector.
            m_rtsDetector.Value = (Detector)m_gpsaDetector[0].Value;
        }

        /// <summary>
        /// Shared with RtsDetectorAutoDepInfo. Each index from 0 up to the size of Detector gets
        /// the same detector and auto flag, so "Detector Auto" must have at least that many
        /// elements.
        /// </summary>
        public static void SetGpsaDetector(Detector det, IDataDictionary data, bool autoVal)
        {
            IEnumParameterArray gpsaDet = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray gpsaAuto = data.SafeGet<IBooleanParameterArray>("Detector Auto");

            for (int i = 0; i < gpsaDet.Size; i++)
            {
                gpsaDet[i].Value = det;
                gpsaAuto[i].Value = autoVal;
            }
        }

        /// <summary>
        /// These names are matched against other nodes' names, so renaming one of those classes
        /// also means changing these strings.
        /// </summary>
        static string[] m_sups = new string[]
        {
			"DetectorDepInfo",
            "RtsaDetectorDepInfo",
            "RtsDetectorAutoDepInfo"
        };
    }

    /// <summary>
    /// Derives RtsDetectorAuto from how RtsDetector was last set. A detector chosen directly turns
    /// auto off, and a detector equal to its default turns auto on.
    /// </summary>
    internal class RtsDetectorAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter m_rtsDetectorAuto;
        IEnumParameter m_rtsDetector;

        public RtsDetectorAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("RtsDetectorAuto"), data, m_sups, "RtsDetectorAutoDepInfo")
        {
            m_rtsDetectorAuto = _externalObj as IBooleanParameter;
            m_rtsDetector = data.SafeGet<IEnumParameter>("RtsDetector");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // With auto on at the first change, RtsDetector is reset to its default and every
            // trace gets that default with its auto flag set true.
            if (m_rtsDetectorAuto.Value)
            {
                Detector det = (Detector)m_rtsDetector.DefaultValue;
                m_rtsDetector.Value = det;
                RtsDetectorDepInfo.SetGpsaDetector(det, _data, true);
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
                return;

            // If RtsDetectorDepInfo started the pass, the detector was set directly, so auto is
            // cleared. Otherwise auto follows the value: a non-default detector gives false, and
            // the default gives true.
            string det_dep_name = _dependencyResolver.Instigator.Name;
            if (det_dep_name == typeof(RtsDetectorDepInfo).Name)
                m_rtsDetectorAuto.Value = false;
            else if ((Detector)m_rtsDetector.Value != (Detector)m_rtsDetector.DefaultValue)
                m_rtsDetectorAuto.Value = false;
            else
                m_rtsDetectorAuto.Value = true;
        }

        static string[] m_sups = new string[]
        {
			"RtsDetectorDepInfo",
        };
    }

    /// <summary>
    /// Chooses the PVT detector while PvtDetectorAuto is on, reacting to marker functions on the
    /// traces in the PVT range.
    /// </summary>
    internal class PvtDetectorDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_pvtDetector;
        IBooleanParameter m_pvtDetectorAuto;
        IIntParameterArray m_markerTraceNum;

        public PvtDetectorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("PvtDetector"), data, m_sups, "PvtDetectorDepInfo")
        {
            m_pvtDetector = _externalObj as IEnumParameter;
            m_pvtDetectorAuto = data.SafeGet<IBooleanParameter>("PvtDetectorAuto");
            m_markerTraceNum = data.SafeGet<IIntParameterArray>("MarkerTraceNum");

            ConnectDataTouchedEvent();
        }
        
        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
                return;

            string dep_name = _dependencyResolver.Instigator.Name;
            // Nothing changes while auto is off, or when the instigator has no name.
            if (dep_name != null && m_pvtDetectorAuto.Value)
            {
                bool anyActiveNoiseOrPowerMarker = false;
                Detector value = (Detector) m_pvtDetector.Value;

                // The loop covers the closed range from the start index to the end index, so
                // the end index itself is scanned.
                for (int k = RtsaCommon.GetPvtStartIndex(); k <= RtsaCommon.GetPvtEndIndex(); k++)
                {
                    // The first trace with a noise or power marker ends the scan, since one such
                    // trace is enough to force Sample.
                    if (StateHelpers.AnyNoiseOrPowerMarkers(_data, k))
                    {
                        anyActiveNoiseOrPowerMarker = true;
                        break;
                    }
                }
                
                // Priority runs in this order: any noise or power marker forces Sample; otherwise
                // a marker-function change on a PVT trace restores the previous detector; any
                // other instigator gives the default.
                if (anyActiveNoiseOrPowerMarker)
                {
                    value = Detector.Sample;
                }
                else if (dep_name == typeof(MarkerFuncDepInfo).Name)
                {
                    // The cast holds because the name matched MarkerFuncDepInfo. ChangedIndex
                    // identifies the marker whose function changed.
                    global::Common.DR.ParameterArrayDepInfo dep = (global::Common.DR.ParameterArrayDepInfo)_dependencyResolver.Instigator;
                    int dep_index = dep.ChangedIndex;
                    int traceNum = m_markerTraceNum[dep_index].Value;
                    // The marker's trace number is decremented before the check, so a stored 3 is
                    // tested as index 2 against the range the scan above uses.
                    traceNum--;

                    // This check includes the end index, like the marker scan above.
                    if (traceNum >= RtsaCommon.GetPvtStartIndex()
                        && traceNum <= RtsaCommon.GetPvtEndIndex())
                    {
                        // If the marker sits on a trace outside the range, value keeps the current
                        // detector and nothing is written.
                        value = (Detector)m_pvtDetector.PreviousValue;
                    }
                }
                else
                {
                    value = (Detector)m_pvtDetector.DefaultValue;
                }

                // The value is written only when it differs, so an unchanged detector is not set
                // again.
                if (value != (Detector)m_pvtDetector.Value)
                    m_pvtDetector.Value = value;
            }
        }

        static string[] m_sups = new string[]
        {
            typeof(PvtDetectorAutoDepInfo).Name,
            typeof(MarkerFuncDepInfo).Name,
        };
    }

    /// <summary>
    /// Clears PvtDetectorAuto when PvtDetectorDepInfo started the resolver pass. Other instigators
    /// leave the flag as it is.
    /// </summary>
    internal class PvtDetectorAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter m_pvtDetectorAuto;
        IEnumParameter m_pvtDetector;

        public PvtDetectorAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("PvtDetectorAuto"), data, m_sups, "PvtDetectorAutoDepInfo")
        {
            m_pvtDetectorAuto = _externalObj as IBooleanParameter;
            m_pvtDetector = data.SafeGet<IEnumParameter>("RtsDetector");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator == null)
                return;

            string dep_name = _dependencyResolver.Instigator.Name;
            if (dep_name == typeof(PvtDetectorDepInfo).Name)
                m_pvtDetectorAuto.Value = false;
        }
        
        static string[] m_sups = new string[]
        {
            typeof(PvtDetectorDepInfo).Name,
        };
    }
    #endregion DetectorDepInfo

    #region RtsaDetectionDepInfo

    /// <summary>
    /// Handles the per-trace Detector array. While density results are on, it limits every trace to
    /// a fixed set of detectors; otherwise it re-applies the auto flag on traces where it is set.
    /// </summary>
    class RtsaDetectorDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IEnumParameterArray m_detector;
        IBooleanParameterArray m_detectorAuto;
        static bool[] s_detectorSupported;
        IBooleanParameter m_densityResultState;

        public RtsaDetectorDepInfo(IDataDictionary data)
            : base(data, "Detector", m_superiors, "RtsaDetectorDepInfo")
        {
            m_detector = _externalObj as IEnumParameterArray;
            m_detectorAuto = data.SafeGet<IBooleanParameterArray>("Detector Auto");
            m_densityResultState = data.SafeGet<IBooleanParameter>("DensityResultState");

            // The static table is built once, by the first instance. It has one slot per Detector
            // value, so indexing it by the cast value relies on Detector values running from zero
            // up to one less than the count.
            if (s_detectorSupported == null)
            {
                Array enumValues = Enum.GetValues(typeof(Detector));
                s_detectorSupported = new bool[enumValues.Length];
                s_detectorSupported[(int)Detector.Pav] = true;
                s_detectorSupported[(int)Detector.Rms] = true;
                s_detectorSupported[(int)Detector.Sample] = true;
                s_detectorSupported[(int)Detector.Ppk] = true;
            }

            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// A change to any single element runs the full Adjust, which goes over every trace, not
        /// just indexThatChanged.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            Adjust();
        }

        /// <summary>
        /// Later changes take the same path as the first change, so the density constraint is
        /// checked again on every edit.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            base.ElementChanged(indexThatChanged);

            Adjust();
        }

        /// <summary>
        /// DensityResultState picks between two actions: clamping detectors or refreshing the auto
        /// flags. Both loop over every index of the Detector array.
        /// </summary>
        public override void Adjust()
        {
            // If density state, restrict all traces to the supported detectors
            if (m_densityResultState.Value == true)
            {
                ConstrainDetectors();
            }
            // Otherwise, force all auto detectors to recalculate
            else
            {
                for (int i = 0; i < m_detector.Size; i++)
                {
                    if (m_detectorAuto[i].Value == true)
                    {
                        // Writing false and then true gives two value changes, so the auto setting
                        // is applied again even though its final value stays true.
                        m_detectorAuto[i].Value = false;
                        m_detectorAuto[i].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each trace whose detector is not Pav, Rms, Sample or Ppk is set to Rms, and supported
        /// detectors are kept. For example, a trace on a detector outside this set becomes Rms,
        /// while a trace on Sample is left alone.
        /// </summary>
        private void ConstrainDetectors()
        {
            for (int i = 0; i < m_detector.Size; i++)
            {
                if (s_detectorSupported[(int)m_detector[i].Value] == false)
                    m_detector[i].Value = Detector.Rms;
            }
        }

        static string[] m_superiors = new string[]
        {
            "DetectorDepInfo",
            "DensityResultState"
        };
    }

    #endregion RtsaDetectionDepInfo

    #region XScaleDepInfo
    /// <summary>
    /// Exposes PvtXRefPosition to the resolver so that XScaleRefLevelDepInfo can depend on it. It
    /// keeps the base behaviour and names no superiors.
    /// </summary>
    public class XScaleRefPosDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary.SafeGet<IEnumParameter>("PvtXRefPosition"), dataDictionary)
        { }
    }
    /// <summary>
    /// Derives the PVT time per division from the PVT sweep time while X auto scale is on.
    /// </summary>
    public class XScaleDivDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly ITimeParameter _xScalePerDivParam;
        private readonly IBooleanParameter _xAutoScaleParam;
        private readonly ITimeParameter _xCaptureTimeParam;

        private static Type[] _superiors = new Type[]
        {
            typeof(XAutoScaleDepInfo),
            typeof(PvtSweepTimeDepInfo),
            typeof(SweepTimeDepInfo)
        };

        public XScaleDivDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PvtXScalePerDiv"), data, _superiors)
        {
            _xScalePerDivParam = data.SafeGet<ITimeParameter>("PvtXScalePerDiv");
            _xAutoScaleParam = data.SafeGet<IBooleanParameter>("PvtXAutoScale");
            _xCaptureTimeParam = data.SafeGet<ITimeParameter>("PvtSweepTime");
        }

        public override void Adjust()
        {
            // With auto scale off, the user's per-division value is left untouched.
            if (_xAutoScaleParam.Value == false)
            {
                return;
            }

            double start = 0.0;
            double stop = _xCaptureTimeParam.Value;
            // The axis spans ten divisions from zero to the sweep time. For example, a 1 ms sweep
            // gives 100 µs per division.
            _xScalePerDivParam.Value = (stop - start) / 10;
        }
    }

    /// <summary>
    /// Places the PVT X reference value at the left edge, the centre or the right edge of the
    /// capture, according to PvtXRefPosition, while auto scale is on.
    /// </summary>
    public class XScaleRefLevelDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly ITimeParameter _xRefLevelParam;
        private readonly IEnumParameter _XRefPositionIQParam;
        private readonly IBooleanParameter _xAutoScaleParam;
        private readonly ITimeParameter _xCaptureTimeParam;

        private static Type[] m_superiors = new Type[]
        {
            typeof(XScaleRefPosDepInfo),
            typeof(XAutoScaleDepInfo),
            typeof(PvtSweepTimeDepInfo)
        };

        public XScaleRefLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PvtXRefValue"), data, m_superiors)
        {
            _xRefLevelParam = data.SafeGet<ITimeParameter>("PvtXRefValue");
            _XRefPositionIQParam = data.SafeGet<IEnumParameter>("PvtXRefPosition");
            _xAutoScaleParam = data.SafeGet<IBooleanParameter>("PvtXAutoScale");
            _xCaptureTimeParam = data.SafeGet<ITimeParameter>("PvtSweepTime");
        }

        public override void Adjust()
        {
            if (_xAutoScaleParam.Value == false)
            {
                return;
            }

            double start = 0.0;
            double center = _xCaptureTimeParam.Value / 2;
            double stop = _xCaptureTimeParam.Value;
            var pos = (XRefPositionIQ)_XRefPositionIQParam.Value;

            double refVal = 0.0;
            // With a 2 ms sweep: Center gives 1 ms, Right gives 2 ms, and Left gives 0. Any
            // position not listed falls through to Left.
            switch (pos)
            {
                case XRefPositionIQ.Center:
                    refVal = center;
                    break;
                case XRefPositionIQ.Right:
                    refVal = stop;
                    break;
                case XRefPositionIQ.Left:
                default:
                    refVal = start;
                    break;
            }
            _xRefLevelParam.Value = refVal;
        }
    }

    /// <summary>
    /// Depends on the per-division and reference-value nodes. When IsInstigator() is true, Adjust
    /// turns PvtXAutoScale off.
    /// </summary>
    public class XAutoScaleDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter _xAutoScaleParam;

        private static Type[] _superiors = new Type[]
        {
            typeof(XScaleDivDepInfo),
            typeof(XScaleRefLevelDepInfo),
        };

        public XAutoScaleDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary.SafeGet<IBooleanParameter>("PvtXAutoScale"), dataDictionary, _superiors)
        {
            _xAutoScaleParam = dataDictionary.SafeGet<IBooleanParameter>("PvtXAutoScale");
        }

        public override void Adjust()
        {
            if (IsInstigator())
            {
                _xAutoScaleParam.Value = false;
            }
        }
    }
    #endregion XScaleDepInfo

    #region AmplitudeDepInfo
    /// <summary>
    /// Reuses the general reference-level logic with the PVT parameter names, passing null as the
    /// last argument.
    /// </summary>
    public class PvtRefLevelDepInfo : RefLevelDepInfo
    {
        public PvtRefLevelDepInfo(IDataDictionary data)
            : base(data, "PvtReferenceLevel", "PvtReferenceLevelUI", null)
        {
        }
    }

    /// <summary>
    /// Enables or disables the PVT Y scale per division according to "Y Scale Type", its only
    /// superior.
    /// </summary>
    public class PvtYscaleDivDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _pvtYscaleDiv;
        private IEnumParameter _yScaleType;

        private static Type[] _superiors = new Type[]
        {
            typeof(YScaleTypeDepInfo),
        };

        public PvtYscaleDivDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("PvtScalePerDivison"), data, _superiors)
        {
            _pvtYscaleDiv = _externalObj as IRelativeAmplitudeParameter;
            _yScaleType = data.SafeGet<IEnumParameter>("Y Scale Type");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Disable Y-Scale/Div if Y-Scale Type is Linear
            if ((ScaleType)_yScaleType.Value == ScaleType.Linear)
            {
                _pvtYscaleDiv.Enabled = false;
                _pvtYscaleDiv.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.YScalePerDivLinear);
            }
            else
            {
                _pvtYscaleDiv.Enabled = true;
            }
        }
    }
    /// <summary>
    /// Extends the GPSA mechanical attenuator node with two more superiors, placed ahead of the
    /// base list by the Concat, so that PVT reference-level and active-window changes also run it.
    /// </summary>
    public class MechAttenDepInfo : BriroDor.GPSA.Deps.MechAttenDepInfo
    {
        static Type[] _additionalSups = new Type[] { typeof(PvtRefLevelDepInfo), typeof(ActiveWindowNameDepInfo) };

        public MechAttenDepInfo(IDataDictionary info, bool supportUsbPA = false) 
            : base(info, supportUsbPA, _additionalSups.Concat(BriroDor.GPSA.Deps.MechAttenDepInfo.s_superiors).ToArray(), 6.0)
        {}

        public override void Adjust()
        {
            // _refLevel is reassigned before base.Adjust on every pass, so the base computation
            // uses the PVT reference level in a PVT window and the normal reference level in any
            // other window.
            if (RtsaCommon.IsPvtWindow(_data))
                _refLevel = _data.SafeGet<IAmplitudeParameter>("PvtReferenceLevel");
            else
                _refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");

            base.Adjust();
        }
    }
    #endregion AmplitudeDepInfo
}
