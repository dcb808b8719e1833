/*
 * Keeps the TxSpur setup parameters consistent with each other. Each class registers one
 * data-dictionary parameter with the DataObjDepInfo base, together with the names or types it
 * depends on, and overrides FirstChange or Adjust to react. Detector and average type follow the
 * BTS class while their auto modes allow it, and trace type and average type are derived from each
 * other. Y reference level and scale per division are recomputed from the result trace picked by
 * ViewSelection. Editing scale per division or reference level by hand turns Y auto scaling off.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using BriroDor.Types; 


namespace BriroDor.Measurements.TxSpur
{
    /// <summary>
    /// Detector set to POS when BTS Class set to Bts, and SMP when BTS class set to MS/Handset/Module.
    /// </summary>
    public class DetectorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The dictionary is kept so that the properties below look up their parameter on every
        /// access instead of holding a reference.
        /// </summary>
        IDataDictionary _dic;

        /// <summary>
        /// Registers Detector as the managed parameter, with BtsClass and Detector Auto as its
        /// dependencies.
        /// </summary>
        public DetectorDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("Detector"), new string[] { "BtsClass", "Detector Auto" })
        {
            _dic = dic;
        }
        private IEnumParameter Detector { get { return _dic.SafeGet<IEnumParameter>("Detector"); } }
        private IBooleanParameter DetectorAuto { get { return _dic.SafeGet<IBooleanParameter>("Detector Auto"); } }
        private IEnumParameter BtsClass { get { return _dic.SafeGet<IEnumParameter>("BtsClass"); } }

        /// <summary>
        /// Clears Detector Auto so that later Adjust calls leave the Detector value as it stands
        /// instead of overwriting it.
        /// </summary>
        public override void FirstChange()
        {
            DetectorAuto.Value = false;
        }

        public override void Adjust()
        {
            // Acts only while auto selection is on. A BTS class gives the Positive detector, and
            // every other class gives Sample.
            if(DetectorAuto.Value)
            {
                if(BtsClass.Value == GsmBtsClass.BTS)
                {
                    Detector.Value = BriroDor.Types.Detector.Positive;
                }
                else
                {
                    Detector.Value = BriroDor.Types.Detector.Sample;
                }
            }
        }
    }

    public class MarkerDepInfo 
    {
        public MarkerDepInfo()
        {
        }
    }

    /// <summary>
    /// Derives SetupAverageType from the trace averaging type and the BTS class. It depends on
    /// TraceTypeDepInfo by name and on BtsClass.
    /// </summary>
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_avgType;
        private IEnumParameter m_traceType;
        private IEnumParameter m_btsClass;

        public AvgTypeDepInfo(IDataDictionary dic)
            : base((IEnumParameter)dic.SafeGet("SetupAverageType"),
            new string[] { typeof(TraceTypeDepInfo).Name, "BtsClass" })
        {
            m_avgType = (IEnumParameter)dic.SafeGet("SetupAverageType");
            m_traceType = (IEnumParameter)dic.SafeGet("SetupTraceAvgType");
            m_btsClass = dic.SafeGet<IEnumParameter>("BtsClass");
        }

        public override void Adjust()
        {
            // Does nothing unless the resolve flags include Adjust.
            if ((ResolveType & ResolveTypes.Adjust) == 0)
                return;

            // Auto trace type gives RMS for BTS and MAXimum otherwise, and MAXHold forces MAXimum.
            // Any other trace type only replaces MAXimum with RMS and keeps every other average
            // type.
            if (m_traceType.Value == TraceAvgType.Auto)
            {
                if (m_btsClass.Value == GsmBtsClass.BTS)
                {
                    m_avgType.Value = AverageType.RMS;
                }
                else
                {
                    m_avgType.Value = AverageType.MAXimum;
                }
            }

            else if (m_traceType.Value == TraceAvgType.MAXHold)
                m_avgType.Value = AverageType.MAXimum;

            else if (m_avgType.Value == AverageType.MAXimum)
                m_avgType.Value = AverageType.RMS;
        }
    }

    /// <summary>
    /// Derives SetupTraceAvgType from the average type, except when the trace type is Auto, which
    /// is left alone.
    /// </summary>
    public class TraceTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_avgType;
        private IEnumParameter m_traceType;

        public TraceTypeDepInfo(IDataDictionary dic)
            : base((IEnumParameter)dic.SafeGet("SetupTraceAvgType"),
            new string[] { typeof(AvgTypeDepInfo).Name })
        {
            m_avgType = (IEnumParameter)dic.SafeGet("SetupAverageType");
            m_traceType = (IEnumParameter)dic.SafeGet("SetupTraceAvgType");
        }

        public override void Adjust()
        {
            if ((ResolveType & ResolveTypes.Adjust) == 0)
                return;

            if (m_traceType.Value == TraceAvgType.Auto)
                return;

            // VOLTage or RMS averaging gives AVERage. Every other average type, MAXimum included,
            // gives MAXHold, for example RMS gives AVERage and MAXimum gives MAXHold.
            if (m_avgType.Value == AverageType.VOLTage ||
                m_avgType.Value == AverageType.RMS)
            {
                m_traceType.Value = TraceAvgType.AVERage;
            }
            else
            {
                m_traceType.Value = TraceAvgType.MAXHold;
            }
        }
    }

    /// <summary>
    /// Registers RestartAutoScale with no dependencies and no overrides, so YScalingDepInfo can
    /// name it by type as a dependency.
    /// </summary>
    public class RestartAutoScaleDepInfo : DataObjDepInfo
    {
        public RestartAutoScaleDepInfo(IDataDictionary dic)
            : base((IBooleanParameter)dic.SafeGet("RestartAutoScale"))
        {
        }
    }

    /// <summary>
    /// Sets Y scale per division and reference level from the minimum and maximum of a result trace
    /// while YAutoScale is on. It lists RestartAutoScaleDepInfo and its own type as dependencies.
    /// </summary>
    public class YScalingDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_isAutoScaling;
        private IDoubleParameter m_refVal;
        private IDoubleParameter m_scaleDiv;
        private IEnumParameter m_refPos;
        private IEnumParameter m_viewSelection;
        private IListParameterArray m_traceListArray;
        private IBooleanParameter m_restartAutoScale;

        public YScalingDepInfo(IDataDictionary dic)
            : base((IBooleanParameter)dic.SafeGet("YAutoScale"),
            new Type[] { typeof(RestartAutoScaleDepInfo), typeof(YScalingDepInfo) })
        {
            m_isAutoScaling = (IBooleanParameter)dic.SafeGet("YAutoScale");
            m_refVal = (IDoubleParameter)dic.SafeGet("YRefLevel");
            m_scaleDiv = (IDoubleParameter)dic.SafeGet("YScalePerDiv");
            m_refPos = (IEnumParameter)dic.SafeGet("YRefPosition");
            m_viewSelection = (IEnumParameter)dic.SafeGet("ViewSelection");
            m_traceListArray = (IListParameterArray)dic.SafeGet("ResultTraceArray");
            m_restartAutoScale = (IBooleanParameter)dic.SafeGet("RestartAutoScale");
        }

        public override void FirstChange()
        {
            // Result traces for a view start at index 4 with two entries per view, so a view value
            // of 1 reads entry 6.
            int traceIndex = ((int)m_viewSelection.Value * 2) + (4);
            if (m_isAutoScaling.Value == true)
            {
                if (m_traceListArray.Value[traceIndex] != null)
                {
                    doAutoScaling(traceIndex);
                }
            }
        }

        public override void Adjust()
        {
            // With no instigator there is nothing to react to, so no rescale happens. Otherwise
            // the rescale needs RestartAutoScale, YAutoScale and a non-null trace.
            if (_dependencyResolver.Instigator == null)
                return;

            int traceIndex = ((int)m_viewSelection.Value * 2) + (4);
            if (m_restartAutoScale.Value == true)
            {
                if (m_isAutoScaling.Value == true && m_traceListArray.Value[traceIndex] != null)
                {
                    doAutoScaling(traceIndex);
                }
            }
        }

        /// <summary>
        /// Computes a 10-division display: after the loop, arrayMax holds the smallest sample and
        /// arrayMin the largest.
        /// </summary>
        private void doAutoScaling(int traceIndex)
        {
            IListParameter arrayList = m_traceListArray[traceIndex];
            if (arrayList == null)
            {
                return;
            }
            double arrayMax = double.MaxValue;
            double arrayMin = double.MinValue;
            double div, tempVal, refVal;

            for (int i = 0; i < arrayList.Value.Length; i++)
            {
                double tempArray = arrayList.Value[i];
                if (tempArray > arrayMin)
                    arrayMin = tempArray;
                if (tempArray < arrayMax)
                    arrayMax = tempArray;
            }

            div = 10;
            // The minimum is truncated toward zero to a multiple of 10, then lowered by 10. For
            // minimum -87.3 and maximum -20, tempVal = -80 - 10 = -90 and refVal = -90 + 100 = 10.
            tempVal = Convert.ToDouble(((int)(arrayMax / 10)) * 10 - 10);
            refVal = tempVal + div * 10;

            // If the largest sample lies above the top of 10 dB divisions, the divisions widen to
            // 20. For example, a maximum of 30 above refVal 10 gives refVal = -90 + 200 = 110.
            if (arrayMin > refVal)
            {
                div = 20;
                refVal = tempVal + div * 10;
            }
            m_scaleDiv.Value = div;
            // The reference level drops by one division for each step of the reference position
            // enum value, so position 0 keeps refVal.
            m_refVal.Value = refVal - div * (int)m_refPos.Value;
        }
    }

    /// <summary>
    /// A direct change to scale per division turns Y auto scaling off. The null list means no
    /// dependencies.
    /// </summary>
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_isAutoScaling;
        
        public YScaleDivDepInfo(IDataDictionary dic)
            : base((IDoubleParameter)dic.SafeGet("YScalePerDiv"), (string[])null)
        {
            m_isAutoScaling = (IBooleanParameter)dic.SafeGet("YAutoScale");
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }

    /// <summary>
    /// A direct change to reference level turns Y auto scaling off, in the same way as
    /// YScaleDivDepInfo.
    /// </summary>
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_isAutoScaling;

        public YScaleRefDepInfo(IDataDictionary dic)
            : base((IDoubleParameter)dic.SafeGet("YRefLevel"), (string[])null)
        {
            m_isAutoScaling = (IBooleanParameter)dic.SafeGet("YAutoScale");
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }
}
