/*
 * Keeps scalar "Mui" parameters and single elements of per-device differential spectral-flatness
 * list parameters in step, in both directions. Each mask field has a pair of classes. The SCPI
 * class is bound to the list array and copies the scalar into element [device][offset] when the
 * resolver has an instigator. The MUI class is bound to the scalar and reads that element back
 * whenever the list, the offset selection or the radio device changes. Both classes get their two
 * indices from SpectralFlatnessDepInfoUtility. Writes copy the device's whole list, change one
 * slot and store a fresh ListValue.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// List-side half of the upper mask stop pair. It is bound to "SetupDiffSpecUpperMaskStop" and
    /// tied to its MUI counterpart, so an edit of the scalar flows back into the list.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessUpperStopSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessUpperStopSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStop"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessUpperStopMUI) })
        {

        }

        public override void Adjust()
        {
            // When the resolver reports no instigator, the list is left as it is. Only a change
            // that has a source pushes the scalar into the list.
            if (_dependencyResolver.Instigator != null)
            {
                // deviceIndex selects the device's list and diffOffsIndex selects the slot inside
                // it. An offset index at or beyond the list length throws when the slot is
                // written.
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecUpperMaskStop = _data["SetupDiffSpecUpperMaskStop"] as IListParameterArray;
                IListParameter parameterUpperMaskStop = setupDiffSpecUpperMaskStop[deviceIndex];

                // The list is copied into a fresh array of the same length, so only one slot
                // changes and the other entries keep their values.
                double[] arrayUpperMaskStop = new double[parameterUpperMaskStop.Value.Length];
                IDoubleParameter MuiDiffUpperMaskStop = _data.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStop");

                parameterUpperMaskStop.Value.CopyTo(arrayUpperMaskStop, 0);
                // Example: device list {1.0, 2.0, 3.0}, offset index 2 and a scalar of 5.0 give
                // {1.0, 2.0, 5.0}.
                arrayUpperMaskStop[diffOffsIndex] = MuiDiffUpperMaskStop.Value;
                // The device's list is replaced as a whole by a new ListValue rather than edited
                // in place.
                setupDiffSpecUpperMaskStop[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayUpperMaskStop);
            }
        }
    }

    /// <summary>
    /// Scalar-side half of the upper mask stop pair. It is tied to the SCPI class, the offset
    /// selector and radio device changes, so it re-reads whenever any of them changes which list
    /// element it mirrors.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessUpperStopMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessUpperStopMUI(IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStop"),
                  dic,
                  new Type[] { typeof(DepInfoDiffSpectralFlatnessUpperStopSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecUpperMaskStop = _data.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStop");
            IDoubleParameter MuiDiffUpperMaskStop = _data.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStop");

            MuiDiffUpperMaskStop.Value = Convert.ToDouble(setupDiffSpecUpperMaskStop[deviceIndex].Value[diffOffsIndex]);
        }
    }

    /// <summary>
    /// Same pattern for the upper mask stop Auto list, with a boolean scalar on the MUI side and
    /// ManualAuto values in the list.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessUpperStopAutoSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessUpperStopAutoSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStopAuto"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessUpperStopAutoMUI) })
        {

        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecUpperMaskStopAuto = _data["SetupDiffSpecUpperMaskStopAuto"] as IListParameterArray;
                IListParameter parameterUpperMaskStopAuto = setupDiffSpecUpperMaskStopAuto[deviceIndex];

                IBooleanParameter MuiDiffUpperMaskStopAuto = _data.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStopAuto");
                ManualAuto[] arrayUpperMaskStopAuto = new ManualAuto[parameterUpperMaskStopAuto.Value.Length];

                parameterUpperMaskStopAuto.Value.CopyTo(arrayUpperMaskStopAuto, 0);

                // true maps to ManualAuto.Auto and false to ManualAuto.Manual. The other slots
                // keep the ManualAuto values copied from the list.
                if (MuiDiffUpperMaskStopAuto.Value)
                {
                    arrayUpperMaskStopAuto[diffOffsIndex] = ManualAuto.Auto;
                }
                else
                {
                    arrayUpperMaskStopAuto[diffOffsIndex] = ManualAuto.Manual;
                }
                setupDiffSpecUpperMaskStopAuto[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayUpperMaskStopAuto);
            }
        }
    }

    public class DepInfoDiffSpectralFlatnessUpperStopAutoMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessUpperStopAutoMUI(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStopAuto"),
                  dic,
                  new Type[] { typeof(DepInfoDiffSpectralFlatnessUpperStopAutoSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }
        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecUpperMaskStopAuto = _data.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStopAuto");
            IBooleanParameter MuiDiffUpperMaskStopAuto = _data.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStopAuto");

            // Equals compares the boxed element with ManualAuto.Auto, so the scalar is true only
            // for Auto and false for Manual or any other value.
            MuiDiffUpperMaskStopAuto.Value = setupDiffSpecUpperMaskStopAuto[deviceIndex].Value[diffOffsIndex].Equals(ManualAuto.Auto);
        }
    }

    /// <summary>
    /// Same pattern for the lower mask start values, as doubles.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStartSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStartSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStart"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStartMUI) })
        {

        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecLowerMaskStart = _data["SetupDiffSpecLowerMaskStart"] as IListParameterArray;
                IListParameter parameterLowerMaskStart = setupDiffSpecLowerMaskStart[deviceIndex];

                IDoubleParameter MuiDiffLowerMaskStart = _data.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStart");
                double[] arrayLowerMaskStart = new double[parameterLowerMaskStart.Value.Length];

                parameterLowerMaskStart.Value.CopyTo(arrayLowerMaskStart, 0);
                // Only the slot chosen by the current offset is replaced. For example, offset
                // index 0 turns {-2.0, -4.0} into {scalar, -4.0}.
                arrayLowerMaskStart[diffOffsIndex] = MuiDiffLowerMaskStart.Value;
                setupDiffSpecLowerMaskStart[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayLowerMaskStart);
            }
        }

    }

    public class DepInfoDiffSpectralFlatnessLowerStartMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStartMUI(IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStart"),
                  dic,
                  new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStartSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecLowerMaskStart = _data.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStart");
            IDoubleParameter MuiDiffLowerMaskStart = _data.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStart");

            MuiDiffLowerMaskStart.Value = Convert.ToDouble(setupDiffSpecLowerMaskStart[deviceIndex].Value[diffOffsIndex]);
        }
    }

    /// <summary>
    /// Same pattern for the per-offset lower mask enable flags. The scalar it mirrors is the
    /// boolean keyed "MuiDiffLowerMaskStartState".
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStateSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStateSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskState"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStateMUI) })
        {

        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecLowerMaskState = _data["SetupDiffSpecLowerMaskState"] as IListParameterArray;
                IListParameter parameterLowerMaskState = setupDiffSpecLowerMaskState[deviceIndex];

                IBooleanParameter MuiDiffLowerMaskStartState = _data.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStartState");
                // The flags are copied into a bool array. CopyTo into this array needs every list
                // element to be a bool.
                bool[] arrayLowerMaskState = new bool[parameterLowerMaskState.Value.Length];

                parameterLowerMaskState.Value.CopyTo(arrayLowerMaskState, 0);
                arrayLowerMaskState[diffOffsIndex] = MuiDiffLowerMaskStartState.Value;
                setupDiffSpecLowerMaskState[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayLowerMaskState);
            }
        }

    }

    public class DepInfoDiffSpectralFlatnessLowerStateMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStateMUI(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStartState"),
                  dic,
                  new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStateSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecLowerMaskState = _data.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskState");
            IBooleanParameter MuiDiffLowerMaskStartState = _data.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStartState");

            // The direct (bool) cast requires the element to be a boxed bool, and any other
            // element type throws InvalidCastException.
            MuiDiffLowerMaskStartState.Value = (bool)setupDiffSpecLowerMaskState[deviceIndex].Value[diffOffsIndex];
        }
    }
    /// <summary>
    /// Same pattern for the lower mask stop values, as doubles.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStopSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStopSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStop"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStopMUI) })
        {

        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecLowerMaskStop = _data["SetupDiffSpecLowerMaskStop"] as IListParameterArray;
                IListParameter parameterLowerMaskStop = setupDiffSpecLowerMaskStop[deviceIndex];

                double[] arrayLowerMaskStop = new double[parameterLowerMaskStop.Value.Length];
                IDoubleParameter MuiDiffLowerMaskStop = _data.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStop");

                parameterLowerMaskStop.Value.CopyTo(arrayLowerMaskStop, 0);
                arrayLowerMaskStop[diffOffsIndex] = MuiDiffLowerMaskStop.Value;
                setupDiffSpecLowerMaskStop[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayLowerMaskStop);
            }
        }
    }

    /// <summary>
    /// Mirrors "SetupDiffSpecLowerMaskStop"[device][offset] into "MuiDiffLowerMaskStop", and
    /// re-reads on offset or radio device change.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStopMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStopMUI(IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStop"),
                  dic,
                  new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStopSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }

        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecLowerMaskStop = _data.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStop");
            IDoubleParameter MuiDiffLowerMaskStop = _data.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStop");

            MuiDiffLowerMaskStop.Value = Convert.ToDouble(setupDiffSpecLowerMaskStop[deviceIndex].Value[diffOffsIndex]);
        }
    }
    /// <summary>
    /// Same pattern for the lower mask stop Auto list.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStopAutoSCPI : ParameterArrayDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStopAutoSCPI(IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStopAuto"),
                dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStopAutoMUI) })
        {

        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

                IListParameterArray setupDiffSpecLowerMaskStopAuto = _data["SetupDiffSpecLowerMaskStopAuto"] as IListParameterArray;
                IListParameter parameterLowerMaskStopAuto = setupDiffSpecLowerMaskStopAuto[deviceIndex];

                IBooleanParameter MuiDiffLowerMaskStopAuto = _data.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStopAuto");
                ManualAuto[] arrayLowerMaskStopAuto = new ManualAuto[parameterLowerMaskStopAuto.Value.Length];

                parameterLowerMaskStopAuto.Value.CopyTo(arrayLowerMaskStopAuto, 0);

                // The boolean scalar chooses Auto or Manual for the current offset slot.
                if (MuiDiffLowerMaskStopAuto.Value)
                {
                    arrayLowerMaskStopAuto[diffOffsIndex] = ManualAuto.Auto;
                }
                else
                {
                    arrayLowerMaskStopAuto[diffOffsIndex] = ManualAuto.Manual;
                }
                setupDiffSpecLowerMaskStopAuto[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(arrayLowerMaskStopAuto);
            }
        }
    }

    /// <summary>
    /// Scalar side of the lower stop Auto pair. It follows the list, the offset selector and radio
    /// device changes.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessLowerStopAutoMUI : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessLowerStopAutoMUI(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStopAuto"),
                dic,
                new Type[] { typeof(DepInfoDiffSpectralFlatnessLowerStopAutoSCPI), typeof(DepInfoDiffSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {

        }
        public override void Adjust()
        {
            int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int diffOffsIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

            IListParameterArray setupDiffSpecLowerMaskStopAuto = _data.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStopAuto");
            IBooleanParameter MuiDiffLowerMaskStopAuto = _data.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStopAuto");

            // The scalar is true only when the element equals ManualAuto.Auto.
            MuiDiffLowerMaskStopAuto.Value = setupDiffSpecLowerMaskStopAuto[deviceIndex].Value[diffOffsIndex].Equals(ManualAuto.Auto);
        }
    }

    /// <summary>
    /// Binds the "SetupDiffSpecOffset" enum and adds no Adjust of its own. The MUI classes list
    /// this type, so a change of the offset selection makes them re-read the newly chosen slot.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessOffset : DataObjDepInfo
    {
        public DepInfoDiffSpectralFlatnessOffset(IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("SetupDiffSpecOffset"), dic)
        {

        }
    }

}
