namespace BriroDor.Measurements.LteAdvEvm
{
	using System;
	using Math = System.Math;
	using System.Collections;
	using System.Runtime.InteropServices;

	using Agilent.Common.MemoryManager;
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;
	using BriroDor.Interfaces.Measurements;
	using Keysight.SA.InstConf.Interfaces.Measurements;
	using Agilent.Vsa.Util;
	using AgtVsaDataLib;
	using AgtVsaTrace;
	using BriroDor.Measurements.Lte;
	using BriroDor.Measurements.VSA;

	/// <summary>
	/// Partial implementation of TraceData for LTE EVM class
	/// responsible for handling Traces
	/// </summary>
	/// <remarks>
	/// DO NOT EDIT! This is programmatically generated.
	///
	/// Summary:
	/// This class implements the visual auxillary traces and markers
	/// for the LteAdvEvm measurement.  It includes partial method
	/// implementations for all the standard trace operations.  In
	/// addition, it includes several utility methods for sharing code
	/// between traces.
	///
	/// For Engineers:
	///
	/// Each standard method has stub-type code that has the entire
	/// interface to the specific method.
	///
	/// All code is generated based on the the XML input file for
	/// defining this measurement.
	///
	/// Additional traces can be added by creating a partial implementation
	/// of this class (with a filename of TraceDataHelper.cs.
	/// </remarks>
	// NOTE: THIS CLASS WILL CONTAIN MORE MEMBERS THAN PREVIOUS VERSIONS. TO ADD ONLY CODE,
	// USE FILE=User/TraceDataHelper.cs to add additional code and properties to this class
	public partial class TraceDataHelper
	{
		#region Traces

		#region UERSWeights

		/// <summary>
		/// Trace provider for UERSWeights trace.
		/// This trace implements functionality controlled by the Option window.
		/// </summary>
		/// <param name="trace">Trace to setup.</param>
		/// <param name="dataDictionary">Dictionary of things set laready by the EVM.</param>
		/// <param name="bebopParam">Common settings for algorithms.</param>
		/// <param name="ccIndex">The index of the component carrier</param>
		// CODE SECTION - BEGIN CUSTOMIZATIONS
		public void SetupUERSWeights(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
		{
			IState traceDataState = trace.DataState;

			// Make these available to trace users
			// X axis represents 1 bit/sub-carrier
			traceDataState["TrcLedBits"] = 32;
			traceDataState["DemodBitsPerSymbol"] = 1;
			traceDataState["DemodType"] = (short)Constraints.DemodType.SymbolBit;
			traceDataState["PowerData"] = false;
			traceDataState["SummaryHasSymbols"] = 0;
			// End customizable section

			// Starting trace view Z height, can be overridden by derived class
			traceDataState["TrcLedBits"] = 32;
		}
		// CODE SECTION - END CUSTOMIZATIONS

		/// <summary>
		/// Trace provider for UERSWeights trace.
		/// This trace implements functionality controlled by the Option window.
		/// </summary>
		/// <param name="trace">Trace to update.</param>
		/// <param name="dataDictionary">Dictionary of things set by the EVM.</param>
		/// <param name="bebopOutput">Result values from algorithms.</param>
		/// <param name="bebopParam">Common settings for algorithms.</param>
		/// <param name="ccIndex">The index of the component carrier</param>
		// CODE SECTION - BEGIN CUSTOMIZATIONS
		public void UpdateUERSWeights(ITraceView trace, IDataDictionary dataDictionary,
				IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
		{
			IDataDictionary ccDataDictionary = dataDictionary.SafeGet<DataDictionary>(
					LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
			IDataVector vectorData = trace.DataVector;
			IState traceDataState = trace.DataState;
			IDictionary nonBebopParam = _nonBebopParams[ccIndex];
			int weights_display_mode = ccDataDictionary.SafeVGetEnum<LteUersWeightsDisplayModeType>(
					"DemodLTEUERSWeightsDispMode").BebopCast();
			bool is_real_imag = ccDataDictionary.SafeVGetBool("DemodLTEUERSWeightsInRealImag");
			bool is_h0r_w0_comp = (bool)bebopParam["lteCellRSCompForUERS"];
			bool is_h0r_w0_comp_done = (bool)bebopOutput["lteCellRSCompDoneForUERS"];
			float[] detected_active = null;
			float[] user_spec_rs_active = null;
			bool rb_auto_detect_enabled =
					ccDataDictionary.SafeGet<IBooleanParameter>(
							"DemodLTERbAutoDetectEnabled").Value;
			int rb_auto_detect_mode = 2;
			if (bebopParam.Contains("lteRbAutoDetectMode"))
			{
				rb_auto_detect_mode = (int)bebopParam["lteRbAutoDetectMode"];
			}

			bool is_detect_mode = (rb_auto_detect_mode == (int)LteRbAutoDetectModeType.DetectMix);

			if (rb_auto_detect_enabled)
			{
				detected_active = (float[])bebopParam["lteDataBurstEnabledV"];
			}
			else
			{
				detected_active = (float[])nonBebopParam["LocalLteUserEnbaledV"];
			}

			int num_users = (null != detected_active) ? detected_active.Length : 0;
			ArraySegmentEx<float> rnti_per_user_v = (ArraySegmentEx<float>)bebopOutput["lteRntiPerUserV"];
			ArraySegmentEx<float> eq_points_per_ue_specific_rs_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteEqPointsPerUESpecificRSLayer0V"];
			ArraySegmentEx<float> value_ue_specific_rs_input_0_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteValueUESpecificRSInput0Layer0V"];
			ArraySegmentEx<float> loc_ue_specific_rs_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteLocUESpecificRSLayer0V"];
			ArraySegmentEx<float> det_active_per_ue_specific_rsv =
					(ArraySegmentEx<float>)bebopOutput["lteDetActivePerUESpecificRSV"];

			ArraySegmentEx<float> rb_eq_points_per_ue_specific_rs_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteRBEqPointsPerUESpecificRSLayer0V"];
			ArraySegmentEx<float> rb_value_ue_specific_rs_input_0_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteRBValueUESpecificRSInput0Layer0V"];
			ArraySegmentEx<float> user_value_ue_specific_rs_input_0_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteUserValueUESpecificRSInput0Layer0V"];
			ArraySegmentEx<float> rb_loc_ue_specific_rs_layer_0_v =
					(ArraySegmentEx<float>)bebopOutput["lteRBLocUESpecificRSLayer0V"];
			ArraySegmentEx<float> eq_points_per_ue_specific_rs_layer_0 = null;
			ArraySegmentEx<float> loc_ue_specific_rs_layer_0 = null;
			ArraySegmentEx<float> value_ue_specific_rs_input_0_layer_0 = null;
			num_users = (is_detect_mode) ? rnti_per_user_v.Length : num_users;
			int num_rxs = 1;
			int total_num_locations = 0;
			switch (weights_display_mode)
			{
				case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
					total_num_locations = loc_ue_specific_rs_layer_0_v.Length;
					eq_points_per_ue_specific_rs_layer_0 = eq_points_per_ue_specific_rs_layer_0_v;
					loc_ue_specific_rs_layer_0 = loc_ue_specific_rs_layer_0_v;
					value_ue_specific_rs_input_0_layer_0 = value_ue_specific_rs_input_0_layer_0_v;
					break;
				case (int)LteUersWeightsDisplayModeGpsa.RBs:
					total_num_locations = rb_loc_ue_specific_rs_layer_0_v.Length;
					eq_points_per_ue_specific_rs_layer_0 = rb_eq_points_per_ue_specific_rs_layer_0_v;
					loc_ue_specific_rs_layer_0 = rb_loc_ue_specific_rs_layer_0_v;
					value_ue_specific_rs_input_0_layer_0 = rb_value_ue_specific_rs_input_0_layer_0_v;
					total_num_locations = rb_loc_ue_specific_rs_layer_0_v.Length;
					break;
				case (int)LteUersWeightsDisplayModeGpsa.RBsAveraged:
				default:
					// Fall through if we didn't get a valid mode from the UI
					total_num_locations = num_users;
					eq_points_per_ue_specific_rs_layer_0 = rb_eq_points_per_ue_specific_rs_layer_0_v;
					value_ue_specific_rs_input_0_layer_0 = user_value_ue_specific_rs_input_0_layer_0_v;
					break;
			}
			user_spec_rs_active = (float[])bebopParam["lteUserSpecificRSActiveV"];

			if (is_detect_mode)
			{
				user_spec_rs_active = det_active_per_ue_specific_rsv.ToArray();
			}

			string nameAucSummaryValueStr = string.Empty;
			string unitsAucSummaryValueStr = string.Empty;
			bool firstOneAucSummaryValue = true;

			string strUserName = System.String.Empty;
			string strAttrib = System.String.Empty;
			string strUnits = System.String.Empty;
			string strSCIdxAucSummaryValueIdxs = System.String.Empty;
			int countAucSummaryValueIdxs = 0;

			for (int userSpecificRSIdx = 0; userSpecificRSIdx < num_users; userSpecificRSIdx++)
			{
				int num_locations = (int)(eq_points_per_ue_specific_rs_layer_0[userSpecificRSIdx] + 0.5);

				if (num_locations >= 0)
				{
					bool no_users = false;

					if (is_detect_mode)
					{
						if (userSpecificRSIdx < detected_active.Length)
						{
							no_users = (MathUtil.IsDoubleEqual(detected_active[userSpecificRSIdx], 1) ? true : false);
						}
						else
						{
							no_users = true;
						}
					}
					else
					{
						no_users = ((MathUtil.IsDoubleEqual(user_spec_rs_active[userSpecificRSIdx], 1) &&
								MathUtil.IsDoubleEqual(user_spec_rs_active[userSpecificRSIdx], 1) &&
								(eq_points_per_ue_specific_rs_layer_0[userSpecificRSIdx] > 0)) ? true : false);
					}

					if (no_users)
					{
						if (is_detect_mode || !rb_auto_detect_enabled)
						{
							strUserName = UserNames[userSpecificRSIdx];
						}
						else
						{
							strUserName = AutoUserNames[userSpecificRSIdx];
						}

						#region AucSummaryValue
						if (firstOneAucSummaryValue)
						{
							switch (weights_display_mode)
							{
								case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
									strAttrib = strUserName +
											String.Format(",UERS-subcars,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
								case (int)LteUersWeightsDisplayModeGpsa.RBs:
									strAttrib = strUserName +
											String.Format(",UERS-RBs,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
								case (int)LteUersWeightsDisplayModeGpsa.RBsAveraged:
								default:
									strAttrib = strUserName +
											String.Format(",UERS-RBs,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
							}
						}
						else
						{
							switch (weights_display_mode)
							{
								case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
									strAttrib = "\u0007\u0010" + strUserName +
											String.Format(",UERS-subcars,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
								case (int)LteUersWeightsDisplayModeGpsa.RBs:
									strAttrib = "\u0007\u0010" + strUserName +
											String.Format(",UERS-RBs,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
								case (int)LteUersWeightsDisplayModeGpsa.RBsAveraged:
								default:
									strAttrib = "\u0007\u0010" + strUserName +
											String.Format(",UERS-RBs,0,8,{0:D},2",
													33 + userSpecificRSIdx);
									break;
							}
						}

						traceDataState[
								traceDataState.get_SubKey("SummaryValueAttrib", "Idx", ++countAucSummaryValueIdxs)] =
										strAttrib;
						traceDataState[traceDataState.get_SubKey(
								"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 15;
						traceDataState[traceDataState.get_SubKey(
								"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 20;

						switch (weights_display_mode)
						{
							case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
								strSCIdxAucSummaryValueIdxs = "NumUERSSubcars" + strUserName + ",";
								strUnits = "subcars,";
								break;
							case (int)LteUersWeightsDisplayModeGpsa.RBs:
								strSCIdxAucSummaryValueIdxs = "NumUERSRBs" + strUserName + ",";
								strUnits = "RBs,";
								break;
							case (int)LteUersWeightsDisplayModeGpsa.RBsAveraged:
							default:
								strSCIdxAucSummaryValueIdxs = "NumUERSRBs" + strUserName + ",";
								strUnits = "RBs,";
								break;
						}

						if (firstOneAucSummaryValue)
						{
							firstOneAucSummaryValue = false;
							nameAucSummaryValueStr = strSCIdxAucSummaryValueIdxs;
							unitsAucSummaryValueStr = strUnits;
						}
						else
						{
							nameAucSummaryValueStr = nameAucSummaryValueStr + strSCIdxAucSummaryValueIdxs;
							unitsAucSummaryValueStr = unitsAucSummaryValueStr + strUnits;
						}

						if (num_locations >= 1)
						{
							num_locations = (weights_display_mode == (int)LteUersWeightsDisplayModeGpsa.RBsAveraged)
									? 1
									: num_locations;

							if (weights_display_mode != (int)LteUersWeightsDisplayModeGpsa.RBsAveraged)
							{
								switch (weights_display_mode)
								{
									case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
										strAttrib = String.Format("  SC #,,0,8,{0:D},2",
												userSpecificRSIdx);
										break;
									case (int)LteUersWeightsDisplayModeGpsa.RBs:
										strAttrib = String.Format("  RB #,,0,8,{0:D},2",
												userSpecificRSIdx);
										break;
									case (int)LteUersWeightsDisplayModeGpsa.RBsAveraged:
									default:
										strAttrib = String.Format("  RB #,,0,8,{0:D},2",
												userSpecificRSIdx);
										break;
								}

								traceDataState[
										traceDataState.get_SubKey(
												"SummaryValueAttrib", "Idx", ++countAucSummaryValueIdxs)] =
														strAttrib;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 15;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 0;

								strAttrib = String.Format(",,0,11,,{0:D},2",
										userSpecificRSIdx);
								for (int locationIdx = 0; locationIdx < num_locations; locationIdx++)
								{
									traceDataState[
											traceDataState.get_SubKey("SummaryValueAttrib", "Idx",
													++countAucSummaryValueIdxs)] = strAttrib;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 0;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 6;

									switch (weights_display_mode)
									{
										case (int)LteUersWeightsDisplayModeGpsa.Subcarriers:
											nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
													+ strUserName + "SCIdx" + locationIdx + ",";
											break;
										case (int)LteUersWeightsDisplayModeGpsa.RBs:
										default:
											nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
													+ strUserName + "RBIdx" + locationIdx + ",";
											break;
									}

									unitsAucSummaryValueStr = unitsAucSummaryValueStr + ",";
								}
							}

							for (int rxIdx = 0; rxIdx < num_rxs; rxIdx++)
							{
								if (is_real_imag)
								{
									if (is_h0r_w0_comp && is_h0r_w0_comp_done)
									{
										strAttrib = String.Format("  w{0:D}(Real),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
									else
									{
										strAttrib = String.Format("  h{0:D}.w(Real),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
								}
								else
								{
									if (is_h0r_w0_comp && is_h0r_w0_comp_done)
									{
										strAttrib = String.Format("  w{0:D}(Mag),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
									else
									{
										strAttrib = String.Format("  h{0:D}.w(Mag),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
								}

								traceDataState[
										traceDataState.get_SubKey(
												"SummaryValueAttrib", "Idx", ++countAucSummaryValueIdxs)] =
														strAttrib;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 15;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 0;

								strAttrib = String.Format(",,0,11,{0:D},2", 8);
								for (int locationIdx = 0; locationIdx < num_locations; locationIdx++)
								{
									traceDataState[
											traceDataState.get_SubKey("SummaryValueAttrib", "Idx",
													++countAucSummaryValueIdxs)] = strAttrib;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 0;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 6;

									if (is_real_imag)
									{
										nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
												+ strUserName + String.Format("Rx{0:D}WeightRealIdx{1:D}",
														rxIdx, locationIdx) + ",";
									}
									else
									{
										nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
												+ strUserName + String.Format("Rx{0:D}WeightMagIdx{1:D}",
														rxIdx, locationIdx) + ",";
									}

									unitsAucSummaryValueStr = unitsAucSummaryValueStr + ",";
								}

								if (is_real_imag)
								{
									if (is_h0r_w0_comp && is_h0r_w0_comp_done)
									{
										strAttrib = String.Format("  w{0:D}(Imag),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
									else
									{
										strAttrib = String.Format("  h{0:D}.w(Imag),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
								}
								else
								{
									if (is_h0r_w0_comp && is_h0r_w0_comp_done)
									{
										strAttrib = String.Format("  w{0:D}(Phase),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
									else
									{
										strAttrib = String.Format("  h{0:D}.w(Phase),,0,8,{1:D},2",
												rxIdx,
												33 + userSpecificRSIdx);
									}
								}

								traceDataState[
										traceDataState.get_SubKey(
												"SummaryValueAttrib", "Idx", ++countAucSummaryValueIdxs)] =
														strAttrib;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 15;
								traceDataState[traceDataState.get_SubKey(
										"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 0;

								strAttrib = String.Format(",,0,11,{0:D},2", 8);
								for (int locationIdx = 0; locationIdx < num_locations; locationIdx++)
								{
									traceDataState[
											traceDataState.get_SubKey("SummaryValueAttrib", "Idx",
													++countAucSummaryValueIdxs)] = strAttrib;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 0;
									traceDataState[traceDataState.get_SubKey(
											"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 6;

									if (is_real_imag)
									{
										nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
												+ strUserName + String.Format("Rx{0:D}WeightImagIdx{1:D}",
														rxIdx, locationIdx) + ",";
									}
									else
									{
										nameAucSummaryValueStr = nameAucSummaryValueStr + "UERS"
												+ strUserName + String.Format("Rx{0:D}WeightPhaseIdx{1:D}",
														rxIdx, locationIdx) + ",";
									}

									unitsAucSummaryValueStr = unitsAucSummaryValueStr + ",";
								}
							}
						}
						#endregion
					}
				}
			}

			#region SddSummaryValue
			strAttrib = "\u0007\u0010" +
					String.Format("UE-RS Analysis,,0,8,{0:D},2",
							0);
			traceDataState[traceDataState.get_SubKey(
					"SummaryValueAttrib", "Idx", ++countAucSummaryValueIdxs)] = strAttrib;
			traceDataState[traceDataState.get_SubKey(
					"SummaryValueLblWidth", "Idx", countAucSummaryValueIdxs)] = 15;
			traceDataState[traceDataState.get_SubKey(
					"SummaryValueDataWidth", "Idx", countAucSummaryValueIdxs)] = 0;
			// End SummaryValues

			int kValueStrings = countAucSummaryValueIdxs;

			short[] kValueIndexes = new short[kValueStrings];
			for (short i = 0; i < kValueStrings; i++)
			{
				kValueIndexes[i] = i;
			}

			traceDataState["SummaryValueIdxs"] = kValueIndexes;
			traceDataState["SummaryValueNames"] = nameAucSummaryValueStr;
			traceDataState["SummaryValueUnits"] = unitsAucSummaryValueStr;
			#endregion

			#region SddSummaryValueData
			firstOneAucSummaryValue = true;
			int countAucSummaryValue = 0;
			int subcarrier_total_index = 0;
			int rb_total_index = 0;

			for (int userSpecificRSIdx = 0; userSpecificRSIdx < num_users; userSpecificRSIdx++)
			{
				int num_locations = (int)(eq_points_per_ue_specific_rs_layer_0[userSpecificRSIdx] + 0.5);

				if (num_locations >= 0)
				{
					int num_locations_per_user = num_locations;

					if (weights_display_mode == (int)LteUersWeightsDisplayModeGpsa.RBsAveraged
							&& num_locations > 0)
					{
						num_locations_per_user = 1;
					}

					bool no_users = false;

					if (is_detect_mode)
					{
						if (userSpecificRSIdx < detected_active.Length)
						{
							no_users = (MathUtil.IsDoubleEqual(detected_active[userSpecificRSIdx], 1) ? true : false);
						}
						else
						{
							no_users = true;
						}
					}
					else
					{
						no_users = ((MathUtil.IsDoubleEqual(user_spec_rs_active[userSpecificRSIdx], 1) &&
								MathUtil.IsDoubleEqual(user_spec_rs_active[userSpecificRSIdx], 1) &&
								(eq_points_per_ue_specific_rs_layer_0[userSpecificRSIdx] > 0)) ? true : false);
					}

					if (!no_users)
					{
						if (weights_display_mode == (int)LteUersWeightsDisplayModeGpsa.RBsAveraged)
						{
							subcarrier_total_index += 1;
							rb_total_index += 2;
						}
						else
						{
							subcarrier_total_index += num_locations_per_user;
							rb_total_index += 2 * num_locations_per_user;
						}
					}
					else
					{
						traceDataState[traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
								num_locations;

						if (weights_display_mode != (int)LteUersWeightsDisplayModeGpsa.RBsAveraged)
						{
							traceDataState[
									traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] = " ";

							for (int locationIdx = 0; locationIdx < num_locations_per_user; locationIdx++)
							{
								if (MathUtil.IsDoubleEqual(loc_ue_specific_rs_layer_0[subcarrier_total_index], -999))
								{
									traceDataState[
											traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
											"-";
								}
								else
								{
									traceDataState[
											traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
											loc_ue_specific_rs_layer_0[subcarrier_total_index];
								}

								++subcarrier_total_index;
							}
						}

						for (int rxIdx = 0; rxIdx < num_rxs; rxIdx++)
						{
							traceDataState[traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
									" ";

							for (int locationIdx = 0; locationIdx < num_locations_per_user; locationIdx++)
							{
								if (rxIdx == 0)
								{
									if (MathUtil.IsDoubleEqual(value_ue_specific_rs_input_0_layer_0[rb_total_index],
											-999))
									{
										traceDataState[traceDataState.get_SubKey(
												"SummaryValue", "Idx", ++countAucSummaryValue)] = "-";
									}
									else
									{
										if (is_real_imag)
										{
											traceDataState[traceDataState.get_SubKey(
													"SummaryValue", "Idx", ++countAucSummaryValue)] =
															value_ue_specific_rs_input_0_layer_0[rb_total_index
																	+ (2 * locationIdx)];
										}
										else
										{
											float v0r = value_ue_specific_rs_input_0_layer_0[rb_total_index + (2 * locationIdx)];
											float v0rPosArc = value_ue_specific_rs_input_0_layer_0[(rb_total_index + (2 * locationIdx)) + 1];
											traceDataState[traceDataState.get_SubKey(
													"SummaryValue", "Idx", ++countAucSummaryValue)] =
													Math.Sqrt((v0r * v0r) + (v0rPosArc * v0rPosArc));
										}
									}
								}
							}

							traceDataState[traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
									" ";

							for (int locationIdx = 0; locationIdx < num_locations_per_user; locationIdx++)
							{
								if (rxIdx == 0)
								{
									if (MathUtil.IsDoubleEqual(value_ue_specific_rs_input_0_layer_0[rb_total_index],
											-999))
									{
										traceDataState[traceDataState.get_SubKey(
												"SummaryValue", "Idx", ++countAucSummaryValue)] = "-";
									}
									else
									{
										if (is_real_imag)
										{
											traceDataState[traceDataState.get_SubKey(
													"SummaryValue", "Idx", ++countAucSummaryValue)] =
															value_ue_specific_rs_input_0_layer_0[rb_total_index
																	+ (2 * locationIdx) + 1];
										}
										else
										{
											float v0rArc = value_ue_specific_rs_input_0_layer_0[rb_total_index + (2 * locationIdx)];
											float v0rPosArc = value_ue_specific_rs_input_0_layer_0[rb_total_index + (2 * locationIdx)
													+ 1];
											traceDataState[
													traceDataState.get_SubKey("SummaryValue", "Idx", ++countAucSummaryValue)] =
															Math.Atan2(v0rPosArc, v0rArc) * 180 / Math.PI;
										}
									}
								}
							}
						}

						rb_total_index += 2 * num_locations_per_user;
					}
				}
			}

			if ((bool)bebopParam["lteUseUESpecificRS"])
			{
				traceDataState[traceDataState.get_SubKey(
						"SummaryValue", "Idx", ++countAucSummaryValue)] = "On";
			}
			else
			{
				traceDataState[traceDataState.get_SubKey(
						"SummaryValue", "Idx", ++countAucSummaryValue)] = "Off";
			}
			#endregion

			// Allocate data for algorithm to fill
			float[] data = new float[2]; // size always even, and must fill real and imaginary

			// Set some dummy data - first must precede second call
			data[0] = 0.0f;
			data[1] = 0.0f;
			vectorData.DataSet((short)4, data.Length, false);

			// Set the data that will be displayed
			vectorData.DataCopy = data;
		}
		// CODE SECTION - END CUSTOMIZATIONS

		#endregion // UERSWeights

		#region DecodedSyms

		/// <summary>
		/// Trace provider for DecodedSyms trace.
		/// </summary>
		/// <param name="trace">Trace to set up.</param>
		/// <param name="dataDictionary">Dictionary of things set already by the EVM.</param>
		/// <param name="bebopParam">Common settings for algorithms.</param>
		/// <param name="ccIndex">The index of the component carrier</param>
		public void SetupDecodedSyms(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
		{
			SetupIqMeasTrace(trace, dataDictionary, bebopParam, ccIndex);

			// Extract carrier information
			ComponentCarrierConfgInfo ccConfigInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

			IDataVector vectorData = trace.DataVector;
			IState traceDataState = trace.DataState;

			// Custom portion - added by TraceDataHelper.cs
			traceDataState["TrcLedBits"] = 32;

			traceDataState["DemodBitsPerSymbol"] = 8;
			traceDataState["DemodType"] = (short)Constraints.DemodType.SymbolBytesUnprocessed;
			traceDataState["YUnit"] = "";
			traceDataState["DataXferFunc"] = true;
			traceDataState["MeasData"] = false;
			traceDataState.Remove("TraceHintYOnlySyms");

			// Starting trace view Z height, can be overridden by derived class
			traceDataState["TrcLedBits"] = 32;
			traceDataState["XDelta"] = 1;
			traceDataState["XDomain"] = (int)Constraints.SpectrumDomain.Time;
			traceDataState["XStart"] = 0;
			traceDataState["XUnit"] = "byte";

			// Draw these in the marker list
			int numSubcarriers = ccConfigInfo.SubcarrierOccupied;
			double xDelta = 1;
			double framePeriod = GetFrameDuration(dataDictionary, bebopParam, ccIndex) / xDelta;
			double symbolDuration = 0.0005 / xDelta;

			int measOffsetInSlots = SafegetBebopParamOutput<int>(bebopParam, "lteMeasOffsetInSlots", ccIndex);

			int symbolDurationNormCP = 14;
			int multipleSlotInSymbols = symbolDurationNormCP;

			traceDataState["XSegmentDelta"] = framePeriod;
			traceDataState["XSegmentStart"] = (double)symbolDuration * (measOffsetInSlots + 0);
			traceDataState["XSegmentLen"] = (int)(numSubcarriers * multipleSlotInSymbols);
			traceDataState["XSegmentOffset"] = (double)symbolDuration;
			traceDataState["XSegmentUnit"] = "Sec";
			// To make sure the starting points of decoded symbols for each segment
			// are aligned at the 1st OFDM symbol in one slot
			traceDataState["DemodLTEXAxisSubframeTraces"] = true;
		}

		/// <summary>
		/// Trace provider for DecodedSyms trace.
		/// </summary>
		/// <param name="trace">Trace to update.</param>
		/// <param name="dataDictionary">Dictionary of things set by the EVM.</param>
		/// <param name="bebopOutput">Results from algorithms.</param>
		/// <param name="bebopParam">Common settings for algorithms.</param>
		/// <param name="ccIndex">The index of the component carrier</param>
		public void UpdateDecodedSyms(ITraceView trace, IDataDictionary dataDictionary,
				IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
		{
			// Decoded syms is for both filtered / unfiltered - as long as they
			// are demodulated QPSKS.
			bool bIsDownlinkRadio = IsDownlink(bebopParam);

			IDataDictionary ccDataDictionary = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
			IDictionary nonBebopParam = _nonBebopParams[ccIndex];
			ComponentCarrierConfgInfo ccConfigInfo = _ccConfigInfos[ccIndex];
			IDataVector vectorData = trace.DataVector;
			IState traceDataState = trace.DataState;

			// Extract CP length
			bool bIsCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, ccDataDictionary);
			object objTemp = bebopOutput["fofdmSyncCorr"];
			double doubleSyncScore = 1;
			if (objTemp is double)
			{
				doubleSyncScore = (double)objTemp;
			}
			if (doubleSyncScore < 60)
			{
				// If the demodulator has lost lock, need to clear out the trace
				ClearTrace(trace);
				return;
			}

			// Draw these in the marker list
			int numSubcarriers = ccConfigInfo.SubcarrierOccupied;
			double xDelta = 1;
			double framePeriod = GetFrameDuration(dataDictionary, bebopParam, ccIndex) / xDelta;
			double symbolDuration = 0.0005 / xDelta;
			int measOffsetInSlots = SafegetBebopParamOutput<int>(bebopParam, "lteMeasOffsetInSlots", ccIndex);
			int multipleSlotInSymbols = bIsCpLengthNormal ? 14 : 12;
			int segmentLength = (int)(numSubcarriers * multipleSlotInSymbols);
			objTemp = bebopOutput["lteMaxNumDecodedSymsPerSFCW0"];
			if (objTemp != null)
			{
				segmentLength = (int)objTemp;
			}

			traceDataState["XSegmentDelta"] = framePeriod;
			traceDataState["XSegmentStart"] = (double)symbolDuration * (measOffsetInSlots + 0);
			traceDataState["XSegmentLen"] = (int)segmentLength;
			traceDataState["XSegmentOffset"] = (double)symbolDuration;
			traceDataState["XSegmentUnit"] = "Sec";
			// To make sure the starting points of decoded symbols for each segment
			// are aligned at the 1st OFDM symbol in one slot
			traceDataState["DemodLTEXAxisSubframeTraces"] = true;

			// Set up a marker to identify the defined symbols
			SetupMarkerLabel(ccDataDictionary, bIsDownlinkRadio, bebopParam, nonBebopParam,
					traceDataState, ccIndex, "");

			ArraySegmentEx<float> chanType = (ArraySegmentEx<float>)bebopOutput["lteDecodedChanTypeCW0V"];
			ArraySegmentEx<float> syms = (ArraySegmentEx<float>)bebopOutput["lteDecodedSymCW0BV"];
			ArraySegmentEx<float> codeLens = (ArraySegmentEx<float>)bebopOutput["lteDecodedCodelenCW0V"];
			float[] detectedActive = null;
			bool belowUseDataBurst = ccDataDictionary.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
			int rbAutoDetectMode = 2;
			if (bebopParam.Contains("lteRbAutoDetectMode"))
			{
				rbAutoDetectMode = (int)bebopParam["lteRbAutoDetectMode"];
			}

			bool isDetectMode = (rbAutoDetectMode == (int)LteRbAutoDetectModeType.DetectMix);

			if (belowUseDataBurst)
			{
				detectedActive = (float[])bebopParam["lteDataBurstEnabledV"];
			}
			else
			{
				detectedActive = (float[])nonBebopParam["LocalLteUserEnbaledV"];
			}

			int totalPoints = chanType.Length;

			bool lteUseDataBurstAnalysis = (bool)bebopParam["lteUseDataBurstAnalysis"];
			int numUsers = 0;
			short[] modified_subcar = new short[100];

			ArraySegmentEx<float> rntiPerUserV = (ArraySegmentEx<float>)bebopOutput["lteRntiPerUserV"];
			if (lteUseDataBurstAnalysis)
			{
				// Generate markers for the data - first get the number of users in the data set
				// Adjust the sub-carrier type index to account for multiple templates on Y axis
				float[] lteUserSpecificRSActive = null;

				int idx = 0;
				numUsers = (null != detectedActive) ? detectedActive.Length : 0;
				if (bIsDownlinkRadio)
				{
					lteUserSpecificRSActive = new float[numUsers];

					// mapping to RNTI
					idx = 0;
					for (; idx < numUsers; idx++)
					{
						lteUserSpecificRSActive[idx] = detectedActive[idx];
					}

					if (belowUseDataBurst)
					{
						// Always use rnti from detection in Detect Mode
						if (isDetectMode)
						{
							numUsers = rntiPerUserV.Length;
							lteUserSpecificRSActive = new float[numUsers];
							idx = 0;
							for (; idx < numUsers; idx++)
							{
								lteUserSpecificRSActive[idx] = rntiPerUserV[idx];

							}
						}
					}

					int m_idx = 0;
					for (short i = 0; i < numUsers; i++)
					{
						modified_subcar[m_idx++] =
								(Math.Abs(lteUserSpecificRSActive[(int)i] - 1) < 1e-06f) ?
								(short)(33 + i) : (short)0;
					}
				}
				else
				{
					if (belowUseDataBurst)
					{
						numUsers = 4; // Four detection users
					}

					int m_idx = 0;
					for (short i = 0; i < numUsers; i++)
					{
						modified_subcar[m_idx++] = (short)(33 + i);
					}
				}
			}
			vectorData.DataSet((short)2, (int)syms.Length, false);
			try
			{
				IntPtr ip = new IntPtr(vectorData.AccessPointer);
				unsafe
				{
					DataRead(syms.Length, (short*)ip.ToPointer(), syms);
				}
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// may still be in unprocessed state, fail silently
				if (e.ErrorCode != 1)
				{
					throw new COMException("Error doing interop copy", e.ErrorCode);
				}
			}
			finally
			{
				vectorData.UnaccessPointer();
			}
			traceDataState.ItemArrayDataSet("DemodOFDMSubcarType",
				(short)2, (int)chanType.Length);
			traceDataState.ItemArrayDataSet("DataLabelIdxs",
				(short)2, (int)chanType.Length);
			traceDataState.ItemArrayDataSet("DemodLTECodeLength",
				(short)2, (int)chanType.Length);
			try
			{
				IntPtr ip = new IntPtr(traceDataState.get_AccessPointer("DemodOFDMSubcarType"));
				IntPtr ip1 = new IntPtr(traceDataState.get_AccessPointer("DataLabelIdxs"));
				IntPtr ip2 = new IntPtr(traceDataState.get_AccessPointer("DemodLTECodeLength"));
				unsafe
				{
					DataReadDecodedCombo(chanType.Length, (short*)ip.ToPointer(),
							(short*)ip1.ToPointer(), (short*)ip2.ToPointer(),
							chanType, codeLens, modified_subcar);
				}
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// may still be in unprocessed state, fail silently
				if (e.ErrorCode != 1)
				{
					throw new COMException("Error doing interop copy", e.ErrorCode);
				}
			}
			finally
			{
				traceDataState.UnaccessPointer("DemodOFDMSubcarType");
				traceDataState.UnaccessPointer("DataLabelIdxs");
				traceDataState.UnaccessPointer("DemodLTECodeLength");
			}
		}

		/// <summary>
		/// Check to see if CP length is normal, based on bebopOutput.
		/// </summary>
		/// <param name="bebopOutput">Results of algorithms.</param>
		/// <param name="isCpLengthNormal">[Out]If Cp length is normal.</param>
		/// <returns>If isCpLengthNormal is available.</returns>
		private static bool CheckIfCpLengthNormal(IDictionary bebopOutput,
				out bool isCpLengthNormal)
		{
			bool bSymsAvailable = true;
			isCpLengthNormal = true;

			object dummy = null;
			if (bebopOutput.Contains("lteDetCpLengthMode"))
			{
				dummy = bebopOutput["lteDetCpLengthMode"];

				//if measurement has been lost the result is 200
				if (dummy.GetType() == typeof(double))
				{
					bSymsAvailable = false; //200
				}
				else
				{
					isCpLengthNormal = ((int)bebopOutput["lteDetCpLengthMode"] == (int)(Constraints.ExtendedCpFlag.Normal));
				}
			}
			else
			{
				bSymsAvailable = false;
			}

			return bSymsAvailable;
		}

		/// <summary>
		/// Pulls data from BEBOP's output and copies it to the IDataVector passed in.
		/// </summary>
		/// <param name="totalPoints">Total points in IDataVector.</param>
		/// <param name="sSubCarrierType">Inner vector containing SubCar Type.</param>
		/// <param name="sMarkerIdx">Inner vector containing marker indexes.</param>
		/// <param name="sCodeLen">Inner vector containing code lengths.</param>
		/// <param name="chanTypes">Channel type vector.</param>
		/// <param name="codeLens">Code length vector.</param>
		/// <param name="modified_subcar">Modified sub-carrier.</param>
		unsafe private void DataReadDecodedCombo(int totalPoints, short* sSubCarrierType,
				short* sMarkerIdx, short* sCodeLen, ArraySegmentEx<float> chanTypes,
				ArraySegmentEx<float> codeLens, short[] modified_subcar)
		{
			short chanTypeValue = 0;
			short CON_FIRST_USER_CHANTYPE = 33;
			short CON_LAST_USER_CHANTYPE = 83;
			int userIdx = 0;
			for (int i = 0; (i < totalPoints); i++)
			{
				chanTypeValue = (short)chanTypes[i];
				// If the value is between certain index
				// The sub-carrier type index for user specific RS is replaced by
				// modified index to make sub-carriers for different users on top of
				// the canvas separately
				// Adjust the sub-carrier type index to account for multiple templates on Y axis
				if ((chanTypeValue >= CON_FIRST_USER_CHANTYPE) &&
						(chanTypeValue <= CON_LAST_USER_CHANTYPE))
				{
					userIdx = (chanTypeValue - CON_FIRST_USER_CHANTYPE);
					sSubCarrierType[i] = modified_subcar[userIdx];
				}
				else
				{
					if (chanTypeValue >= CON_LAST_USER_CHANTYPE)
					{
						sSubCarrierType[i] = CON_LAST_USER_CHANTYPE;
					}
					else
					{
						sSubCarrierType[i] = chanTypeValue;
					}
				}

				sMarkerIdx[i] = sSubCarrierType[i];
				sCodeLen[i] = (sSubCarrierType[i] == (int)LteEnumConstants.LteSubCarriersTypeMatlab.Null) ? (short)0 : (short)codeLens[i];
			}
		}
		#endregion

		#region Syms

		/// <summary>
		/// Trace provider for Syms trace.
		/// </summary>
		/// <param name="trace">Trace to set up.</param>
		/// <param name="dataDictionary">Dictionary of things set already by the EVM.</param>
		/// <param name="bebopParam">Common settings for algorithms.</param>
		/// <param name="ccIndex">The index of the component carrier</param>
		public void SetupSyms(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
		{
			SetupIqMeasTrace(trace, dataDictionary, bebopParam, ccIndex);

			// Extract carrier information
			ComponentCarrierConfgInfo ccConfigInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

			IDataVector vectorData = trace.DataVector;
			IState traceDataState = trace.DataState;

			// Custom portion - added by TraceDataHelper.cs
			traceDataState["TrcLedBits"] = 32;

			traceDataState["DemodBitsPerSymbol"] = 8;
			traceDataState["DemodType"] = (short)Constraints.DemodType.SymbolBytesUnprocessed;
			traceDataState["YUnit"] = "";
			traceDataState["DataXferFunc"] = true;
			traceDataState["MeasData"] = false;
			traceDataState.Remove("TraceHintYOnlySyms");

			// Starting trace view Z height, can be overridden by derived class
			traceDataState["TrcLedBits"] = 32;

			IDataDictionary ccDataDictionary = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
			bool reportEvmInDb = ccDataDictionary.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;

			bool bIsDownlinkRadio = IsDownlink(bebopParam);
			if (bIsDownlinkRadio)
			{
				// both EVM and EVM dB traces are in x-axis unit of Hz when downlink is used.
				traceDataState["XUnit"] = "Hz";

				traceDataState.Remove("DemodLTERBSlTraces");
			}
			else
			{
				traceDataState["XDelta"] = 1;
				traceDataState["XDomain"] = (int)Constraints.SpectrumDomain.Frequency;
				traceDataState["XStart"] = (int)-1.0 * ccConfigInfo.SubcarrierOccupied / 2;
				traceDataState["XUnit"] = "carrier|sample";

				traceDataState["DemodLTERBSlTraces"] = true;
			}
		}
		#endregion

		#endregion
	}
}
