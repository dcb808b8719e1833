/*
 * Mirrors one slot of a per-device list parameter into a single scalar parameter and back, for the
 * absolute spectral flatness lower mask state, stop and stop-auto settings. Each SCPI-side class,
 * on a triggered Adjust, copies its scalar into one element of the list row for the current
 * device. Each MUI-side class reads that same element back into its scalar. Both sides pick the
 * element with the two shared indexes from SpectralFlatnessDepInfoUtility: the row comes from the
 * "Radio Device" enum and the column from the "SetupAbsSpecOffset" enum. All values live in the
 * shared data dictionary _data, so the classes exchange data only through it.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoAbsSpectralFlatnessLowerStateMUI : DataObjDepInfo
	{
        public DepInfoAbsSpectralFlatnessLowerStateMUI(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStartState"),
                   dic, 
                   typeof(DepInfoAbsSpectralFlatnessLowerStateSCPI),
                   typeof(DepInfoAbsSpectralFlatnessOffset),
                   typeof(DepInfoRadioDeviceChange))
		{

		}

        /// <summary>
        /// Reads element [device][offset] of SetupAbsSpecLowerMaskState into the boolean. The
        /// direct bool cast throws InvalidCastException if that element is not a boxed bool.
        /// </summary>
        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray scpiList = _data.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskState");
            IBooleanParameter   muiParam = _data.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStartState");

            muiParam.Value = (bool)scpiList[deviceIndex].Value[absOffsIndex];
        }
	}

    public class DepInfoAbsSpectralFlatnessLowerStopSCPI : ParameterArrayDepInfo
    {
        public DepInfoAbsSpectralFlatnessLowerStopSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStop"), 
            dic,
            typeof(DepInfoAbsSpectralFlatnessLowerStopMUI))
		{
		}

        public override void Adjust()
        {
            // With no Instigator this Adjust leaves the list untouched, so an untriggered resolve
            // never overwrites stored per-device values with the scalar.
            if (null != _dependencyResolver.Instigator)
            {

                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray scpiArray = _data["SetupAbsSpecLowerMaskStop"] as IListParameterArray;
                IListParameter      scpiList  = scpiArray[deviceIndex];
                double[]            scpiObj   = new double[scpiList.Value.Length];
                IDoubleParameter    muiParam  = _data.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStop");

                // The row is copied into a fresh array, one slot is replaced, and the whole row is
                // assigned back as a new ListValue, so every other offset keeps its value. For
                // example, deviceIndex 1, absOffsIndex 2 and a scalar of -30 change only element 2
                // of scpiArray[1] to -30. An absOffsIndex past the row length throws
                // IndexOutOfRangeException.
                scpiList.Value.CopyTo(scpiObj, 0);
                scpiObj[absOffsIndex] = muiParam.Value;

                scpiArray[deviceIndex].Value = new ListValue(scpiObj);

            }
        }
    }

    public class DepInfoAbsSpectralFlatnessLowerStopMUI : DataObjDepInfo
    {
        public DepInfoAbsSpectralFlatnessLowerStopMUI(IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStop"),
                   dic,
                   typeof(DepInfoAbsSpectralFlatnessLowerStopSCPI),
                   typeof(DepInfoAbsSpectralFlatnessOffset),
                   typeof(DepInfoRadioDeviceChange))
		{
		}

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray scpiList = _data.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStop");
            IDoubleParameter muiParam = _data.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStop");

            muiParam.Value = Convert.ToDouble(scpiList[deviceIndex].Value[absOffsIndex]);
        }

    }

    public class DepInfoAbsSpectralFlatnessLowerStopAutoSCPI : ParameterArrayDepInfo
    {
        public DepInfoAbsSpectralFlatnessLowerStopAutoSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStopAuto"),
            dic,
            typeof(DepInfoAbsSpectralFlatnessLowerStopAutoMUI))
		{
		}

        public override void Adjust()
        {
            if (null != _dependencyResolver.Instigator)
            {

                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray scpiArray = _data["SetupAbsSpecLowerMaskStopAuto"] as IListParameterArray;
                IListParameter      scpiList  = scpiArray[deviceIndex];
                IBooleanParameter	muiParam  = _data.SafeGet<IBooleanParameter>( "MuiAbsLowerMaskStopAuto" );

                ManualAuto[] scpiObj = new ManualAuto[scpiList.Value.Length];
                scpiList.Value.CopyTo(scpiObj, 0);
                // True puts ManualAuto.Auto into the selected slot and false puts
                // ManualAuto.Manual, so the list side always holds one of these two members.
                if (muiParam.Value == true)
                {
                    scpiObj[absOffsIndex] = ManualAuto.Auto;
                }
                else
                {
                    scpiObj[absOffsIndex] = ManualAuto.Manual;
                }

                scpiArray[deviceIndex].Value = new ListValue(scpiObj);

            }
        }
    }

    public class DepInfoAbsSpectralFlatnessLowerStopAutoMUI : DataObjDepInfo
    {
        public DepInfoAbsSpectralFlatnessLowerStopAutoMUI(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStopAuto"),
                   dic,
                   typeof(DepInfoAbsSpectralFlatnessLowerStopAutoSCPI),
                   typeof(DepInfoAbsSpectralFlatnessOffset),
                   typeof(DepInfoRadioDeviceChange))
		{
		}

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray scpiList = _data.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStopAuto");
            IBooleanParameter   muiParam = _data.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStopAuto");

            // Equals yields true only when the slot holds ManualAuto.Auto; Manual, or a value of
            // another type, gives false.
            muiParam.Value = (scpiList[deviceIndex].Value[absOffsIndex]).Equals(ManualAuto.Auto);
        }
    }

    /// <summary>
    /// Wraps the offset selector and has no Adjust of its own. The MUI classes name it together
    /// with DepInfoRadioDeviceChange in their base lists, and these are exactly the two parameters
    /// the utility reads for the indexes.
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffset : DataObjDepInfo
	{
        public DepInfoAbsSpectralFlatnessOffset(IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter> ("SetupAbsSpecOffset"),
                   dic)
        {
		}
	}

    internal class SpectralFlatnessDepInfoUtility
    {
        /// <summary>
        /// Casts the "Radio Device" value to RadioDevice and then to int, so the enum's numeric
        /// value is used directly as the row index into each per-device array; each such value has
        /// to be a valid row.
        /// </summary>
        internal static int getDeviceIndex(IDataDictionary dic)
        {
            IEnumParameter<RadioDevice> dev  = (IEnumParameter<RadioDevice>)dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            return (int)(RadioDevice)dev.Value;
        }

        /// <summary>
        /// Same cast pattern on SetupAbsSpecOffset through SpecFlatnessOffset, giving the column
        /// within a device row.
        /// </summary>
        internal static int getAbsOffsIndex(IDataDictionary dic)
        {
            IEnumParameter offs = dic.SafeGet<IEnumParameter>( "SetupAbsSpecOffset" );
            return (int)(SpecFlatnessOffset)offs.Value;
        }

        /// <summary>
        /// Same as getAbsOffsIndex, but it reads SetupDiffSpecOffset instead.
        /// </summary>
        internal static int getDiffOffsIndex(IDataDictionary dic)
        {
            IEnumParameter offs = (IEnumParameter)dic.SafeGet<IEnumParameter>("SetupDiffSpecOffset");
            return (int)(SpecFlatnessOffset)offs.Value;
        }
    }
}
