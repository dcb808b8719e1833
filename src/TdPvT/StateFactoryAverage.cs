using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Contains Averaging related states and parameters.
    /// </summary>
    [DesignerCategory("")] // don't show this class in designer views.
    public class StateFactoryAverage : AverageStateFactory
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="measNode">The Scpi root node.</param>
        public StateFactoryAverage(IDataDictionary data, string measNode) : base(data, measNode)
        {
            // States should be initialized first, since relying
            // on defaults in SetupScpi is dangerous.  If you do
            // change stuff after the SetupScpi(), you should
            // invoke the INotifyPropertyChanged.PropertyChanged
            // event to notify clients of a property change.
            Initialize();
            // SetupScpi runs after Initialize so the SCPI binding sees the final parameter objects
            // and defaults, including the replaced _averageType.
            SetupScpi(measNode);
        }

        /// <summary>
        /// Initializes the states, with the specified defaults.
        /// </summary>
        private void Initialize()
        {
            // Value is set from DefaultValue on each setting so the live value starts equal to the
            // default.
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.DefaultValue = 10;
            _averageNumber.Value = _averageNumber.DefaultValue;

            _averageState.DefaultValue = false;
            _averageState.Value = _averageState.DefaultValue;

            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = _averageMode.DefaultValue;

            // Average Type
            _averageType = new EnumParameter<AverageTypePvT>(true);
            _averageType.Key = NameStringAvg.AverageType;
           _averageType.DefaultValue = AverageTypePvT.Rms;
           _averageType.Value = _averageType.DefaultValue;
            // Measurement save/recall stores the average type with this measurement's state.
            _averageType.SaveRecallType = SaveRecallType.Measurement;

        }

        /// <summary>
        /// Initializes the SCPI node and associates it with the setting.
        /// </summary>
        /// <param name="measNode">The Scpi root node.</param>
        private void SetupScpi(string measNode)
        {
            // The optional SENSe prefix is bracketed, so the command is accepted with or without
            // it.
            string scpiNode = "[:SENSe]:" + measNode;
            // Only the average type gets a command here; it must be bound after the parameter is
            // created above.
            SetScpiCommand(_averageType, scpiNode + ":AVERage:TYPE");
        }

 
    }
}
