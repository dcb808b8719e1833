namespace BriroDor.Measurements
{
   public class WcdmaConstants
   {
      //------------------------------------------------------------------------
      // Constants
      public const int BASE_CODE_LENGTH_DOWNLINK = 512;           // The length of OVSF for DL.
      public const int BASE_CODE_LENGTH_UPLINK = 256;             // The length of OVSF for UL.
      public const int BASE_OVSF_CODE_RANGE = 512;                // The range of OVSF codes.

	  /// <summary>
	  /// 2560 chips per slot times 15 slots gives 38400 chips per frame.
	  /// </summary>
	  public const int NUM_OF_CHIPS_IN_SLOT = 2560;               // # of chips per a slot
	  /// <summary>
	  /// This many slots are kept as margin so edges are avoided during sync search.
	  /// </summary>
	  public const int NUM_OF_MERGIN_SLOTS = 4;					        // # of slot gaps to avoid the edge phenomenon of sync search.
	  public const int NUM_OF_SLOTS_IN_FRAME = 15;					  // # of slots per a frame.
	  public const int PEAK_CDE_CODE_LEVEL_DOWNLINK = 8;                // needed by peak CDE

    // Setup data for Spreading Code Level
	  public const int PEAK_CDE_CODE_LEVEL_UPLINK = 2;                  // needed by peak CDE
	  public const int MIN_SPREADING_CODE_LEVEL_BS = 2;
      public const int MIN_SPREADING_CODE_LEVEL_MS_HSUPA = 1;
	  public const int MIN_SPREADING_CODE_LEVEL_MS = 2;
	  public const int MAX_SPREADING_CODE_LEVEL_BS = 9;
	  public const int MAX_SPREADING_CODE_LEVEL_MS = 8;
	  public const int DEF_SPREADING_CODE_LEVEL_BS = 8;
	  public const int DEF_SPREADING_CODE_LEVEL_MS = 8;
    public const int CODE_LEVEL_OF_HS_PDSCH = 4;

	  public const int DEF_CODE_LEVEL = 8;

	  /// <summary>
	  /// With 2560 chips per slot, a spreading factor of 256 gives 10 symbols per slot. That
	  /// matches DEF_SYMBOL_RATE 15000, which is 10 symbols × 1500 slots/s.
	  /// </summary>
	  public const int DEF_SPREADING_FACTOR = 256;
      public const int DEF_SYMBOL_RATE = 15000;

	  public const int MAX_SYMBOL_RATE = 960000;
	  public const int MAX_SYMBOL_RATE_HSUPA = 1920000;
	  public const int MIN_SYMBOL_RATE_BS = 7500;
	  public const int MIN_SYMBOL_RATE_MS = 15000;

	  // Setup data for Code Number
	  public const int DEF_CODE_NUMBER = 0;
	  /// <summary>
	  /// Code numbers run from 0 to 511, matching the 512-long downlink code.
	  /// </summary>
	  public const int MAX_CODE_NUMBER = 511;
      public const int MAX_DEF_CODE_NUMBER = 255;
	  public const int MIN_CODE_NUMBER = 0;

	  public const int MIN_NUM_OF_SYMBOLS_PER_SLOT = 5;
	  public const int MIN_NUM_OF_FRAMES_IN_LONG_MODE = 4;
	  /// <summary>
	  /// This is a marker value meaning no valid result, not a measured level.
	  /// </summary>
	  public const double INVALID_RCDE_VALUE = 999;
      public const int MAX_NUM_OF_HEX_DIGITS_FOR_SCRAMBLE_CODE_MS = 6;
   }
}
