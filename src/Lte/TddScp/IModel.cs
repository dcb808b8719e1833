/*
 * Declares the model-level contracts. IModel holds frequency offset and power. IBasicModel adds
 * the basic waveform settings with getter-only uplink and downlink parameter trees. The internal
 * FddScp IUplinkModel adds cell, PUCCH, PUSCH and SR settings. The using directive matters only
 * for the FddScp declaration, since the TddScp one already sits in that namespace. Even there,
 * FddScp's own TransmissionBandwidth, CyclicPrefix and HoppingType take precedence over the
 * imported TddScp enums of the same names.
 */
using BriroDor.Measurements.Lte.TddScp;

namespace BriroDor.Measurements.Lte.TddScp
{
	/// <summary>
	/// this interface is used to define the common properties in and out link
	/// </summary>
	public interface IModel
	{
        /// <summary>
        /// This is a decimal, like TddScp IParam.Power; IBasicModel, IAdvancedModel and IPrachModel
        /// all inherit these two members.
        /// </summary>
        decimal FreqOffset { get; set; }
        decimal Power { get; set; }
    }

    #region Model

    /// <summary>
    /// this interface is used to define the common properties for DL
    /// </summary>
    public interface IBasicModel : IModel
    {
        bool State { get; set; }
        TransmissionBandwidth TransBW { get; set; }
        CyclicPrefix CyclicPrefix { get; set; }
        decimal OversamplingRatio { get; set; }
        decimal BaseWaveformLength { get; set; }
        /// <summary>
        /// This uses the WaveformGenerationLength enum here, while IAdvancedModel declares
        /// WaveGenLength as an int.
        /// </summary>
        WaveformGenerationLength WaveGenLength { get; set; }
        decimal ReCalcCarrPowRatio_dB { get; set; }
        int UplinkDownlinkConfiguration { get; set; }
        int SpecialSubframeConfiguration { get; set; }
        int CellIdGroup { get; set; }
        CellIdSector CellIdSector { get; set; }
        ChConfigSet ConfigurationSet { get; set; }
        SamplingRateType SamplingRate { get; set; }
        bool BBFilter { get; set; }
        FilterType Filter { get; set; }
        decimal FilterAlpha { get; set; }
        decimal SymbolRolloff { get; set; }
        decimal FilterBbT { get; set; }
        decimal PreClipPercent { get; set; }
        decimal PostClipPercent { get; set; }
        decimal ChipRate { get; set; }
        decimal InitialPhase { get; set; }
        decimal TimingOffset { get; set; }
        SubcarrierSpacing SubCarrSpacing { get; set; }
        OversampleRatioType OversampleType { get; set; }
        int ResourceBlockSize { get; set; }
        bool IsConfigurationSetModified { get; set; }

        IBasicUplinkParam UplinkDbInternal { get; }
        IBasicDownlinkParam DownlinkDbInternal { get; }
    }

    #endregion
}

namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// this interface is used to define the common properties for UL
    /// </summary>
    internal interface IUplinkModel : IModel
    {
        /// <summary>
        /// TransmissionBandwidth, CyclicPrefix and HoppingType here are the FddScp enums. They are
        /// distinct types from the TddScp ones even though their member values match, so copying
        /// values from IBasicModel needs casts.
        /// </summary>
        TransmissionBandwidth TransBW { get; set; }
        CyclicPrefix CyclicPrefix { get; set; }
        int CellID { get; set; }

        bool HalfSubcarrierShiftState { get; set; }

        bool PucchAutoCalc { get; set; }

        HoppingType Hopping { get; set; }

        decimal PucchDeltaShift { get; set; }

        decimal PucchN_CS { get; set; }
        
        decimal PucchN_RB { get; set; }
        
        decimal PucchN2 { get; set; }

        bool PuschAutoCalc { get; set; }
        
        bool PuschDFTswap { get; set; }
        
        decimal PuschDeltaSS { get; set; }
        
        decimal PuschDMRS1 { get; set; }
        
        decimal RNTI { get; set; }

        bool SRState { get; set; }
        
        decimal SRSubframeConfiguration { get; set; }
        
        decimal SRConfigurationIndex { get; set; }
        
        decimal SRBandwidth { get; set; }
        
        decimal SRBWConfiguration { get; set; }
        
        decimal SRHoppingBW { get; set; }
        
        decimal SRFreqDomainPos { get; set; }
        
        decimal SRCyclicShift { get; set; }
        
        decimal SRTransmissionComb { get; set; }
        
        /// <summary>
        /// This is a double, while TddScp IUplinkParam.SRPower is a decimal, so converting in
        /// either direction needs an explicit cast.
        /// </summary>
        double SRPower { get; set; }
    }
}
