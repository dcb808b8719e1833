/*
 * Keeps the RRC filter alpha of DTMB ACPR offsets B, C and D equal when the radio bandwidth is
 * BW_8 and the device type is Transmitter. Each of the three dependency objects binds the same
 * named parameters: bandwidth, device type, selected offset and the per-offset double array
 * "AcpOffsetFilterAlphaArrayBS". In FirstChange, each object reads the selected offset and copies
 * that offset's alpha into the other two of B, C and D. All three objects carry the same switch,
 * so whichever one fires, the selected offset's alpha is the source.
 */
using System;
using BriroDor.Infrastructure;
using BriroDor.Data;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.Xml.Schema;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Dependency object tied to the offset B alpha parameter. It is passed to the base as an
    /// IDoubleParameter, unlike the enum-typed method objects.
    /// </summary>
    public class DTMBOffsetB_RRCFilterAlphaArrayCoupleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors handed to the base: the radio bandwidth and device type dependency objects,
        /// whose parameters gate both overrides.
        /// </summary>
        private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)              
                                                                                       };
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        /// <summary>
        /// Alpha values indexed by (int)Offset. It is read and written in place, and its entries
        /// for B, C and D are the only ones touched.
        /// </summary>
        private IDoubleParameterArray m_offsetRRCFitlerAlphaArray;
        /// <summary>
        /// Looks up the four shared parameters by name and stores them unchecked. FirstChange and
        /// Adjust dereference the bandwidth and device type, so those lookups must succeed.
        /// </summary>
        public DTMBOffsetB_RRCFilterAlphaArrayCoupleDepInfo(IDoubleParameter OffsetB_RRCFilterAlpha, IDataDictionary data)
            : base(OffsetB_RRCFilterAlpha, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetRRCFitlerAlphaArray = data.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
        }
        public override void FirstChange()
        {
            // Only the 8 MHz-bandwidth transmitter case couples the alphas; every other
            // combination returns without changes.
            if (((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8) &&
                ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                Offset SelectedOffest = (Offset)m_selectedOffset.Value;
                // This switch handles B, C and D in every class, so the result depends only on the
                // selected offset, not on which parameter owns this object.
                switch (SelectedOffest)
                {
                    // A, E and F are independent offsets. Their alphas are never copied, and no
                    // other offset copies into them.
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        // With B selected, the two offsets numbered just above B take B's alpha.
                        // For example, B = 0.22 sets both of those entries to 0.22.
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.C:
                        // With C selected, the neighbours on either side of C take C's value; C
                        // itself is unchanged.
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.D:
                        // With D selected, the two offsets numbered just below D take D's alpha.
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                }
            }
        }
        public override void Adjust()
        {
            // Applies the same BW_8 transmitter gate as FirstChange before the resolver's
            // instigator is read.
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8 &&
                 (DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                var sender = _dependencyResolver.Instigator;
                var senderParameterArray = sender as ParameterArrayDepInfo;
                if(senderParameterArray != null)
                {

                }
          
            }
        }
    }
    /// <summary>
    /// Dependency object tied to the offset C alpha parameter. Its FirstChange matches the B class
    /// case for case.
    /// </summary>
    public class DTMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo : DataObjDepInfo
    {
        private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)              
                                                                                       };
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IDoubleParameterArray m_offsetRRCFitlerAlphaArray;
        /// <summary>
        /// Binds the same named parameters as the B class; the constructor argument only identifies
        /// the owning parameter for the base.
        /// </summary>
        public DTMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo(IDoubleParameter OffsetC_RRCFilterAlpha, IDataDictionary data)
            : base(OffsetC_RRCFilterAlpha, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetRRCFitlerAlphaArray = data.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
        }
        public override void FirstChange()
        {
            // Same 8 MHz transmitter gate.
            if (((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8) &&
                ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                Offset SelectedOffest = (Offset)m_selectedOffset.Value;
                // All three cases are present here too, so selecting B, C or D always spreads that
                // offset's alpha across the group.
                switch (SelectedOffest)
                {
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.C:
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.D:
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                }
            }
        }
        public override void Adjust()
        {
            // Same bandwidth and device gate as the other Adjust overrides.
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8 &&
                 (DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                var sender = _dependencyResolver.Instigator;
                var senderParameterArray = sender as ParameterArrayDepInfo;
                if (senderParameterArray != null)
                {

                }

            }
        }
    }
    /// <summary>
    /// Dependency object tied to the offset D alpha parameter. Its coupling switch is identical to
    /// the B and C classes.
    /// </summary>
    public class DTMBOffsetD_RRCFilterAlphaArrayCoupleDepInfo : DataObjDepInfo
    {
        private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)              
                                                                                       };
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IDoubleParameterArray m_offsetRRCFitlerAlphaArray;
        /// <summary>
        /// Binds the same four named parameters; the alpha array lookup must succeed before any B,
        /// C or D offset is selected.
        /// </summary>
        public DTMBOffsetD_RRCFilterAlphaArrayCoupleDepInfo(IDoubleParameter OffsetD_RRCFilterAlpha, IDataDictionary data)
            : base(OffsetD_RRCFilterAlpha, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetRRCFitlerAlphaArray = data.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
        }
        public override void FirstChange()
        {
            // Same gate; outside BW_8 transmitter mode the alphas stay independent.
            if (((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8) &&
                ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                Offset SelectedOffest = (Offset)m_selectedOffset.Value;
                // Same shared switch. Cases not listed, including values outside the enum, do
                // nothing because there is no default.
                switch (SelectedOffest)
                {
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.C:
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest + 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                    case Offset.D:
                        // D's alpha overwrites both lower entries; both writes read D's unchanged
                        // entry, so their order is irrelevant.
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 2)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        m_offsetRRCFitlerAlphaArray[(int)(SelectedOffest - 1)].Value = m_offsetRRCFitlerAlphaArray[(int)SelectedOffest].Value;
                        break;
                }
            }
        }
        public override void Adjust()
        {
            // Same bandwidth and device gate as FirstChange.
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8 &&
                 (DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                var sender = _dependencyResolver.Instigator;
                var senderParameterArray = sender as ParameterArrayDepInfo;
                if (senderParameterArray != null)
                {

                }

            }
        }
    }
}
