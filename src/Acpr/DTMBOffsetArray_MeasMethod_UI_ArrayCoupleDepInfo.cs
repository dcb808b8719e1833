/*
 * Keeps the DTMB ACPR offsets B, C and D on one shared measurement method when the radio bandwidth
 * is BW_8 and the device type is Transmitter. Three near-identical dependency objects each read
 * the same shared parameters from the data dictionary. These are the bandwidth, the device type,
 * the selected offset and the UI method array. In FirstChange, the object belonging to the
 * selected offset copies that offset's UI method into its two neighbours. Every object then
 * rewrites entries 1 to 3 of the boolean array "AcpOffsetMethodArrayBS" from entries 1 to 3 of the
 * UI array, so both arrays agree after each change.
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
    /// Dependency object for the offset B method. It acts only when B is the selected offset;
    /// otherwise it just refreshes the boolean mirror.
    /// </summary>
    public class DTMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo : DataObjDepInfo
    {
         /// <summary>
         /// Passed to the base constructor as this object's superiors: the radio bandwidth and
         /// device type dependency objects. FirstChange reads both of their parameters.
         /// </summary>
         private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)               
                    };
        private IEnumParameter  m_dtmbRaidoBW;
        private IEnumParameter  m_dtmbDeviceType;
        /// <summary>
        /// Enum parameter whose value is cast to Offset to decide which offset the user is editing.
        /// </summary>
        private IEnumParameter m_selectedOffset;
        /// <summary>
        /// Per-offset method array indexed by (int)Offset. Both the propagation and the boolean
        /// mirror read from it.
        /// </summary>
        private IEnumParameterArray m_offsetMeasMethod_UI_Array;
        /// <summary>
        /// Looks up the shared parameters once by name and stores them without null checks.
        /// FirstChange dereferences every one of them, so each name must exist in the dictionary
        /// with the requested type.
        /// </summary>
        public DTMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo(IEnumParameter OffsetB_MeasMethod_UI, IDataDictionary data)
            : base(OffsetB_MeasMethod_UI, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetMeasMethod_UI_Array = data.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayBS_UI");
        }
        public override void FirstChange()
        {
            // Runs only for the 8 MHz-bandwidth transmitter case; in every other bandwidth/device
            // combination the method changes nothing.
            if ((((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value) == DTMBModeParamStateFactory.enumRadioBW.BW_8) && 
                (((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value) == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                // The parameter value is cast straight to Offset, so enum arithmetic below works
                // on the Offset numbering.
                Offset SelectedOffset = (Offset)m_selectedOffset.Value;
                switch (SelectedOffset)
                {
                    case Offset.B:
                        // Enum arithmetic: B + 1 and B + 2 are the two offsets numbered just above
                        // B. For example, if B's entry holds RRC, both of those entries are set to
                        // RRC. Both are written from B's entry, so the order of the two writes
                        // does not matter.
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffset + 1)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffset].Value;
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffset + 2)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffset].Value;
                        break;
                    // Other offsets are left alone here. A value outside the listed cases also
                    // falls through, because the switch has no default.
                    case Offset.A:
                    case Offset.C:
                    case Offset.D:
                    case Offset.E:
                    case Offset.F:
                        break;
                }
    
                // Untyped lookup plus "as": if the entry is missing or is not a boolean array, the
                // result is null and the mirror step is skipped. This runs after the copy, so the
                // mirror sees the propagated methods.
                IBooleanParameterArray OffsetMethodArrayBS = _data.SafeGet("AcpOffsetMethodArrayBS") as IBooleanParameterArray;
                if ((OffsetMethodArrayBS != null))
                {
                    // Each boolean entry is true exactly when the UI entry at the same index is
                    // RRC, and false for any other method. Indices 1, 2 and 3 are fixed, whatever
                    // offset is selected.
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[1].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[1].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[1].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[2].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[2].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[2].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[3].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[3].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[3].Value = false;
                    }   
                }           
            }
        }
        public override void Adjust()
        {
           var sender = _dependencyResolver.Instigator;
        }
    }
    /// <summary>
    /// Dependency object for the offset C method. It follows the same pattern as the B class, but
    /// copies only when C is the selected offset.
    /// </summary>
    public class DTMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The same superiors as the B class: radio bandwidth and device type.
        /// </summary>
        private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)               
                    }; private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IEnumParameterArray m_offsetMeasMethod_UI_Array;
        /// <summary>
        /// Binds the same four named parameters as the B class. Each lookup must succeed, because
        /// FirstChange uses them unguarded.
        /// </summary>
        public DTMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo(IEnumParameter OffsetC_MeasMethod_UI, IDataDictionary data)
            : base(OffsetC_MeasMethod_UI, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetMeasMethod_UI_Array = data.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayBS_UI");

        }
        public override void FirstChange()
        {
            // Same BW_8 transmitter gate as the B class.
            if ((((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value) == DTMBModeParamStateFactory.enumRadioBW.BW_8) && 
                (((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value) == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                Offset SelectedOffest = (Offset)m_selectedOffset.Value;
                switch (SelectedOffest)
                {
                    case Offset.C:
                        // C - 1 and C + 1 are the offsets on either side of C, so the selected
                        // middle offset spreads its method outward to both neighbours.
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffest - 1)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffest].Value;
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffest + 1)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffest].Value;
                        break;
                    // Offsets other than C fall through without copying.
                    case Offset.A:
                    case Offset.B:
                    case Offset.D:
                    case Offset.E:
                    case Offset.F:
                        break;
                }
     
                // Same boolean mirror of UI entries 1 to 3 as the B class; it is skipped when the
                // boolean array is absent.
                IBooleanParameterArray OffsetMethodArrayBS = _data.SafeGet("AcpOffsetMethodArrayBS") as IBooleanParameterArray;
                if ((OffsetMethodArrayBS != null))
                {
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[1].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[1].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[1].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[2].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[2].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[2].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[3].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[3].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[3].Value = false;
                    }   
                }         
            }           
        }
        public override void Adjust()
        {
            var sender = _dependencyResolver.Instigator;
        }   
    }
    /// <summary>
    /// Dependency object for the offset D method. It copies only when D is the selected offset.
    /// </summary>
    public class DTMBOffsetD_MeasMethod_UI_ArrayCoupleDepInfo : DataObjDepInfo
    {
        private static global::System.Type[] m_superiors = new global::System.Type[] {  typeof(BriroDor.Measurements.Acpr.DTMBAcprRadioBandwidthDepInfo),typeof(BriroDor.Measurements.Acpr.DTMBAcprDeviceTypeDepInfo)               
                    };
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IEnumParameterArray m_offsetMeasMethod_UI_Array;
        /// <summary>
        /// Binds the same four named parameters as the other two classes.
        /// </summary>
        public DTMBOffsetD_MeasMethod_UI_ArrayCoupleDepInfo(IEnumParameter OffsetD_MeasMethod_UI, IDataDictionary data)
            : base(OffsetD_MeasMethod_UI, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetMeasMethod_UI_Array = data.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayBS_UI");
        }
        public override void FirstChange()
        {
            // Same BW_8 transmitter gate.
            if ((((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value) == DTMBModeParamStateFactory.enumRadioBW.BW_8) && 
                (((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value) == DTMBModeParamStateFactory.enumDeviceType.Transmitter))
            {
                Offset SelectedOffest = (Offset)m_selectedOffset.Value;
                switch (SelectedOffest)
                {
                    case Offset.D:
                        // D - 2 and D - 1 are the two offsets numbered just below D. For example,
                        // a Gaussian method chosen on D is written to both of them.
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffest - 2)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffest].Value;
                        m_offsetMeasMethod_UI_Array[(int)(SelectedOffest - 1)].Value = m_offsetMeasMethod_UI_Array[(int)SelectedOffest].Value;
                        break;
                    // Offsets other than D leave the UI array untouched.
                    case Offset.A:
                    case Offset.B:
                    case Offset.C:
                    case Offset.E:
                    case Offset.F:
                        break;
                }
                
                // The boolean mirror is recomputed here as well, so whichever of the three objects
                // fires last leaves the booleans matching UI entries 1 to 3.
                IBooleanParameterArray OffsetMethodArrayBS = _data.SafeGet("AcpOffsetMethodArrayBS") as IBooleanParameterArray;
                if ((OffsetMethodArrayBS != null))
                {
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[1].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[1].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[1].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[2].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[2].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[2].Value = false;
                    }
                    if ((OffsetMethod)m_offsetMeasMethod_UI_Array[3].Value == OffsetMethod.RRC)
                    {
                        OffsetMethodArrayBS[3].Value = true;
                    }
                    else
                    {
                        OffsetMethodArrayBS[3].Value = false;
                    }   
                }           
            }            
        }
        public override void Adjust()
        {
            var sender = _dependencyResolver.Instigator;
        }
    }
}
