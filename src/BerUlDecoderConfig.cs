using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Enums used to configure FRC presets for UL bit error rate measurement.
	/// </summary>
	public enum BerUlDecoderConfig
	{
        /// <summary>FRC A1-1</summary>
		 [GuiName("FRC A1-1"), ScpiName("FRCA11")]FRCA1_1 = 0,

        /// <summary>FRC A1-2</summary>
         [GuiName("FRC A1-2"), ScpiName("FRCA12")]FRCA1_2 = 1,

        /// <summary>FRC A1-3</summary>
         [GuiName("FRC A1-3"), ScpiName("FRCA13")]FRCA1_3 = 2,

        /// <summary>FRC A1-4</summary>
         [GuiName("FRC A1-4"), ScpiName("FRCA14")]FRCA1_4 = 3,

        /// <summary>FRC A1-5</summary>
         [GuiName("FRC A1-5"), ScpiName("FRCA15")]FRCA1_5 = 4,

        /// <summary>FRC A2-1</summary>
         [GuiName("FRC A2-1"), ScpiName("FRCA21")]FRCA2_1 = 5,

        /// <summary>FRC A2-2</summary>
         [GuiName("FRC A2-2"), ScpiName("FRCA22")]FRCA2_2 = 6,

        /// <summary>FRC A2-3</summary>
         [GuiName("FRC A2-3"), ScpiName("FRCA23")]FRCA2_3 = 7,

        /// <summary>FRC A3-1</summary>
         [GuiName("FRC A3-1"), ScpiName("FRCA31")]FRCA3_1 = 8,

        /// <summary>FRC A3-2</summary>
         [GuiName("FRC A3-2"), ScpiName("FRCA32")]FRCA3_2 = 9,

        /// <summary>FRC A3-3</summary>
         [GuiName("FRC A3-3"), ScpiName("FRCA33")]FRCA3_3 = 10,

        /// <summary>FRC A3-4</summary>
         [GuiName("FRC A3-4"), ScpiName("FRCA34")]FRCA3_4 = 11,

        /// <summary>FRC A3-5</summary>
         [GuiName("FRC A3-5"), ScpiName("FRCA35")]FRCA3_5 = 12,

        /// <summary>FRC A3-6</summary>
         [GuiName("FRC A3-6"), ScpiName("FRCA36")]FRCA3_6 = 13,

        /// <summary>FRC A3-7</summary>
         [GuiName("FRC A3-7"), ScpiName("FRCA37")]FRCA3_7 = 14,

        /// <summary>FRC A4-1</summary>
         [GuiName("FRC A4-1"), ScpiName("FRCA41")]FRCA4_1 = 15,

        /// <summary>FRC A4-2</summary>
         [GuiName("FRC A4-2"), ScpiName("FRCA42")]FRCA4_2 = 16,

        /// <summary>FRC A4-3</summary>
         [GuiName("FRC A4-3"), ScpiName("FRCA43")]FRCA4_3 = 17,

        /// <summary>FRC A4-4</summary>
         [GuiName("FRC A4-4"), ScpiName("FRCA44")]FRCA4_4 = 18,

        /// <summary>FRC A4-5</summary>
         [GuiName("FRC A4-5"), ScpiName("FRCA45")]FRCA4_5 = 19,

        /// <summary>FRC A4-6</summary>
         [GuiName("FRC A4-6"), ScpiName("FRCA46")]FRCA4_6 = 20,

        /// <summary>FRC A4-7</summary>
         [GuiName("FRC A4-7"), ScpiName("FRCA47")]FRCA4_7 = 21,

        /// <summary>FRC A4-8</summary>
         [GuiName("FRC A4-8"), ScpiName("FRCA48")]FRCA4_8 = 22,

        /// <summary>FRC A5-1</summary>
         [GuiName("FRC A5-1"), ScpiName("FRCA51")]FRCA5_1 = 23,

        /// <summary>FRC A5-2</summary>
         [GuiName("FRC A5-2"), ScpiName("FRCA52")]FRCA5_2 = 24,

        /// <summary>FRC A5-3</summary>
         [GuiName("FRC A5-3"), ScpiName("FRCA53")]FRCA5_3 = 25,

        /// <summary>FRC A5-4</summary>
         [GuiName("FRC A5-4"), ScpiName("FRCA54")]FRCA5_4 = 26,

        /// <summary>FRC A5-5</summary>
         [GuiName("FRC A5-5"), ScpiName("FRCA55")]FRCA5_5 = 27,

        /// <summary>FRC A5-6</summary>
         [GuiName("FRC A5-6"), ScpiName("FRCA56")]FRCA5_6 = 28,

        /// <summary>FRC A5-7</summary>
         [GuiName("FRC A5-7"), ScpiName("FRCA57")]FRCA5_7 = 29,

	}
}
