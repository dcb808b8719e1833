/*
 * Builds the WLAN EVM trace result parameters when the factory is constructed: each field becomes
 * a list-valued parameter (mostly float vectors, plus one double vector, one bool vector and one
 * string) with a lookup key, a save/recall category and a default. The constructor names the
 * factory to its base class and then runs DefineDataObjectsTrace, which fills every field in one
 * pass. Most parameters get a one-element -999 default, and their Value is then assigned from that
 * default. Two MAC header parameters are saved as extension results rather than state, and the two
 * flatness limit parameters follow a different pattern: customer-visible, empty defaults, no Value
 * assignment.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.WlanEvm
{
   /// <summary>
   /// The empty DesignerCategory attribute is placed on the factory class itself and has no effect
   /// on how the parameters below are built.
   /// </summary>
   [DesignerCategory("")]
   public class TraceResultStateFactory : StateFactoryBase
   {
      /// <summary>
      /// Demodulated trace vectors, from raw IQ and polar data through EVM, bit fields, OFDM
      /// impairment vectors and IQ component vectors. All are float lists created in
      /// DefineDataObjectsTrace, and none of them is null once the constructor returns.
      /// </summary>
      private SAListParameter<float> m_IQRawDataV;
      private SAListParameter<float> m_IQPolarV;
      private SAListParameter<float> m_MagErrorV;
      private SAListParameter<float> m_PhaseErrorV;
      private SAListParameter<float> m_EvmChipV;
      private SAListParameter<float> m_EvmSymbolV;
      private SAListParameter<float> m_SmoothedEvmSymbolV;
      private SAListParameter<float> m_EvmCarrierV;
      private SAListParameter<float> m_DemodBitsV;
      private SAListParameter<float> m_OFDM11nHTSigBitV;
      private SAListParameter<float> m_OFDM11acVHTSigBitV;
      private SAListParameter<float> m_OFDM11nLSigBitV;
      private SAListParameter<float> m_SIGBitsVector;
      private SAListParameter<float> m_MACHEADERVector;
      /// <summary>
      /// The only string-valued parameter here, and it pairs with m_MACHEADERVector. Both are
      /// tagged ExtensionResults instead of State.
      /// </summary>
      private IStringParameter m_MACHEADERVectorString;
      private SAListParameter<float> m_OFDM11nBurstInfoV;
      private SAListParameter<float> m_OFDM11acUserInfoV;
      private SAListParameter<float> m_OFDM11ahSigBitV;
      private SAListParameter<float> m_OFDM11ahSigAplusBBitV;
      private SAListParameter<float> m_OFDM11ahTravelPilotLocV;
      private SAListParameter<float> m_OFDM11axSigABitV;
      private SAListParameter<float> m_OFDM11axSigBBitV1;
      private SAListParameter<float> m_OFDM11axSigBBitV2;
      private SAListParameter<float> m_OFDM11axSigBCommonBitV1;
      private SAListParameter<float> m_OFDM11axSigBCommonBitV2;
      private SAListParameter<float> m_OFDMPreFreqErrV;
      private SAListParameter<float> m_OFDMIqGainImbV;
      private SAListParameter<float> m_OFDMIqQuarErrorV;
      private SAListParameter<float> m_OFDMIqTimeSkewV;
      private SAListParameter<float> m_OFDMStatePositionV;
      private SAListParameter<float> m_DsssPreambleBitsV;
      private SAListParameter<float> m_DsssHeaderBitsV;
      private SAListParameter<float> m_DsssDataBitsV;
      private SAListParameter<float> m_IPolarV;
      private SAListParameter<float> m_QPolarV;
      private SAListParameter<float> m_IFullPolarV;
      private SAListParameter<float> m_QFullPolarV;

      /// <summary>
      /// Spectrum, spectral mask and flatness results. m_fftSemInfo is the one double list in the
      /// class, while the flatness limits use empty defaults rather than the -999 sentinel.
      /// </summary>
      private SAListParameter<float> m_fftSpectrumV;
      private SAListParameter<float> m_fftSpectrumNormalizedV;
      private SAListParameter<float> m_fftSemRelLimitV;
      private SAListParameter<float> m_fftSemFailedPoints;
      /// <summary>
      /// Declared as double, unlike its neighbours, so its default below must be built from a
      /// double array rather than a float array.
      /// </summary>
      private SAListParameter<double> m_fftSemInfo;
      private SAListParameter<float> m_flatnessV;
      private SAListParameter<float> m_flatnessUpperLimitV;
      private SAListParameter<float> m_flatnessLowerLimitV;

      /// <summary>
      /// 802.11ax power-per-subcarrier and unused-tone error results. These keys are string
      /// literals in DefineDataObjectsTrace rather than NameStrings constants.
      /// </summary>
      private SAListParameter<float> m_Ofdm11axPowerVsSubCarrierV;
      private SAListParameter<float> m_Ofdm11axUnusedToneErrorVsRuV;
      private SAListParameter<float> m_UnusedToneErrorLimitMaskV;
      /// <summary>
      /// The only bool list. It cannot use the -999 sentinel, so its default is a single false
      /// element.
      /// </summary>
      private SAListParameter<bool> m_UnusedToneErrorFailIndicatorV;
      private SAListParameter<float> m_UnusedToneErrorMarginV;
      private SAListParameter<float> m_UnusedToneErrorDistanceV;

      /// <summary>
      /// Passes the factory name to StateFactoryBase before the body runs, so the base is set up
      /// before any parameter exists.
      /// </summary>
      public TraceResultStateFactory()
         : base("TraceResultStateFactory")
      {
         // Every parameter field is assigned here, so the fields are non-null only after this call
         // returns. Code that reads them must not run before the constructor completes.
         DefineDataObjectsTrace();
      }

      /// <summary>
      /// Creates and configures each result parameter in turn. For almost every one it sets Key,
      /// SaveRecallType and DefaultValue, then sets Value from DefaultValue so the current result
      /// starts equal to the placeholder. The order of the blocks has no dependencies between
      /// parameters, but within a block DefaultValue must be set before the Value line that reads
      /// it.
      /// </summary>
      private void DefineDataObjectsTrace()
      {
         m_IQRawDataV = new SAListParameter<float>();
         m_IQRawDataV.Key = NameStrings.IQRawDataV;
         m_IQRawDataV.SaveRecallType = SaveRecallType.State;
         // A single -999 element is the placeholder result for a trace that has not been filled
         // yet. Most float and double lists in this method use this same one-element default.
         m_IQRawDataV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_IQRawDataV.Value = m_IQRawDataV.DefaultValue;

         m_IQPolarV = new SAListParameter<float>();
         m_IQPolarV.Key = NameStrings.IQPolarV;
         m_IQPolarV.SaveRecallType = SaveRecallType.State;
         // IQPolarV is the one list whose default holds two -999 elements instead of one. Code
         // that checks for the untouched default by length alone would treat this parameter
         // differently from the others.
         m_IQPolarV.DefaultValue = new SAListValue<float>(new float[] { -999, -999 });
         m_IQPolarV.Value = m_IQPolarV.DefaultValue;
         // From here down to the header bit vectors, each block repeats the same four steps: new
         // parameter, NameStrings key, State save/recall, one-element -999 default copied into
         // Value.
         m_MagErrorV = new SAListParameter<float>();
         m_MagErrorV.Key = NameStrings.MagErrorV;
         m_MagErrorV.SaveRecallType = SaveRecallType.State;
         m_MagErrorV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_MagErrorV.Value = m_MagErrorV.DefaultValue;
         m_PhaseErrorV = new SAListParameter<float>();
         m_PhaseErrorV.Key = NameStrings.PhaseErrorV;
         m_PhaseErrorV.SaveRecallType = SaveRecallType.State;
         m_PhaseErrorV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_PhaseErrorV.Value = m_PhaseErrorV.DefaultValue;
         m_EvmChipV = new SAListParameter<float>();
         m_EvmChipV.Key = NameStrings.EvmChipV;
         m_EvmChipV.SaveRecallType = SaveRecallType.State;
         m_EvmChipV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_EvmChipV.Value = m_EvmChipV.DefaultValue;
         m_EvmSymbolV = new SAListParameter<float>();
         m_EvmSymbolV.Key = NameStrings.EvmSymbolV;
         m_EvmSymbolV.SaveRecallType = SaveRecallType.State;
         m_EvmSymbolV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_EvmSymbolV.Value = m_EvmSymbolV.DefaultValue;
         m_SmoothedEvmSymbolV = new SAListParameter<float>();
         m_SmoothedEvmSymbolV.Key = NameStrings.SmoothedEvmSymbolV;
         m_SmoothedEvmSymbolV.SaveRecallType = SaveRecallType.State;
         m_SmoothedEvmSymbolV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_SmoothedEvmSymbolV.Value = m_SmoothedEvmSymbolV.DefaultValue;
         m_EvmCarrierV = new SAListParameter<float>();
         m_EvmCarrierV.Key = NameStrings.EvmCarrierV;
         m_EvmCarrierV.SaveRecallType = SaveRecallType.State;
         m_EvmCarrierV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_EvmCarrierV.Value = m_EvmCarrierV.DefaultValue;
         m_DemodBitsV = new SAListParameter<float>();
         m_DemodBitsV.Key = NameStrings.DemodBitsV;
         m_DemodBitsV.SaveRecallType = SaveRecallType.State;
         m_DemodBitsV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_DemodBitsV.Value = m_DemodBitsV.DefaultValue;
         m_OFDM11nHTSigBitV = new SAListParameter<float>();
         m_OFDM11nHTSigBitV.Key = NameStrings.OFDM11nHTSigBitV;
         m_OFDM11nHTSigBitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11nHTSigBitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11nHTSigBitV.Value = m_OFDM11nHTSigBitV.DefaultValue;

         m_OFDM11acVHTSigBitV = new SAListParameter<float>();
         m_OFDM11acVHTSigBitV.Key = NameStrings.OFDM11acVHTSigBitV;
         m_OFDM11acVHTSigBitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11acVHTSigBitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11acVHTSigBitV.Value = m_OFDM11acVHTSigBitV.DefaultValue;

         m_OFDM11nLSigBitV = new SAListParameter<float>();
         m_OFDM11nLSigBitV.Key = NameStrings.OFDM11nLSigBitV;
         m_OFDM11nLSigBitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11nLSigBitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11nLSigBitV.Value = m_OFDM11nLSigBitV.DefaultValue;

         m_SIGBitsVector = new SAListParameter<float>();
         m_SIGBitsVector.Key = NameStrings.SIGBitsVector;
         m_SIGBitsVector.SaveRecallType = SaveRecallType.State;
         m_SIGBitsVector.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_SIGBitsVector.Value = m_SIGBitsVector.DefaultValue;

         // The MAC header vector is saved as ExtensionResults, unlike the State lists around it.
         // It is therefore handled by whatever the base framework does for that category, together
         // with the string parameter that follows.
         m_MACHEADERVector = new SAListParameter<float>();
         m_MACHEADERVector.Key = NameStrings.MACHEADERVector;
         m_MACHEADERVector.SaveRecallType = SaveRecallType.ExtensionResults;
         m_MACHEADERVector.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_MACHEADERVector.Value = m_MACHEADERVector.DefaultValue;

         // Built as a StringParameter but held through the IStringParameter field type. Key,
         // SaveRecallType and the default are set through that interface.
         m_MACHEADERVectorString = new StringParameter();
         m_MACHEADERVectorString.Key = NameStrings.MACHEADERVectorString;
         m_MACHEADERVectorString.SaveRecallType = SaveRecallType.ExtensionResults;
         // The default is seven empty quoted strings joined by commas ("" repeated seven times).
         // The placeholder therefore already has seven comma-separated fields rather than being an
         // empty string.
         m_MACHEADERVectorString.DefaultValue = "\"\",\"\",\"\",\"\",\"\",\"\",\"\"";
         m_MACHEADERVectorString.Value = m_MACHEADERVectorString.DefaultValue;

         // Burst and user info vectors for the 11n and 11ac frame formats, with the same sentinel
         // default as the bit vectors above.
         m_OFDM11nBurstInfoV = new SAListParameter<float>();
         m_OFDM11nBurstInfoV.Key = NameStrings.OFDM11nBurstInfoV;
         m_OFDM11nBurstInfoV.SaveRecallType = SaveRecallType.State;
         m_OFDM11nBurstInfoV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11nBurstInfoV.Value = m_OFDM11nBurstInfoV.DefaultValue;
         
         m_OFDM11acUserInfoV = new SAListParameter<float>();
         m_OFDM11acUserInfoV.Key = NameStrings.OFDM11acUserInfoV;
         m_OFDM11acUserInfoV.SaveRecallType = SaveRecallType.State;
         m_OFDM11acUserInfoV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11acUserInfoV.Value = m_OFDM11acUserInfoV.DefaultValue;

         // The 11ah signal and pilot location vectors follow, using the same State pattern and
         // -999 default.
         m_OFDM11ahSigBitV = new SAListParameter<float>();
         m_OFDM11ahSigBitV.Key = NameStrings.OFDM11ahSigBitV;
         m_OFDM11ahSigBitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11ahSigBitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11ahSigBitV.Value = m_OFDM11ahSigBitV.DefaultValue;

         m_OFDM11ahSigAplusBBitV = new SAListParameter<float>();
         m_OFDM11ahSigAplusBBitV.Key = NameStrings.OFDM11ahSigAplusBBitV;
         m_OFDM11ahSigAplusBBitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11ahSigAplusBBitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11ahSigAplusBBitV.Value = m_OFDM11ahSigAplusBBitV.DefaultValue;

         m_OFDM11ahTravelPilotLocV = new SAListParameter<float>();
         m_OFDM11ahTravelPilotLocV.Key = NameStrings.OFDM11ahTravelPilotLocV;
         m_OFDM11ahTravelPilotLocV.SaveRecallType = SaveRecallType.State;
         m_OFDM11ahTravelPilotLocV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11ahTravelPilotLocV.Value = m_OFDM11ahTravelPilotLocV.DefaultValue;

         m_OFDM11axSigABitV = new SAListParameter<float>();
         m_OFDM11axSigABitV.Key = NameStrings.OFDM11axSigABitV;
         m_OFDM11axSigABitV.SaveRecallType = SaveRecallType.State;
         m_OFDM11axSigABitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11axSigABitV.Value = m_OFDM11axSigABitV.DefaultValue;

         // The SIG-B common bit parameters are created before the SIG-B bit parameters, which is
         // the reverse of their field declaration order. Each block is independent, so this order
         // has no effect on the result.
         m_OFDM11axSigBCommonBitV1 = new SAListParameter<float>();
         m_OFDM11axSigBCommonBitV1.Key = NameStrings.OFDM11axSigBCommonBitV1;
         m_OFDM11axSigBCommonBitV1.SaveRecallType = SaveRecallType.State;
         m_OFDM11axSigBCommonBitV1.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11axSigBCommonBitV1.Value = m_OFDM11axSigBCommonBitV1.DefaultValue;

         m_OFDM11axSigBCommonBitV2 = new SAListParameter<float>();
         m_OFDM11axSigBCommonBitV2.Key = NameStrings.OFDM11axSigBCommonBitV2;
         m_OFDM11axSigBCommonBitV2.SaveRecallType = SaveRecallType.State;
         m_OFDM11axSigBCommonBitV2.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11axSigBCommonBitV2.Value = m_OFDM11axSigBCommonBitV2.DefaultValue;

         m_OFDM11axSigBBitV1 = new SAListParameter<float>();
         m_OFDM11axSigBBitV1.Key = NameStrings.OFDM11axSigBBitV1;
         m_OFDM11axSigBBitV1.SaveRecallType = SaveRecallType.State;
         m_OFDM11axSigBBitV1.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11axSigBBitV1.Value = m_OFDM11axSigBBitV1.DefaultValue;

         m_OFDM11axSigBBitV2 = new SAListParameter<float>();
         m_OFDM11axSigBBitV2.Key = NameStrings.OFDM11axSigBBitV2;
         m_OFDM11axSigBBitV2.SaveRecallType = SaveRecallType.State;
         m_OFDM11axSigBBitV2.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDM11axSigBBitV2.Value = m_OFDM11axSigBBitV2.DefaultValue;

         // Per-result OFDM impairment vectors for frequency error, IQ gain imbalance, quadrature
         // error, time skew and state position. All use the one-element -999 placeholder.
         m_OFDMPreFreqErrV = new SAListParameter<float>();
         m_OFDMPreFreqErrV.Key = NameStrings.OFDMPreFreqErrV;
         m_OFDMPreFreqErrV.SaveRecallType = SaveRecallType.State;
         m_OFDMPreFreqErrV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDMPreFreqErrV.Value = m_OFDMPreFreqErrV.DefaultValue;

         m_OFDMIqGainImbV = new SAListParameter<float>();
         m_OFDMIqGainImbV.Key = NameStrings.OFDMIqGainImbV;
         m_OFDMIqGainImbV.SaveRecallType = SaveRecallType.State;
         m_OFDMIqGainImbV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDMIqGainImbV.Value = m_OFDMIqGainImbV.DefaultValue;

         m_OFDMIqQuarErrorV = new SAListParameter<float>();
         m_OFDMIqQuarErrorV.Key = NameStrings.OFDMIqQuarErrorV;
         m_OFDMIqQuarErrorV.SaveRecallType = SaveRecallType.State;
         m_OFDMIqQuarErrorV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDMIqQuarErrorV.Value = m_OFDMIqQuarErrorV.DefaultValue;

         m_OFDMIqTimeSkewV = new SAListParameter<float>();
         m_OFDMIqTimeSkewV.Key = NameStrings.OFDMIqTimeSkewV;
         m_OFDMIqTimeSkewV.SaveRecallType = SaveRecallType.State;
         m_OFDMIqTimeSkewV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDMIqTimeSkewV.Value = m_OFDMIqTimeSkewV.DefaultValue;

         m_OFDMStatePositionV = new SAListParameter<float>();
         m_OFDMStatePositionV.Key = NameStrings.OFDMStatePositionV;
         m_OFDMStatePositionV.SaveRecallType = SaveRecallType.State;
         m_OFDMStatePositionV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_OFDMStatePositionV.Value = m_OFDMStatePositionV.DefaultValue;

         // The key is NameStrings.DsssPreambleV, not a name ending in BitsV like the field. The
         // same applies to the header and data blocks below, so searches by key must use the
         // NameStrings names.
         m_DsssPreambleBitsV = new SAListParameter<float>();
         m_DsssPreambleBitsV.Key = NameStrings.DsssPreambleV;
         m_DsssPreambleBitsV.SaveRecallType = SaveRecallType.State;
         m_DsssPreambleBitsV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_DsssPreambleBitsV.Value = m_DsssPreambleBitsV.DefaultValue;

         m_DsssHeaderBitsV = new SAListParameter<float>();
         m_DsssHeaderBitsV.Key = NameStrings.DsssHeaderV;
         m_DsssHeaderBitsV.SaveRecallType = SaveRecallType.State;
         m_DsssHeaderBitsV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_DsssHeaderBitsV.Value = m_DsssHeaderBitsV.DefaultValue;

         m_DsssDataBitsV = new SAListParameter<float>();
         m_DsssDataBitsV.Key = NameStrings.DsssDataV;
         m_DsssDataBitsV.SaveRecallType = SaveRecallType.State;
         m_DsssDataBitsV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_DsssDataBitsV.Value = m_DsssDataBitsV.DefaultValue;

         // I/Q component vectors, in a regular and a full variant. Each is stored as a separate
         // float list rather than as interleaved pairs.
         m_IPolarV = new SAListParameter<float>();
         m_IPolarV.Key = NameStrings.IPolarV;
         m_IPolarV.SaveRecallType = SaveRecallType.State;
         m_IPolarV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_IPolarV.Value = m_IPolarV.DefaultValue;

         m_QPolarV = new SAListParameter<float>();
         m_QPolarV.Key = NameStrings.QPolarV;
         m_QPolarV.SaveRecallType = SaveRecallType.State;
         m_QPolarV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_QPolarV.Value = m_QPolarV.DefaultValue;

         m_IFullPolarV = new SAListParameter<float>();
         m_IFullPolarV.Key = NameStrings.IFullPolarV;
         m_IFullPolarV.SaveRecallType = SaveRecallType.State;
         m_IFullPolarV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_IFullPolarV.Value = m_IFullPolarV.DefaultValue;

         m_QFullPolarV = new SAListParameter<float>();
         m_QFullPolarV.Key = NameStrings.QFullPolarV;
         m_QFullPolarV.SaveRecallType = SaveRecallType.State;
         m_QFullPolarV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_QFullPolarV.Value = m_QFullPolarV.DefaultValue;

         // The field is named m_fftSpectrumV, but its key comes from NameStrings.FftSemSpectrumV.
         // The normalized variant below follows the same naming.
         m_fftSpectrumV = new SAListParameter<float>();
         m_fftSpectrumV.Key = NameStrings.FftSemSpectrumV;
         m_fftSpectrumV.SaveRecallType = SaveRecallType.State;
         m_fftSpectrumV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_fftSpectrumV.Value = m_fftSpectrumV.DefaultValue;

         m_fftSpectrumNormalizedV = new SAListParameter<float>();
         m_fftSpectrumNormalizedV.Key = NameStrings.FftSemSpectrumNormalizedV;
         m_fftSpectrumNormalizedV.SaveRecallType = SaveRecallType.State;
         m_fftSpectrumNormalizedV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_fftSpectrumNormalizedV.Value = m_fftSpectrumNormalizedV.DefaultValue;

         m_fftSemRelLimitV = new SAListParameter<float>();
         m_fftSemRelLimitV.Key = NameStrings.FftSemRelLimitV;
         m_fftSemRelLimitV.SaveRecallType = SaveRecallType.State;
         m_fftSemRelLimitV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_fftSemRelLimitV.Value = m_fftSemRelLimitV.DefaultValue;

         // The field name lacks the V suffix while its key, NameStrings.FftSemFailedPointsV, has
         // it.
         m_fftSemFailedPoints = new SAListParameter<float>();
         m_fftSemFailedPoints.Key = NameStrings.FftSemFailedPointsV;
         m_fftSemFailedPoints.SaveRecallType = SaveRecallType.State;
         m_fftSemFailedPoints.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_fftSemFailedPoints.Value = m_fftSemFailedPoints.DefaultValue;

         // The default is built from a double array to match SAListParameter<double>. A float
         // array would not match the SAListValue<double> type argument.
         m_fftSemInfo = new SAListParameter<double>();
         m_fftSemInfo.Key = NameStrings.FftSemInfo;
         m_fftSemInfo.SaveRecallType = SaveRecallType.State;
         m_fftSemInfo.DefaultValue = new SAListValue<double>(new double[] { -999 });
         m_fftSemInfo.Value = m_fftSemInfo.DefaultValue;
         
         // Flatness is the last block with a NameStrings key. From the limit parameters onward,
         // the keys are inline string literals, so renaming one changes the saved key directly.
         m_flatnessV = new SAListParameter<float>();
         m_flatnessV.Key = NameStrings.FlatnessV;
         m_flatnessV.SaveRecallType = SaveRecallType.State;
         m_flatnessV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_flatnessV.Value = m_flatnessV.DefaultValue;

         m_flatnessUpperLimitV = new SAListParameter<float>();
         // CustomerVisible is set only on the two flatness limit parameters in this method. No
         // other parameter here sets it.
         m_flatnessUpperLimitV.Key = "FlatnessUpperLimitV";
         m_flatnessUpperLimitV.CustomerVisible = true;
         m_flatnessUpperLimitV.SaveRecallType = SaveRecallType.State;
         // The default is an empty list rather than the -999 sentinel, and no Value assignment
         // follows. Whatever Value holds after construction is therefore not set by this method.
         m_flatnessUpperLimitV.DefaultValue = new SAListValue<float>(new float[] {});

         m_flatnessLowerLimitV = new SAListParameter<float>();
         m_flatnessLowerLimitV.Key = "FlatnessLowerLimitV";
         m_flatnessLowerLimitV.CustomerVisible = true;
         m_flatnessLowerLimitV.SaveRecallType = SaveRecallType.State;
         // The lower limit mirrors the upper limit block: a literal key, CustomerVisible, State
         // save/recall and an empty default with no Value assignment.
         m_flatnessLowerLimitV.DefaultValue = new SAListValue<float>(new float[] {});

         // The 11ax power-per-subcarrier and unused-tone error keys match their field names
         // without the m_ prefix. They return to the -999 default and Value assignment pattern.
         m_Ofdm11axPowerVsSubCarrierV = new SAListParameter<float>();
         m_Ofdm11axPowerVsSubCarrierV.Key = "Ofdm11axPowerVsSubCarrierV";
         m_Ofdm11axPowerVsSubCarrierV.SaveRecallType = SaveRecallType.State;
         m_Ofdm11axPowerVsSubCarrierV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_Ofdm11axPowerVsSubCarrierV.Value = m_Ofdm11axPowerVsSubCarrierV.DefaultValue;

         m_Ofdm11axUnusedToneErrorVsRuV = new SAListParameter<float>();
         m_Ofdm11axUnusedToneErrorVsRuV.Key = "Ofdm11axUnusedToneErrorVsRuV";
         m_Ofdm11axUnusedToneErrorVsRuV.SaveRecallType = SaveRecallType.State;
         m_Ofdm11axUnusedToneErrorVsRuV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_Ofdm11axUnusedToneErrorVsRuV.Value = m_Ofdm11axUnusedToneErrorVsRuV.DefaultValue;

         m_UnusedToneErrorLimitMaskV = new SAListParameter<float>();
         // The key is "UnusedToneErrorLimitMask", without the V that the field name carries. The
         // fail indicator and margin keys below also drop the V, while the distance key keeps it.
         m_UnusedToneErrorLimitMaskV.Key = "UnusedToneErrorLimitMask";
         m_UnusedToneErrorLimitMaskV.SaveRecallType = SaveRecallType.State;
         m_UnusedToneErrorLimitMaskV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_UnusedToneErrorLimitMaskV.Value = m_UnusedToneErrorLimitMaskV.DefaultValue;

         m_UnusedToneErrorFailIndicatorV = new SAListParameter<bool>();
         m_UnusedToneErrorFailIndicatorV.Key = "UnusedToneErrorFailIndicator";
         m_UnusedToneErrorFailIndicatorV.SaveRecallType = SaveRecallType.State;
         // new bool[1] yields one element with the default false, so the initial fail indicator
         // list reads as one not-failed entry rather than an empty list.
         m_UnusedToneErrorFailIndicatorV.DefaultValue = new SAListValue<bool>(new bool[1]);
         m_UnusedToneErrorFailIndicatorV.Value = m_UnusedToneErrorFailIndicatorV.DefaultValue;

         // The margin list goes back to the float -999 placeholder, with its key again lacking the
         // field's V suffix.
         m_UnusedToneErrorMarginV = new SAListParameter<float>();
         m_UnusedToneErrorMarginV.Key = "UnusedToneErrorMargin";
         m_UnusedToneErrorMarginV.SaveRecallType = SaveRecallType.State;
         m_UnusedToneErrorMarginV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_UnusedToneErrorMarginV.Value = m_UnusedToneErrorMarginV.DefaultValue;

         // The last parameter created. Its literal key "UnusedToneErrorDistanceV" keeps the V
         // suffix, unlike the three unused-tone keys before it.
         m_UnusedToneErrorDistanceV = new SAListParameter<float>();
         m_UnusedToneErrorDistanceV.Key = "UnusedToneErrorDistanceV";
         m_UnusedToneErrorDistanceV.SaveRecallType = SaveRecallType.State;
         m_UnusedToneErrorDistanceV.DefaultValue = new SAListValue<float>(new float[] { -999 });
         m_UnusedToneErrorDistanceV.Value = m_UnusedToneErrorDistanceV.DefaultValue;
      }
   }
}
