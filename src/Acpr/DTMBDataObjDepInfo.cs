/*
 * Keeps entries of two per-offset limit arrays in step while "Radio BW" is BW_8 and "Device Type"
 * is Transmitter. Two small dep-info classes wrap those two enum parameters. Six coupling classes
 * list them as superiors: three for the carrier-relative limit array and three for the absolute
 * limit array. Each coupling class looks up its parameters once in its constructor. In FirstChange
 * it copies the limit at the selected offset into neighbouring entries when that offset is B, C or
 * D. The six FirstChange bodies differ only in the array they write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Dependency node for the "Radio BW" enum parameter taken from the dictionary. It passes no
    /// superior types of its own, and each coupling class below names it as a superior.
    /// </summary>
    public class DTMBAcprRadioBandwidthDepInfo : DataObjDepInfo
    {
        public DTMBAcprRadioBandwidthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Radio BW"), data)
        {
        }
    }

    /// <summary>
    /// Same shape for the "Device Type" enum parameter. The coupling classes also read that
    /// parameter directly through their own lookup.
    /// </summary>
    public class DTMBAcprDeviceTypeDepInfo : DataObjDepInfo
    {
        public DTMBAcprDeviceTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Device Type"), data)
        {
        }
    }

    /// <summary>
    /// Coupling tied to the offset B carrier-relative limit. FirstChange never checks which offset
    /// this instance was built for, so it acts exactly like the C and D classes: what it does
    /// depends only on the offset selected at the time.
    /// </summary>
    public class DTMBOffsetB_CarRelLimArrayCoupleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior types handed to the base constructor. The array is static, so every instance of
        /// this class shares the one array.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        /// <summary>
        /// The references are stored once, but FirstChange reads their Value on each call. It
        /// therefore works from the current bandwidth, device type and selected offset, not the
        /// ones in force at construction.
        /// </summary>
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        /// <summary>
        /// Carrier-relative limit array under the BS key, indexed by the integer value of Offset.
        /// FirstChange both reads and writes it.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        /// <summary>
        /// The limit parameter goes to the base as the object this coupling belongs to, together
        /// with the shared superior list. Everything else comes from SafeGet lookups by key in the
        /// same dictionary.
        /// </summary>
        public DTMBOffsetB_CarRelLimArrayCoupleDepInfo(IRelativeAmplitudeParameter OffsetB_CarRelLimit, IDataDictionary data)
            : base(OffsetB_CarRelLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

        /// <summary>
        /// Does nothing unless bandwidth and device type both match. Even then it only touches the
        /// entries around the selected offset.
        /// </summary>
        public override void FirstChange()
        {
            // The stored Value is cast to the factory's enum before comparing. Any bandwidth other
            // than BW_8 leaves the array untouched.
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                // A device type other than Transmitter also exits with no change.
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    // The selected offset's integer value serves as the array index of the source
                    // entry. Neighbours are reached by adding or subtracting one or two from it.
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        // A, E and F have no partner entries and are left as they are. There is no
                        // default branch, so any other value also falls through with no write.
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            // Example: with B at index i, entries i+1 and i+2 receive the value at
                            // i. The source entry itself is never written, so reading it twice
                            // returns the same value both times.
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            // With C at index i, the entries on either side, i-1 and i+1, take its
                            // value.
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            // With D at index i, the two entries before it, i-2 and i-1, take its
                            // value. If B, C and D occupy consecutive indices, all three end equal
                            // whichever one is selected.
                            m_offsetCarRelLimArray[(int)offset - 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// No adjustment step; all copying happens in FirstChange.
        /// </summary>
        public override void Adjust()
        {

        }
    }

    /// <summary>
    /// Same coupling, tied to the offset C carrier-relative limit. It writes the same BS array
    /// under the same rules.
    /// </summary>
    public class DTMBOffsetC_CarRelLimArrayCoupleDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        /// <summary>
        /// The offset C limit becomes the base's target. The lookups are the same as in the B
        /// class.
        /// </summary>
        public DTMBOffsetC_CarRelLimArrayCoupleDepInfo(IRelativeAmplitudeParameter OffsetC_CarRelLimit, IDataDictionary data)
            : base(OffsetC_CarRelLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

        /// <summary>
        /// Same BW_8 and Transmitter gate and the same copying for B, C and D as in the B class.
        /// </summary>
        public override void FirstChange()
        {
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            // B case: the value at the selected index goes to the next two
                            // entries.
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            m_offsetCarRelLimArray[(int)offset - 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        public override void Adjust()
        {

        }
    }

    /// <summary>
    /// Coupling tied to the offset D carrier-relative limit, identical in behaviour to the B and C
    /// versions.
    /// </summary>
    public class DTMBOffsetD_CarRelLimArrayCoupleDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        /// <summary>
        /// The offset D limit is the base's target. The same four parameters are looked up as in
        /// the other classes.
        /// </summary>
        public DTMBOffsetD_CarRelLimArrayCoupleDepInfo(IRelativeAmplitudeParameter OffsetD_CarRelLimit, IDataDictionary data)
            : base(OffsetD_CarRelLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

        /// <summary>
        /// Same gate and copy rules, keyed by the currently selected offset, not by D.
        /// </summary>
        public override void FirstChange()
        {
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset + 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            m_offsetCarRelLimArray[(int)offset - 2].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            m_offsetCarRelLimArray[(int)offset - 1].Value = m_offsetCarRelLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        public override void Adjust()
        {

        }
    }

    /// <summary>
    /// Counterpart of the B carrier-relative coupling for the absolute limit array. Only the array
    /// type and the dictionary key differ.
    /// </summary>
    public class DTMBOffsetB_AbsLimArrayCoupleDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        /// <summary>
        /// Absolute limit array under the BS key, read and written by FirstChange.
        /// </summary>
        private IAmplitudeParameterArray m_offsetAbsLimArray;

        /// <summary>
        /// Takes an amplitude parameter rather than a relative amplitude one, matching the array it
        /// couples.
        /// </summary>
        public DTMBOffsetB_AbsLimArrayCoupleDepInfo(IAmplitudeParameter OffsetB_AbsLimit, IDataDictionary data)
            : base(OffsetB_AbsLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        /// <summary>
        /// With BW_8 and Transmitter set, a selected B, C or D absolute limit is copied into its
        /// partner entries.
        /// </summary>
        public override void FirstChange()
        {
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            // With B at index i, its absolute limit is written to i+1 and i+2.
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            // With C at index i, its absolute limit is written to i-1 and i+1.
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            // With D at index i, its absolute limit is written to i-2 and i-1.
                            m_offsetAbsLimArray[(int)offset - 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        public override void Adjust()
        {

        }
    }

    /// <summary>
    /// Absolute-limit coupling tied to offset C. Its behaviour matches the B and D versions.
    /// </summary>
    public class DTMBOffsetC_AbsLimArrayCoupleDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IAmplitudeParameterArray m_offsetAbsLimArray;

        public DTMBOffsetC_AbsLimArrayCoupleDepInfo(IAmplitudeParameter OffsetC_AbsLimit, IDataDictionary data)
            : base(OffsetC_AbsLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        /// <summary>
        /// Same gate and copy rules on the absolute limit array.
        /// </summary>
        public override void FirstChange()
        {
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            m_offsetAbsLimArray[(int)offset - 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        public override void Adjust()
        {

        }
    }

    /// <summary>
    /// Absolute-limit coupling tied to offset D. Its behaviour matches the B and C versions.
    /// </summary>
    public class DTMBOffsetD_AbsLimArrayCoupleDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(DTMBAcprRadioBandwidthDepInfo), typeof(DTMBAcprDeviceTypeDepInfo) };

        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IAmplitudeParameterArray m_offsetAbsLimArray;

        public DTMBOffsetD_AbsLimArrayCoupleDepInfo(IAmplitudeParameter OffsetD_AbsLimit, IDataDictionary data)
            : base(OffsetD_AbsLimit, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        /// <summary>
        /// Same gate and copy rules on the absolute limit array, driven by the selected offset.
        /// </summary>
        public override void FirstChange()
        {
            if ((DTMBModeParamStateFactory.enumRadioBW)m_dtmbRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                if ((DTMBModeParamStateFactory.enumDeviceType)m_dtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter)
                {
                    Offset offset = (Offset)m_selectedOffset.Value;

                    switch (offset)
                    {
                        case Offset.A:
                        case Offset.E:
                        case Offset.F:
                            break;
                        case Offset.B:
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.C:
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset + 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                        case Offset.D:
                            m_offsetAbsLimArray[(int)offset - 2].Value = m_offsetAbsLimArray[(int)offset].Value;
                            m_offsetAbsLimArray[(int)offset - 1].Value = m_offsetAbsLimArray[(int)offset].Value;
                            break;
                    }
                }
            }
        }

        public override void Adjust()
        {

        }
    }
}
