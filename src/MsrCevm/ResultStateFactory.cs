/*
 * Declares the parameters that hold CEVM results. These are a typed double list of scalar results,
 * two double lists for result indexes and error status, several NaN-capable scalars with A5 or A6
 * format strings and Hz or s units, and two list arrays of size 100. Every parameter here uses
 * RecallType None, so none is saved or recalled with the measurement. No parameter is bound to a
 * command path in this class. Scalars start at 0 and lists start empty; the list arrays get no
 * initial value.
 */
namespace BriroDor.Measurements.MsrCevm
{
    using System;
    using BriroDor.Application;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using ListParameter = Keysight.SA.Data.ListParameter;

    #region ResultStateFactory class
    /// <summary>
    /// Unlike the display and sense factories, this constructor calls SetScpiCommand for none of
    /// its parameters.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        public const Int32 NumTempScalarResults = 11;
        #region Declarations
        #region Scalers

        /// <summary>
        /// Typed double list that starts over an empty array. It needs no ElementType, unlike the
        /// untyped ListParameter fields below.
        /// </summary>
        private SAListParameter<Double> _scalarResults;

        /// <summary>
        /// Both lists take DoubleParameter elements and start as empty double arrays, so readers
        /// see zero entries until values are assigned.
        /// </summary>
        private IListParameter _resultIndexes;
        private IListParameter _errorStatus;

        /// <summary>
        /// These scalars allow NaN besides ordinary numbers and each starts at 0. The LTE pair uses
        /// the A5 format string with a literal 'Hz' or 's' appended.
        /// </summary>
        private IDoubleParameter _lteCommonA5;
        private IFrequencyParameter _lteFreqErr;
        private ITimeParameter _lteTimeOffset;
        /// <summary>
        /// The A6 pair matches the LTE frequency and time parameters except for the A6 format
        /// string.
        /// </summary>
        private IFrequencyParameter _frequencyParameterA6;
        private ITimeParameter _timeParameterA6;
        #endregion
        #region Views

        /// <summary>
        /// Each array has a fixed Size of 100 list slots and no initial value.
        /// </summary>
        private IListParameterArray _wcdmaSlotRmsEvmArray;

        private IListParameterArray _wcdmaSlotFreqErrArray;

        /// <summary>
        /// Unitless counterpart of the A6 frequency and time parameters, with the same NaN
        /// allowance and a starting value of 0.
        /// </summary>
        private IDoubleParameter _doubleA6NoUnit;
        #endregion
        #endregion
        #region Contructor
        /// <summary>
        ///  Constructor of the class
        /// </summary>
        public ResultStateFactory()
            : base("ResultStateFactory")
        {
            this._scalarResults = new SAListParameter<Double>
            {
                Key = "ScalarResults",
                Value = new SAListValue<Double>(new Double[] { }),
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None,
            };

            this._resultIndexes = new ListParameter
            {
                Key = "ResultIndexes",
                ElementType = new DoubleParameter(),
                Value = new ListValue(new double[0]),
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None,
            };

            this._errorStatus = new ListParameter
            {
                Key = "ErrorStatus",
                ElementType = new DoubleParameter(),
                Value = new ListValue(new double[0]),
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None,
            };

            // Format strings pair a custom specifier with a literal unit. The frequency error is
            // shown with 'Hz', the time offset with 's', and this common value with no unit.
            this._lteCommonA5 = new DoubleParameter
            {
                Key = "LteCommonA5",
                Value = 0,
                FormatString = "{0:A5}",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };

            this._lteFreqErr = new FrequencyParameter
            {
                Key = "LteFreqErr",
                Value = 0,
                FormatString = "{0:A5}Hz",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };

            this._lteTimeOffset = new TimeParameter
            {
                Key = "LteTimeOffset",
                Value = 0,
                FormatString = "{0:A5}s",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };

            this._frequencyParameterA6 = new FrequencyParameter
            {
                Key = "FrequencyParameterA6",
                Value = 0,
                FormatString = "{0:A6}Hz",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };
            this._timeParameterA6 = new TimeParameter
            {
                Key = "TimeParameterA6",
                Value = 0,
                FormatString = "{0:A6}s",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };

            // Both list arrays share the same shape. Only the key tells them apart.
            this._wcdmaSlotRmsEvmArray = new ListParameterArray
            {
                Key = "WcdmaSlotRmsEvmArray",
                Size = 100,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };

            this._wcdmaSlotFreqErrArray = new ListParameterArray
            {
                Key = "WcdmaSlotFreqErrArray",
                Size = 100,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };



            this._doubleA6NoUnit = new DoubleParameter
            {
                Key = "DoubleA6NoUnit",
                Value = 0,
                FormatString = "{0:A6}",
                NanAllowed = true,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };
        }
        #endregion
    }
    #endregion
}
