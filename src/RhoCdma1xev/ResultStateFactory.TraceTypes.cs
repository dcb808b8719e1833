using System;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;

namespace BriroDor.Measurements.RhoCdma1xev
{
	/// <summary>
	/// An empty designer category keeps the Windows Forms designer from opening this class as a
	/// designable component.
	/// </summary>
	public partial class ResultStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Each value is an index into m_traceTypeInfo and into the MeasReadFetchResults list, so
		/// inserting or reordering a member shifts every later trace and must be mirrored in the
		/// table below.
		/// </summary>
		public enum RhoVectorResultId
		{	// Note: If this enum is changed, changes must be made in at least RhoMeasureApp.cs
			// Error vectors - burst or all
			RHO_VRES_IQ,
			/// <summary>
			/// Scalar results for each capture are one trace here rather than one per channel.
			/// </summary>
			RHO_VRES_SCALAR_RESULTS,
			/// <summary>
			/// The burst traces are registered as Neither in the table, so they never show as per
			/// channel.
			/// </summary>
			RHO_VRES_EVM_BURST,
			RHO_VRES_MAG_ERR_BURST,
			RHO_VRES_PHASE_ERR_BURST,
			RHO_VRES_DECISION_IQ_BURST,
			/// <summary>
			/// ALL1 and ALL2 are the all-channel results of capture 1 and capture 2 respectively.
			/// </summary>
			RHO_VRES_EVM_ALL1,
			RHO_VRES_MAG_ERR_ALL1,
			RHO_VRES_PHASE_ERR_ALL1,
			RHO_VRES_DECISION_IQ_ALL1,
			RHO_VRES_EVM_ALL2,
			RHO_VRES_MAG_ERR_ALL2,
			RHO_VRES_PHASE_ERR_ALL2,
			RHO_VRES_DECISION_IQ_ALL2,
			RHO_VRES_CORRECTED_DESCRAMBLED_IQ,
			RHO_VRES_PASS_FAIL,

			// Per Physical Channel FETCh traces                                        
			RHO_VRES_EVM_PILOT,                   // Pilot Channel
			/// <summary>
			/// Each physical channel group keeps the same six-member order, and each member is
			/// registered as Both in the table, so it can be fetched per channel.
			/// </summary>
			RHO_VRES_MAG_ERR_PILOT,
			RHO_VRES_PHASE_ERR_PILOT,
			RHO_VRES_MEAS_IQ_PILOT,
			RHO_VRES_CDP_PILOT,
			RHO_VRES_ACTIVE_CH_PILOT,

			RHO_VRES_EVM_MAC,             // MAC Channel                         
			RHO_VRES_MAG_ERR_MAC,
			RHO_VRES_PHASE_ERR_MAC,
			RHO_VRES_MEAS_IQ_MAC,
			RHO_VRES_CDP_MAC,
			RHO_VRES_ACTIVE_CH_MAC,

			RHO_VRES_EVM_DATA,            // Data Channel                           
			RHO_VRES_MAG_ERR_DATA,
			RHO_VRES_PHASE_ERR_DATA,
			RHO_VRES_MEAS_IQ_DATA,
			RHO_VRES_CDP_DATA,
			RHO_VRES_ACTIVE_CH_DATA,

			RHO_VRES_EVM_PREAMBLE,            // Preamble Channel                              
			RHO_VRES_MAG_ERR_PREAMBLE,
			RHO_VRES_PHASE_ERR_PREAMBLE,
			RHO_VRES_MEAS_IQ_PREAMBLE,
			RHO_VRES_CDP_PREAMBLE,
			RHO_VRES_ACTIVE_CH_PREAMBLE,

			// Average, Peak, PeakHold FETCh and Slot FETCh traces
			RHO_VRES_AVG_SUMMARY_SCALAR_RESULTS,   // fetch diagnostics
			/// <summary>
			/// Both summary traces are Neither; only the pilot, MAC, data and preamble scalar
			/// traces are per channel.
			/// </summary>
			RHO_VRES_PK_HOLD_SUMMARY_SCALAR_RESULTS,   // fetch diagnostics
			RHO_VRES_AVG_SCALAR_RESULTS_PILOT,  // Pilot channel results
			RHO_VRES_AVG_SCALAR_RESULTS_MAC,    // MAC channel results
			RHO_VRES_AVG_SCALAR_RESULTS_DATA,   // Data channel results
			RHO_VRES_AVG_SCALAR_RESULTS_PREAMBLE,   // Preamble channel results
			/// <summary>
			/// The ALL1 and ALL2 scalar traces are Neither, unlike the per channel entries just
			/// above them.
			/// </summary>
			RHO_VRES_AVG_SCALAR_RESULTS_ALL1,   // All channel , capture 1 results
			RHO_VRES_AVG_SCALAR_RESULTS_ALL2,   // All channel , capture 2 results

			RHO_VRES_PK_HOLD_SCALAR_RESULTS_PILOT,  // Pilot channel results
			RHO_VRES_PK_HOLD_SCALAR_RESULTS_MAC,    // MAC channel results
			RHO_VRES_PK_HOLD_SCALAR_RESULTS_DATA,   // Data channel results
			RHO_VRES_PK_HOLD_SCALAR_RESULTS_PREAMBLE,   // Preamble channel results
			RHO_VRES_PK_HOLD_SCALAR_RESULTS_ALL1,   // All channel , capture 1 results
			RHO_VRES_PK_HOLD_SCALAR_RESULTS_ALL2,   // All channel , capture 2 results

			RHO_VRES_SLOT_SCALAR_RESULTS_PILOT,
			RHO_VRES_SLOT_SCALAR_RESULTS_MAC,
			RHO_VRES_SLOT_SCALAR_RESULTS_DATA,
			RHO_VRES_SLOT_SCALAR_RESULTS_PREAMBLE,
			RHO_VRES_SLOT_SCALAR_RESULTS_ALL1,
			RHO_VRES_SLOT_SCALAR_RESULTS_ALL2,

			/// <summary>
			/// From here to the end of the enum every trace is registered as Neither.
			/// </summary>
			RHO_VRES_NUM_ACTIVES,
			RHO_VRES_ACTIVE_CHANNEL,

			// Single Results FETch traces                                              
			RHO_VRES_UI_EVM,
			RHO_VRES_UI_MAG_ERR,
			RHO_VRES_UI_PHASE_ERR,
			RHO_VRES_IQ_CHIP_VS_TIME,
			RHO_VRES_CHIP_POWER_VS_TIME,
			RHO_VRES_UI_CORRECTED_IQ,
			RHO_VRES_CORRECTED_SCRAMBLED_IQ,
			RHO_VRES_I_CHIP_VS_TIME,
			RHO_VRES_Q_CHIP_VS_TIME,
			RHO_VRES_CORRECTED_DESCRAMBLED_FOR_CAPTURE_LENGTH_IQ,                        

			// Display traces
			RHO_VRES_DISPLAY_IQ,                  // Uncorrected IQ for display
			RHO_VRES_DISPLAY_IQ2,                 // Corrected IQ for display
			RHO_VRES_DISPLAY_IQ3,                 // Filtered IQ for display
			RHO_VRES_DISPLAY_IQ4,                 // Decision pts for display
			RHO_VRES_DISPLAY_IQ5,                 // Post DC subtraction for display acquisition
			RHO_VRES_DISPLAY_IQ6,                 // Time domain data for time domain per slot display

			/// <summary>
			/// The table names these CODE_*_DISP and ACTIVE_CHANNEL_LIST rather than repeating the
			/// enum names, so match them by position, not by text.
			/// </summary>
			RHO_VRES_SLOT_CODE_POWERS_DISP,       // Code power trace in dBc versus Slot
			RHO_VRES_SLOT_CODE_BAR_WIDTH_DISP,    // Code width bar graph
			RHO_VRES_SLOT_CODE_COLOR_DISP,        // Code color bar graph
			RHO_VRES_SLOT_CODE_ACTIVE_FLAG_DISP,  // Code active flag bar graph
			RHO_VRES_SLOT_CODE_RATE_DISP,         // Code rate bar graph                   
			RHO_VRES_SLOT_ACTCH_LIST_DISP,        // Code position string
			RHO_VRES_SLOT_CDE_PILOT,              // Slot Code CDP Pilot
			RHO_VRES_SLOT_CDE_MAC,                // Slot Code CDP MAC
			RHO_VRES_SLOT_CDE_DATA,               // Slot Code CDP Data
			RHO_VRES_SLOT_CDE_PREAMBLE,           // Slot Code CDP Preamble
			RHO_VRES_SLOT_CDE_DISP,               // Slot Code CDP Disp
			RHO_VRES_PASS_FAIL_DISP,              // common pass/fail

			/// <summary>
			/// The count of trace types; it holds only while this stays the final member and every
			/// member above has one TypeInfo entry.
			/// </summary>
			RHO_VRES_NUM_TRACES                   // Must be last!

		};

		// One entry per RhoVectorResultId, filled by MakeAllTraceTypes.
		protected TypeInfo[] m_traceTypeInfo;

		// Cannot add new trace types here, BlockTranslationTable specified in StateFactory.cs is defined by the number of
		// trace types specified. PerChannel traces are special, that they have BlockTranslationTable hard-coded for each
		// trace defined below. Any new trace cannot use per channel mode without adding per channel BlockTranslationTable
		// array. Harmonizer currently does not take GetSupportedTraceTypes into account.
		protected void MakeAllTraceTypes()
		{					// Information order:	{Type, Name}
			// Entries are positional: the nth TypeInfo describes RhoVectorResultId value n, so
			// this array must keep exactly RHO_VRES_NUM_TRACES entries in enum order.
			m_traceTypeInfo = new TypeInfo[] {

				// acquired IQ - non-per-channel command
				new TypeInfo(PerChannelType.Neither,                      "IQ"                        ),	
				// Scalar Results - for each capture.  non-per-channel command. Wants to be per-channel originally.
				new TypeInfo(PerChannelType.Neither,                      "SCALAR_RESULTS"            ),	

				// Burst EVM/Mag/Phase Error/Decision IQ ... Actually PerChannelType is "Both", but PerChannel isn't supported by this command,
				// which was never show up to PerChannel column in Uitility dialog, hence set it to Neither..    
				new TypeInfo(PerChannelType.Neither,                      "EVM_BURST"                ), 
				new TypeInfo(PerChannelType.Neither,                      "MAG_ERR_BURST"            ),
				new TypeInfo(PerChannelType.Neither,                      "PHASE_ERR_BURST"          ),
				new TypeInfo(PerChannelType.Neither,                      "DECISION_IQ_BURST"        ),
				// All EVM/Mag/Phase Error/Decision IQ
				new TypeInfo(PerChannelType.Neither,                      "EVM_ALL1"                 ),
				new TypeInfo(PerChannelType.Neither,                      "MAG_ERR_ALL1"             ),
				new TypeInfo(PerChannelType.Neither,                      "PHASE_ERR_ALL1"           ),
				new TypeInfo(PerChannelType.Neither,                      "DECISION_IQ_ALL1"         ),
				new TypeInfo(PerChannelType.Neither,                      "EVM_ALL2"                 ),
				new TypeInfo(PerChannelType.Neither,                      "MAG_ERR_ALL2"             ),
				new TypeInfo(PerChannelType.Neither,                      "PHASE_ERR_ALL2"           ),
				new TypeInfo(PerChannelType.Neither,                      "DECISION_IQ_ALL2"         ),

				// Corrected Descrambled IQ
				new TypeInfo(PerChannelType.Neither,                      "CORRECTED_DESCRAMBLED_IQ"  ),
				// Pass Fail
				new TypeInfo(PerChannelType.Neither,                      "PASS_FAIL"                ),

				// per Physical Channels Pilot / MAC / Data / Preamble (FETCh only, since it is so much data)
				// Pilot channel
				new TypeInfo(PerChannelType.Both,                         "EVM_PILOT"                ),
				new TypeInfo(PerChannelType.Both,                         "MAG_ERR_PILOT"            ),
				new TypeInfo(PerChannelType.Both,                         "PHASE_ERR_PILOT"          ),
				new TypeInfo(PerChannelType.Both,                         "MEAS_IQ_PILOT"            ),
				new TypeInfo(PerChannelType.Both,                         "CDP_PILOT"                ),
				new TypeInfo(PerChannelType.Both,                         "ACTIVE_CH_PILOT"          ),

				// MAC channel
				new TypeInfo(PerChannelType.Both,                         "EVM_MAC"                  ),
				new TypeInfo(PerChannelType.Both,                         "MAG_ERR_MAC"              ),
				new TypeInfo(PerChannelType.Both,                         "PHASE_ERR_MAC"            ),
				new TypeInfo(PerChannelType.Both,                         "MEAS_IQ_MAC"              ),
				new TypeInfo(PerChannelType.Both,                         "CDP_MAC"                  ),
				new TypeInfo(PerChannelType.Both,                         "ACTIVE_CH_MAC"            ),

				// Data channel
				new TypeInfo(PerChannelType.Both,                         "EVM_DATA"                 ),
				new TypeInfo(PerChannelType.Both,                         "MAG_ERR_DATA"             ),
				new TypeInfo(PerChannelType.Both,                         "PHASE_ERR_DATA"           ),
				new TypeInfo(PerChannelType.Both,                         "MEAS_IQ_DATA"             ),
				new TypeInfo(PerChannelType.Both,                         "CDP_DATA"                 ),
				new TypeInfo(PerChannelType.Both,                         "ACTIVE_CH_DATA"           ),

				// Preamble channel
				new TypeInfo(PerChannelType.Both,                         "EVM_PREAMBLE"             ),
				new TypeInfo(PerChannelType.Both,                         "MAG_ERR_PREAMBLE"         ),
				new TypeInfo(PerChannelType.Both,                         "PHASE_ERR_PREAMBLE"       ),
				new TypeInfo(PerChannelType.Both,                         "MEAS_IQ_PREAMBLE"         ),
				new TypeInfo(PerChannelType.Both,                         "CDP_PREAMBLE"             ),
				new TypeInfo(PerChannelType.Both,                         "ACTIVE_CH_PREAMBLE"       ),

				// Average/Peak Hold Summary Results
				new TypeInfo(PerChannelType.Neither,                      "AVG_SUMMARY_SCALAR_RESULTS"    ),
				new TypeInfo(PerChannelType.Neither,                      "PK_HOLD_SUMMARY_SCALAR_RESULTS"),

				// Average Scalar Results per Physical Channel
				new TypeInfo(PerChannelType.Both,                         "AVG_SCALAR_RESULTS_PILOT" ),
				new TypeInfo(PerChannelType.Both,                         "AVG_SCALAR_RESULTS_MAC"   ),
				new TypeInfo(PerChannelType.Both,                         "AVG_SCALAR_RESULTS_DATA"  ),
				new TypeInfo(PerChannelType.Both,                         "AVG_SCALAR_RESULTS_PREAMBLE" ),
				new TypeInfo(PerChannelType.Neither,                      "AVG_SCALAR_RESULTS_ALL1"  ),
				new TypeInfo(PerChannelType.Neither,                      "AVG_SCALAR_RESULTS_ALL2"  ),

				// Peak Hold Scalar Results per Physical Channel
				new TypeInfo(PerChannelType.Both,                         "PK_HOLD_SCALAR_RESULTS_PILOT" ),
				new TypeInfo(PerChannelType.Both,                         "PK_HOLD_SCALAR_RESULTS_MAC"   ),
				new TypeInfo(PerChannelType.Both,                         "PK_HOLD_SCALAR_RESULTS_DATA"  ),
				new TypeInfo(PerChannelType.Both,                         "PK_HOLD_SCALAR_RESULTS_PREAMBLE"   ),
				new TypeInfo(PerChannelType.Neither,                      "PK_HOLD_SCALAR_RESULTS_ALL1"  ),
				new TypeInfo(PerChannelType.Neither,                      "PK_HOLD_SCALAR_RESULTS_ALL2"  ),

				// Slot scalar results  
				new TypeInfo(PerChannelType.Both,                         "SLOT_SCALAR_RESULTS_PILOT"),
				new TypeInfo(PerChannelType.Both,                         "SLOT_SCALAR_RESULTS_MAC"  ), 
				new TypeInfo(PerChannelType.Both,                         "SLOT_SCALAR_RESULTS_DATA" ),
				new TypeInfo(PerChannelType.Both,                         "SLOT_SCALAR_RESULTS_PREAMBLE"),
				new TypeInfo(PerChannelType.Neither,                      "SLOT_SCALAR_RESULTS_ALL1" ),
				new TypeInfo(PerChannelType.Neither,                      "SLOT_SCALAR_RESULTS_ALL2" ),

				// Single Result FETch traces
				new TypeInfo(PerChannelType.Neither,                      "NUM_ACTIVES"              ),
				new TypeInfo(PerChannelType.Neither,                      "ACTIVE_CHANNEL"           ),
				new TypeInfo(PerChannelType.Neither,                      "UI_EVM"                   ),
				new TypeInfo(PerChannelType.Neither,                      "UI_MAG_ERR"               ),
				new TypeInfo(PerChannelType.Neither,                      "UI_PHASE_ERR"             ),		
				new TypeInfo(PerChannelType.Neither,                      "IQ_CHIP_VS_TIME"          ),
				new TypeInfo(PerChannelType.Neither,                      "CHIP_POWER_VS_TIME"       ),
				new TypeInfo(PerChannelType.Neither,                      "UI_CORRECTED_IQ"          ),
				new TypeInfo(PerChannelType.Neither,                      "CORRECTED_SCRAMBLED_IQ"   ),
				new TypeInfo(PerChannelType.Neither,                      "I_CHIP_VS_TIME"           ),
				new TypeInfo(PerChannelType.Neither,                      "Q_CHIP_VS_TIME"           ),
				
				// Corrected Descrambled Time Acquired IQ measured to Capture length
				new TypeInfo(PerChannelType.Neither,                      "CORRECTED_DESCRAMBLED_IQ_FOR_CAPTURE_LENGTH"),

				// Display traces
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ"               ),
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ2"              ),
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ3"              ),
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ4"              ),
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ5"              ),
				new TypeInfo(PerChannelType.Neither,                      "DISPLAY_IQ6"              ),

				new TypeInfo(PerChannelType.Neither,                      "CODE_POWER_DISP"          ),
				new TypeInfo(PerChannelType.Neither,                      "CODE_WIDTH_DISP"          ),
				new TypeInfo(PerChannelType.Neither,                      "CODE_COLOR_DISP"          ),
				new TypeInfo(PerChannelType.Neither,                      "CODE_ACTIVE_DISP"         ),
				new TypeInfo(PerChannelType.Neither,                      "CODE_RATE_DISP"           ),
				new TypeInfo(PerChannelType.Neither,                      "ACTIVE_CHANNEL_LIST"      ),
				new TypeInfo(PerChannelType.Neither,                      "CDE_PILOT"                ),
				new TypeInfo(PerChannelType.Neither,                      "CDE_MAC"                  ),
				new TypeInfo(PerChannelType.Neither,                      "CDE_DATA"                 ),
				new TypeInfo(PerChannelType.Neither,                      "CDE_PREAMBLE"             ),
				new TypeInfo(PerChannelType.Neither,                      "CDE_DISP"                 ),
				new TypeInfo(PerChannelType.Neither,                      "PASS_FAIL_DISP"           )

			};
		}
	}
}
