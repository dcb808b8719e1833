namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using global::Common.DR;

    /// <summary>
    /// Class for step provider of scale div.
    /// </summary>
    [DesignerCategory("")]
    public class ScaleDivStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        /// <summary>
        /// vertical scale div
        /// </summary>
        private IDoubleParameter m_ScaleDiv;

        /// <summary>
        /// Initializes a new instance of the ScaleDivStepProvider class.
        /// </summary>
        /// <param name="scaleDiv">we should insert the modified scaleDiv which caused the change of horizonalsize</param>
        public ScaleDivStepProvider(Keysight.SA.Data.IDoubleParameter scaleDiv)
        {
            // The parameter object is kept rather than its value, so each step uses the scale as
            // it is at that moment.
            this.m_ScaleDiv = scaleDiv;
        }

        /// <summary>
        /// get the next vertical scale value.
        /// </summary>
        /// <param name="curVal">current value</param>
        /// <param name="stepCount">step count</param>
        /// <returns>new vertical scall value</returns>
        public double GetNextValue(double curVal, int stepCount)
        {
            // The scale value is read on every call rather than stored at construction, so a later
            // change to the scale per division changes the step at once.
            double vertValue = m_ScaleDiv.Value;
            double returnValue = 0.0;
            // Only the sign of stepCount is used. Its size is ignored, and zero counts as an
            // increase. For example, curVal 10 and scale 2 give 8 for stepCount -3, and 12 for 0
            // or 5.
            if (stepCount < 0)
            {
                // reduce the horizontal size
                returnValue = curVal - vertValue;
            }
            else
            {
                // increase the horizontal size
                returnValue = curVal + vertValue;
            }

            return returnValue;            
        }
    }

    #region DepInfoAbsSpectralFlatness Offset and its slave class

    #region State

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset state list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStateSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStateSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecState"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStateMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // Only a change that started this resolution is written into the device list. When
            // nothing instigated it, the stored list is left untouched, so the front panel value
            // never overwrites remote settings on a plain resolve.
            if (_dependencyResolver.Instigator != null)
            {
                // The device index picks which per-device list in the array is edited. It must be
                // within the number of device lists.
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecState");
                IListParameter curEvmParameter = masterParameter[devIndex];

                IBooleanParameter slaveParameter = _data.SafeGet<IBooleanParameter>("MuiAbsOffsetState");

                // we must not change the the original value
                bool[] curValues = new bool[curEvmParameter.Value.Length];
                // The current list is copied into a fresh array and a new ListValue is assigned
                // below. The list held by the parameter is never edited in place, so the parameter
                // sees a whole new value when it is set.
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the element of the selected offset changes. Every other offset of this
                // device keeps its stored state. An offset index beyond the list length throws
                // here.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset state list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStateMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStateMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiAbsOffsetState"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStateSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The MUI side has no instigator check, so it always refreshes from the list. This is
            // how a remote change to the list reaches the panel.
            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecState");
            IBooleanParameter curEvmParameter = _data.SafeGet<IBooleanParameter>("MuiAbsOffsetState");

            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            // This reads the element for the current device and offset into the single panel
            // value. The dependencies on the offset and device-change resolvers rerun it whenever
            // either selection moves, so the panel always shows the selected entry.
            curEvmParameter.Value = Convert.ToBoolean(masterParameter[devIndex].Value[absOffsIndex]);
        }
    }
     #endregion

    #region StartSubCarrier

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset start subcarrier list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStartSubcarrierSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStartSubcarrierSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStartSubcarrierMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // Only a change that started this resolution is written into the device list. An
            // uninstigated resolve leaves the stored start subcarriers as they are.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier");
                IListParameter curEvmParameter = masterParameter[devIndex];

                IIntParameter slaveParameter = _data.SafeGet<IIntParameter>("MuiAbsOffsetStart");

                // we must not change the the original value
                int[] curValues = new int[curEvmParameter.Value.Length];
                // The values are copied into a new array before one element changes. The original
                // list value is not modified, and a new ListValue is assigned as a whole.
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the selected offset's start subcarrier is replaced. The other offsets of
                // this device keep their values.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset start subcarrier list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStartSubcarrierMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStartSubcarrierMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IIntParameter>("MuiAbsOffsetStart"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStartSubcarrierSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier");
            IIntParameter curEvmParameter = _data.SafeGet<IIntParameter>("MuiAbsOffsetStart");

            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            // This pulls the selected device and offset entry into the panel value. It reruns when
            // the offset or device selection changes, or when the list itself changes.
            curEvmParameter.Value = (int)masterParameter[devIndex].Value[absOffsIndex];
        }
    }
    #endregion

    #region StopSubCarrier

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Stop subcarrier list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStopSubcarrierSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStopSubcarrierSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStopSubcarrierMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The stop subcarrier list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier");
                IListParameter curEvmParameter = masterParameter[devIndex];

                IIntParameter slaveParameter = _data.SafeGet<IIntParameter>("MuiAbsOffsetStop");

                // we must not change the the original value
                int[] curValues = new int[curEvmParameter.Value.Length];
                // A copy is edited so the stored list value stays unchanged until the new
                // ListValue is assigned.
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the element at the selected offset is replaced. An index outside the list
                // length throws.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Stop subcarrier list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetStopSubcarrierMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetStopSubcarrierMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IIntParameter>("MuiAbsOffsetStop"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetStopSubcarrierSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier");
            IIntParameter curEvmParameter = _data.SafeGet<IIntParameter>("MuiAbsOffsetStop");

            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            // The panel value follows the stored stop subcarrier of the current device and offset.
            curEvmParameter.Value = (int)masterParameter[devIndex].Value[absOffsIndex];
        }
    }

    #endregion

    #region Side
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset side list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetSideSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetSideSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecSide"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetSideMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The side list is updated only for an instigated change, so a plain resolve keeps the
            // stored sides.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecSide"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IEnumParameter slaveParameter = _data.SafeGet<IEnumParameter>("MuiAbsOffsetSide");

                // we must not change the the original value
                LimitOffsetSide[] curValues = new LimitOffsetSide[curEvmParameter.Value.Length];
                // Elements are copied into a typed LimitOffsetSide array, and one entry is
                // replaced before a new ListValue is assigned.
                curEvmParameter.Value.CopyTo(curValues, 0);
                // The enum parameter value is cast to LimitOffsetSide so it matches the element
                // type of the list.
                curValues[absOffsIndex] = (LimitOffsetSide)slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset side list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessOffsetSideMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessOffsetSideMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("MuiAbsOffsetSide"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessOffsetSideSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecSide");
            IEnumParameter curEvmParameter = _data.SafeGet<IEnumParameter>("MuiAbsOffsetSide");
            // The stored side for the current device and offset is cast back to LimitOffsetSide
            // for the panel.
            curEvmParameter.Value = (LimitOffsetSide)masterParameter[devIndex].Value[absOffsIndex];
        }
    }
    #endregion

    #region UpperStart

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Upper start list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStartSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStartSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStart"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStartMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The upper mask start list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecUpperMaskStart"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IRelativeAmplitudeParameter slaveParameter = _data.SafeGet<IRelativeAmplitudeParameter>("MuiAbsUpperMaskStart");

                // we must not change the the original value
                double[] curValues = new double[curEvmParameter.Value.Length];
                // The list is copied first, so the original value is not altered, and only the
                // assigned ListValue carries the change.
                curEvmParameter.Value.CopyTo(curValues, 0);
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }
    
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Upper start list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStartMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStartMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IRelativeAmplitudeParameter>("MuiAbsUpperMaskStart"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStartSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStart");
            IRelativeAmplitudeParameter curEvmParameter = _data.SafeGet<IRelativeAmplitudeParameter>("MuiAbsUpperMaskStart");

            curEvmParameter.Value = Convert.ToDouble(masterParameter[devIndex].Value[absOffsIndex]);
        }
    }
    #endregion

    #region UpperState
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset state list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStateSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStateSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskState"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStateMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The upper mask state list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecUpperMaskState"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IBooleanParameter slaveParameter = _data.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStartState");

                // we must not change the the original value
                bool[] curValues = new bool[curEvmParameter.Value.Length];
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the selected offset's upper mask state changes. The other offsets of the
                // device are kept.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }
    
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset state list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStateMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStateMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStartState"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStateSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskState");
            IBooleanParameter curEvmParameter = _data.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStartState");

            // The stored element for the current device and offset is cast to bool for the panel.
            curEvmParameter.Value = (bool)masterParameter[devIndex].Value[absOffsIndex];
        }
    }
    #endregion

    #region UpperStop    
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Upper stop list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStopSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStopSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStop"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStopMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The upper mask stop list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecUpperMaskStop"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                // we must not change the the original value
                double[] curValues = new double[curEvmParameter.Value.Length];
                IDoubleParameter slaveParameter = _data.SafeGet<IDoubleParameter>("MuiAbsUpperMaskStop");
                // The copy is made into a fresh array, so the list held by the parameter is not
                // edited in place.
                curEvmParameter.Value.CopyTo(curValues, 0);
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Upper stop list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStopMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStopMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiAbsUpperMaskStop"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStopSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStop");
            IDoubleParameter curEvmParameter = _data.SafeGet<IDoubleParameter>("MuiAbsUpperMaskStop");

            curEvmParameter.Value = Convert.ToDouble(masterParameter[devIndex].Value[absOffsIndex]);
        }
    }
    #endregion

    #region UpperStopAuto
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset UpperStopAuto  list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStopAutoSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStopAutoSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStopAuto"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStopAutoMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The auto or manual list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecUpperMaskStopAuto"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IBooleanParameter slaveParameter = _data.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStopAuto");

                // we must not change the the original value
                ManualAuto[] curValues = new ManualAuto[curEvmParameter.Value.Length];
                // The copy keeps the stored ManualAuto values of the other offsets. Only the
                // selected one is replaced below.
                curEvmParameter.Value.CopyTo(curValues, 0);

                // The panel holds a boolean, but the list holds ManualAuto. True maps to Auto and
                // false maps to Manual, which is the inverse of the MUI read of this list.
                if (slaveParameter.Value)
                {
                    curValues[absOffsIndex] = ManualAuto.Auto;
                }
                else
                {
                    curValues[absOffsIndex] = ManualAuto.Manual;
                }

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset UpperStopAuto list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessUpperStopAutoMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessUpperStopAutoMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStopAuto"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessUpperStopAutoSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStopAuto");
            IBooleanParameter curEvmParameter = _data.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStopAuto");

            // Only a stored ManualAuto.Auto gives true. Manual, or any other stored value, shows
            // as false on the panel.
            curEvmParameter.Value = masterParameter[devIndex].Value[absOffsIndex].Equals(ManualAuto.Auto);
        }
    }
    #endregion


    #region lowerStart
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Lower start list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessLowerStartSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessLowerStartSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStart"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessLowerStartMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The lower mask start list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecLowerMaskStart"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IDoubleParameter slaveParameter = _data.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStart");

                // we must not change the the original value
                double[] curValues = new double[curEvmParameter.Value.Length];
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the selected offset's lower mask start changes. An index outside the list
                // length throws.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }

    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset Lower start list parameter, including radio standard, output connector, device and offset
    /// </summary>
    public class DepInfoAbsSpectralFlatnessLowerStartMUI : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessLowerStartMUI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStart"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessLowerStartSCPI), typeof(DepInfoAbsSpectralFlatnessOffset), typeof(DepInfoRadioDeviceChange) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
            int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

            IListParameterArray masterParameter = _data.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStart");
            IDoubleParameter curEvmParameter = _data.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStart");

            curEvmParameter.Value = Convert.ToDouble(masterParameter[devIndex].Value[absOffsIndex]);
        }
    }
    #endregion

    #region LowerStopState
    /// <summary>
    /// Dependency resolver class of SpectralFlatness offset state list parameter
    /// </summary>
    public class DepInfoAbsSpectralFlatnessLowerStateSCPI : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DepInfoAbsSpectralFlatnessLowerStateSCPI(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskState"), dic, new System.Type[] { typeof(DepInfoAbsSpectralFlatnessLowerStateMUI) })
        {
        }

        /// <summary>
        /// Mandatory method for DepInfo
        /// </summary>
        public override void Adjust()
        {
            // The lower mask state list is written only when a change instigated this resolution.
            if (_dependencyResolver.Instigator != null)
            {
                int devIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
                int absOffsIndex = SpectralFlatnessDepInfoUtility.getAbsOffsIndex(_data);

                IListParameterArray masterParameter = _data["SetupAbsSpecLowerMaskState"] as IListParameterArray;
                IListParameter curEvmParameter = masterParameter[devIndex];

                IBooleanParameter slaveParameter = _data.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStartState");

                // we must not change the the original value
                bool[] curValues = new bool[curEvmParameter.Value.Length];
                curEvmParameter.Value.CopyTo(curValues, 0);
                // Only the selected offset's lower mask state changes. The other offsets of the
                // device keep theirs.
                curValues[absOffsIndex] = slaveParameter.Value;

                ((IParameter<ListValue>)masterParameter[devIndex]).Value = new ListValue(curValues);
            }
        }
    }
    #endregion

    #endregion
}
