using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// interface for transporting  parameters from AcprSetup to Batching Processor.  
    /// </summary>
    public interface IAcpOuterOffsetSetupValueProvider
    {
        /// <summary>
        /// Offset settings come as parameter arrays, while the measurement method and reference
        /// carrier below are single parameters.
        /// </summary>
        IEnumParameter MeasurementMethod { get; }
        IEnumParameterArray OffsetFilterType { get; }
        IEnumParameterArray OffsetSide { get; }
        IDoubleParameterArray OffsetFilterAlpha { get; }
        IBooleanParameterArray OffsetFrequencyState { get; }
        IFrequencyParameterArray OffsetIntegrationBandWidth { get; }
        /// <summary>
        /// RBW mode and method per offset are booleans here, not enum values.
        /// </summary>
        IBooleanParameterArray OffsetRbwMode { get; }
        IFrequencyParameterArray OffsetVideoBandwidth { get; }
        IFrequencyParameterArray OffsetRbwHW { get; }
        IBooleanParameterArray OffsetMethod { get; }
        /// <summary>
        /// Reference carrier index; ReferenceCarrierMode below tells whether the manual reference
        /// values apply instead.
        /// </summary>
        IIntParameter ReferenceCarrier { get; }

        /// <summary>
        /// Gets the BlockInformationTable 
        /// </summary>
        List<IList<int?>> BlockInformationTable { get; }

        /// <summary>
        /// We need to determine which channels are present
        /// </summary>
        List<int?> PowerPresentCarrierIndices { get; }

        /// <summary>
        /// If we are using a manually defined Ref Chan, it will be needed here
        /// </summary>
        IDoubleParameter ManualPowerReference { get; }

        /// <summary>
        /// Hold the initial PSD Ref value
        /// </summary>
        IDoubleParameter ManualPsdReference { get; }

        /// <summary>
        /// Gets or sets a value indicating whether manual mode is set
        /// </summary>
        IBooleanParameter ReferenceCarrierMode { get; }

        /// <summary>
        /// Gets or sets a value indicating whether Ref Type has been set to total power or PSD 
        /// </summary>
        PowerRefTypeStateFactory.PowerRefType ReferenceTypeSelection { get; }
        /// <summary>
        /// The only settable member, so the carrier index holder can be assigned or replaced after
        /// the provider exists.
        /// </summary>
        IAcprCarrierIndexInfoHolder AcprCarrierIndexInfoHolder { get; set; }

        /// <summary>
        /// Updates the current data table 
        /// </summary>
        /// <param name="offsetSelection">
        /// offset selection
        /// </param>
        /// <param name="offsetSide">
        /// offset side
        /// </param>
        /// <returns>
        /// returns center frequency
        /// </returns>
        double CalculateOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide);

        /// <summary>
        /// Derives a video bandwidth from the given integration bandwidth for the RBW method; this
        /// interface does not fix the units of integBw.
        /// </summary>
        double CalcVbw_RbwMethod(double integBw);

        /// <summary>
        /// Determines who to enable the high channel select.
        /// </summary>
        /// <param name="offsetSelection">
        /// offset selection
        /// </param>
        /// <param name="offsetSide">
        /// offset side
        /// </param>
        /// <returns>
        /// returns corresponding offsets to which carrier
        /// </returns>
        bool IsOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide);
    }
}
