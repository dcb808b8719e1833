/*
 * Defines the dependency nodes for the three waveform traces, the view type and the X axis scaling
 * of the IQ and RF envelope views. The view type enum and the view type number list each other as
 * superiors. On first change each writes the other, plus the Y scale type, keeping IQ paired with
 * number 2 and Raw scale and everything else with number 1 and Log scale. Each view has scaling
 * nodes that, with auto scaling on, derive the reference level and the per-division value from
 * capture time. The per-division nodes also keep parameter defaults following the capture time
 * default through an event.
 */
using System;

using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;


namespace BriroDor.Measurements.Waveform
{
    #region Traces
    /// <summary>
    /// Base node for the trace lists; each derived constructor stamps a distinct negative ID after
    /// the base constructor runs.
    /// </summary>
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Zero until a derived constructor sets it; anyone can overwrite it through the ID setter.
        /// </summary>
        protected int m_ID;
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }


        public TraceBaseDepInfo(NativeSingleListParameter theTrace, IDataDictionary data)
            : base(theTrace, data)
        {
        }
    }

    public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
    {
        public RfEnvelopeTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace"), data)
        {
            // Distinguishes this node from the I (-30) and Q (-40) trace nodes.
            m_ID = -10;
        }
    }

    public class ITraceDepInfo : TraceBaseDepInfo
    {
        public ITraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<NativeSingleListParameter>("WAV_ITrace"), data)
        {
            m_ID = -30;
        }
    }

    public class QTraceDepInfo : TraceBaseDepInfo
    {
        public QTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<NativeSingleListParameter>("WAV_QTrace"), data)
        {
            m_ID = -40;
        }
    }
    #endregion
    #region View Types
    /// <summary>
    /// Superior is ViewTypeNumberDepInfo, so the enum view type and its numeric form are resolved
    /// together.
    /// </summary>
    public class ViewTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNumber;
        private IEnumParameter m_YScaleType;
        
        public ViewTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("WAV_ViewType"),
                    data, new Type[] { typeof(ViewTypeNumberDepInfo) })
        {
            m_ViewType = data.SafeGet<IEnumParameter>("WAV_ViewType");
            m_ViewTypeNumber = data.SafeGet<IIntParameter>("WAV_ViewTypeNum");
            m_YScaleType = data.SafeGet<IEnumParameter>("Y Scale Type");
        }

        /// <summary>
        /// Only IQ maps to number 2 with Raw Y scale; every other view type value maps to number 1
        /// with Log scale.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            ViewType viewType = (ViewType)m_ViewType.Value;
            if (viewType == ViewType.IQ)
            {
                m_ViewTypeNumber.Value = 2;
                m_YScaleType.Value = ScaleType.Raw;
            }
            else
            {
                m_ViewTypeNumber.Value = 1;
                m_YScaleType.Value = ScaleType.Log;
            }
        }
    }

    // Comment: The original VSA has 6 View Type - RF Env, Spectrum, Phase, IQ, AM Demod, FM Demod
    // After PSA project merge, we have three:
    //                                          0 = RF Env
    //                                          1 = Spectrum(Log)
    //                                          2 = IQ
    // Because Spectrum is a different measurement in this project, Now in this system: Enum value 0 <----> int value 1, Enum value 2 <----> int value 2
    // To deal with such confussing mapping, I have to do more checking, see the following.
    public class ViewTypeNumberDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNumber;        
        private IEnumParameter m_YScaleType;

        public ViewTypeNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("WAV_ViewTypeNum"),
                    data, new Type[] { typeof(ViewTypeDepInfo) })
        {
            m_ViewTypeNumber = data.SafeGet<IIntParameter>("WAV_ViewTypeNum");
            m_ViewType = data.SafeGet<IEnumParameter>("WAV_ViewType");
            m_YScaleType = data.SafeGet<IEnumParameter>("Y Scale Type");
        }

        /// <summary>
        /// The reverse mapping: only number 2 selects IQ with Raw scale, and any other number, for
        /// example 0 or 3, falls back to RF envelope with Log scale.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            if (m_ViewTypeNumber.Value == 2)
            {
                m_ViewType.Value = ViewType.IQ;
                m_YScaleType.Value = ScaleType.Raw;
            }
            else
            {
                m_ViewType.Value = ViewType.RFENVELOPE;
                m_YScaleType.Value = ScaleType.Log;
            }
        }
    }
    #endregion
    #region IQ View Scaling
    #region X Scale
    /// <summary>
    /// Recomputes the IQ X reference level only when a change has an instigator and auto scaling is
    /// on; otherwise a manually set level stays.
    /// </summary>
    public class XScaleRefLevelIQDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { 
                                                typeof(XScaleRefPosIQDepInfo),
                                                typeof(XAutoScalingIQDepInfo),
                                                typeof(UsedCaptureTimeDepInfo) 
                                            }; 
        private IDoubleParameter m_xScaleRefLevel;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        /// <summary>
        /// Holds WAV_CaptureTime, so the reference level follows capture time rather than the used
        /// capture time.
        /// </summary>
        private ITimeParameter m_SweepTime;
        
        public XScaleRefLevelIQDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("WAV_XRefLevel_IQ"),
                    data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("WAV_XRefLevel_IQ");
            m_xScaleRefPos = data.SafeGet<IEnumParameter>("WAV_XRefPosition_IQ");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_IQ");
            m_SweepTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String myId = _dependencyResolver.Instigator.Name;

            if (m_xAutoScaling.Value == true)
            {
                double left = 0;
                double centre = m_SweepTime.Value / 2;
                double right = m_SweepTime.Value;

                int refRosValue = (int)m_xScaleRefPos.Value;

                double centerVal = 0.0;

                // Picks the reference point on a span from 0 to capture time. Example: capture
                // time 10 ms with Center gives 5 ms, Right gives 10 ms, and Left or any unlisted
                // position gives 0.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        centerVal = centre;
                        break;

                    case XRefPosition.Right:
                        centerVal = right;
                        break;

                    case XRefPosition.Left:
                    default:
                        centerVal = left;
                        break;
                }

                m_xScaleRefLevel.Value = centerVal;
            }
        }

    }

    /// <summary>
    /// Keeps the IQ X per-division value at a tenth of the time span while auto scaling is on, and
    /// keeps its default tied to the capture time default.
    /// </summary>
    public class XScaleDivIQDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { 
                typeof(XAutoScalingIQDepInfo),
                typeof(UsedCaptureTimeDepInfo)
            };

        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private ITimeParameter m_UsedCaptureTime;
        private ITimeParameter m_CaptureTime;
        public XScaleDivIQDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("WAV_XScalePerDiv_IQ"),
                    data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("WAV_XScalePerDiv_IQ");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_IQ");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");

            // The handler stays subscribed for the node's lifetime, so later changes to the
            // capture time default reach both dependent defaults.
            m_CaptureTime.DefaultValueChanged += new EventHandler(OnCaptureTime_DefaultValueChanged);

            // Called once here so the defaults are consistent before any change event fires.
            OnCaptureTime_DefaultValueChanged(this, EventArgs.Empty);
        }

        #region Default Value Update
        /// <summary>
        /// Copies the capture time default into the used capture time and sets the per-division
        /// default to a tenth of it; for example, a 1 ms default gives 100 µs per division.
        /// </summary>
        private void OnCaptureTime_DefaultValueChanged(object sender, EventArgs e)
        {
            m_UsedCaptureTime.DefaultValue = m_CaptureTime.DefaultValue;

            double lhs = 0.0;
            double rhs = m_CaptureTime.DefaultValue;

            m_xScaleDiv.DefaultValue = (rhs - lhs) / 10;
        }
        #endregion

        /// <summary>
        /// Normally spans the used capture time, but falls back to the requested capture time when
        /// no instigator is set; unlike the reference level node, it still updates in that case.
        /// </summary>
        public override void Adjust()
        {
            double TimeRefValOnWF = m_UsedCaptureTime.Value;

            if (_dependencyResolver.Instigator == null)
            {
                TimeRefValOnWF = m_CaptureTime.Value;
            }
            if (m_xAutoScaling.Value == true)
            {
                double left = 0;
                double right = TimeRefValOnWF;
                m_xScaleDiv.Value = (right - left) / 10;
            }
        }
    }

  
    /// <summary>
    /// Plain node with no adjustment; it exists so the reference level node can list the reference
    /// position as a superior.
    /// </summary>
    public class XScaleRefPosIQDepInfo : DataObjDepInfo
    {
        public XScaleRefPosIQDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("WAV_XRefPosition_IQ"), data)
        { }
    }
    #endregion
    #region Auto Scale
    /// <summary>
    /// Decides the IQ X auto scale flag from what triggered the change: a manual reference level or
    /// per-division change turns it off, and a used capture time change turns it back on.
    /// </summary>
    public class XAutoScalingIQDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { 
                    typeof(XScaleDivIQDepInfo),
                    typeof(XScaleRefLevelIQDepInfo),
                    typeof(UsedCaptureTimeDepInfo)
        }; 
	    
        private IBooleanParameter m_XAutoScaleIQ;

        public XAutoScalingIQDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("WAV_XAutoScale_IQ"), data, m_superiors)
        {
            m_XAutoScaleIQ = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_IQ");
        }

        public override void Adjust()
        {
            // The base adjustment runs even when there is no instigator; only the flag logic below
            // is skipped.
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String myId = _dependencyResolver.Instigator.Name;

            // Compares the instigator's Name with the type names, so renaming either scaling class
            // changes which changes turn auto scaling off.
            if (myId == typeof(XScaleRefLevelIQDepInfo).Name
                 || myId == typeof(XScaleDivIQDepInfo).Name)
            {
                m_XAutoScaleIQ.Value = false;
            }
            // Checked after the manual case, so a used capture time instigator always leaves auto
            // scaling on; any other instigator leaves the flag as it was.
            if (myId == typeof(UsedCaptureTimeDepInfo).Name)
            {
                m_XAutoScaleIQ.Value = true;
            }
        }
    }
    #endregion
    #endregion
    #region RF Envelope View Scaling
    #region X Scale
    /// <summary>
    /// RF envelope counterpart of the IQ reference level node, reading the RfEnv parameters; the
    /// same capture time span and position mapping apply.
    /// </summary>
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_CaptureTime;

        private static readonly Type[] m_superiors = { 
                                                typeof(XScaleRefPosRfEnvDepInfo),
                                                typeof(XAutoScalingRfEnvDepInfo),
                                                typeof(UsedCaptureTimeDepInfo) 
                                            }; 

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("WAV_XRefLevel_RfEnv"),
                    data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("WAV_XRefLevel_RfEnv");
            m_xScaleRefPos = data.SafeGet<IEnumParameter>("WAV_XRefPosition_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_RfEnv");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
        }

        /// <summary>
        /// Returns without changes when there is no instigator or auto scaling is off.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            String myId = _dependencyResolver.Instigator.Name;

            if (m_xAutoScaling.Value == true)
            {
                double left = 0;
                double centre = m_CaptureTime.Value / 2;
                double right = m_CaptureTime.Value;

                int refRosValue = (int)m_xScaleRefPos.Value;

                double centerVal = 0.0;

                // Same mapping as the IQ view: Center is half the capture time, Right is the full
                // capture time, and Left or any other position is 0.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        centerVal = centre;
                        break;

                    case XRefPosition.Right:
                        centerVal = right;
                        break;

                    case XRefPosition.Left:
                    default:
                        centerVal = left;
                        break;
                }

                m_xScaleRefLevel.Value = centerVal;
            }
        }

    }

    /// <summary>
    /// RF envelope counterpart of the IQ per-division node, using the same default handler and the
    /// same tenth-of-span rule.
    /// </summary>
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_CaptureTime;
        private readonly ITimeParameter m_UsedCaptureTime;

        private static readonly Type[] m_superiors = { 
                typeof(XAutoScalingRfEnvDepInfo),
                typeof(UsedCaptureTimeDepInfo)
            };

        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("WAV_XScalePerDiv_RfEnv"),
                    data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("WAV_XScalePerDiv_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_RfEnv");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");

            m_CaptureTime.DefaultValueChanged += new EventHandler(OnCaptureTime_DefaultValueChanged);

            OnCaptureTime_DefaultValueChanged(this, EventArgs.Empty);
        }

        #region Default Value Update
        /// <summary>
        /// Also writes the used capture time default, as the IQ node's handler does; with both
        /// nodes built, each default change is applied twice with the same result.
        /// </summary>
        private void OnCaptureTime_DefaultValueChanged(object sender, EventArgs e)
        {
            m_UsedCaptureTime.DefaultValue = m_CaptureTime.DefaultValue;

            double lhs = 0.0;
            double rhs = m_CaptureTime.DefaultValue;

            m_xScaleDiv.DefaultValue = (rhs - lhs) / 10;
        }
        #endregion

        /// <summary>
        /// Example: a used capture time of 2 ms with auto scaling on gives 200 µs per division;
        /// with no instigator the requested capture time is used instead.
        /// </summary>
        public override void Adjust()
        {
            double TimeRefValOnWF = m_UsedCaptureTime.Value;

            if (_dependencyResolver.Instigator == null)
            {
                TimeRefValOnWF = m_CaptureTime.Value;
            }
            if (m_xAutoScaling.Value == true)
            {
                double left = 0;
                double right = TimeRefValOnWF;
                m_xScaleDiv.Value = (right - left) / 10;
            }
        }
    }

    /// <summary>
    /// Plain node for the RF envelope reference position, listed as a superior of the RF envelope
    /// reference level node.
    /// </summary>
    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("WAV_XRefPosition_RfEnv"), data)
        { }
    }
    #endregion
    #endregion

}
