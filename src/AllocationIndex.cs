/*
 * Defines 250 allocation slots, Alloc001 through Alloc250, whose underlying integer equals the
 * number in each member's name. Each slot carries a GuiName attribute from the Keysight.Ccl.Api.UI
 * namespace imported here. The enum holds no state or logic, so a slot number maps to its member
 * with a plain cast: (AllocationIndex)42 is Alloc042, and (int)AllocationIndex.Alloc042 is 42.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// The underlying type is the default int. No member has the value 0, so
	/// default(AllocationIndex) and any field left uninitialised hold 0, which matches no name. For
	/// 0, and for any value above 250, Enum.IsDefined returns false and ToString yields the bare
	/// number instead of a member name.
	/// </summary>
	public enum AllocationIndex
	{
		/// <summary>
		/// The explicit 1 anchors the numbering. Without it, Alloc001 would be 0 and every later
		/// slot would sit one below the number in its name, which breaks the rule that the name and
		/// the value agree.
		/// </summary>
		[GuiName("Alloc 001")]
		Alloc001 = 1,
		/// <summary>
		/// A member without an initializer takes the previous value plus one. Tracing on from the 1
		/// above, Alloc002 is 2, Alloc010 is 10, and Alloc135 is 135.
		/// </summary>
		[GuiName("Alloc 002")]
		Alloc002,
		[GuiName("Alloc 003")]
		Alloc003,
		[GuiName("Alloc 004")]
		Alloc004,
		[GuiName("Alloc 005")]
		Alloc005,
		[GuiName("Alloc 006")]
		Alloc006,
		[GuiName("Alloc 007")]
		Alloc007,
		[GuiName("Alloc 008")]
		Alloc008,
		[GuiName("Alloc 009")]
		Alloc009,
		[GuiName("Alloc 010")]
		Alloc010,
		[GuiName("Alloc 011")]
		Alloc011,
		[GuiName("Alloc 012")]
		Alloc012,
		[GuiName("Alloc 013")]
		Alloc013,
		[GuiName("Alloc 014")]
		Alloc014,
		[GuiName("Alloc 015")]
		Alloc015,
		[GuiName("Alloc 016")]
		Alloc016,
        /// <summary>
        /// Each GuiName string puts a space after "Alloc" and pads the number to three digits,
        /// matching the member name. Here "Alloc 017" gives the display text for Alloc017, whose
        /// value is 17. Keep the string and the member number in step when editing an entry.
        /// </summary>
        [GuiName("Alloc 017")]
        Alloc017,
		[GuiName("Alloc 018")]
		Alloc018,
		[GuiName("Alloc 019")]
		Alloc019,
		[GuiName("Alloc 020")]
		Alloc020,
		[GuiName("Alloc 021")]
		Alloc021,
		[GuiName("Alloc 022")]
		Alloc022,
		[GuiName("Alloc 023")]
		Alloc023,
		[GuiName("Alloc 024")]
		Alloc024,
		[GuiName("Alloc 025")]
		Alloc025,
		[GuiName("Alloc 026")]
		Alloc026,
		[GuiName("Alloc 027")]
		Alloc027,
		[GuiName("Alloc 028")]
		Alloc028,
		[GuiName("Alloc 029")]
		Alloc029,
		[GuiName("Alloc 030")]
		Alloc030,
		[GuiName("Alloc 031")]
		Alloc031,
		[GuiName("Alloc 032")]
		Alloc032,
		[GuiName("Alloc 033")]
		Alloc033,
		[GuiName("Alloc 034")]
		Alloc034,
		[GuiName("Alloc 035")]
		Alloc035,
		[GuiName("Alloc 036")]
		Alloc036,
		[GuiName("Alloc 037")]
		Alloc037,
		[GuiName("Alloc 038")]
		Alloc038,
		[GuiName("Alloc 039")]
		Alloc039,
		[GuiName("Alloc 040")]
		Alloc040,
		[GuiName("Alloc 041")]
		Alloc041,
		[GuiName("Alloc 042")]
		Alloc042,
		[GuiName("Alloc 043")]
		Alloc043,
		[GuiName("Alloc 044")]
		Alloc044,
		[GuiName("Alloc 045")]
		Alloc045,
		[GuiName("Alloc 046")]
		Alloc046,
		[GuiName("Alloc 047")]
		Alloc047,
		[GuiName("Alloc 048")]
		Alloc048,
		[GuiName("Alloc 049")]
		Alloc049,
		[GuiName("Alloc 050")]
		Alloc050,
		[GuiName("Alloc 051")]
		Alloc051,
		[GuiName("Alloc 052")]
		Alloc052,
		[GuiName("Alloc 053")]
		Alloc053,
		[GuiName("Alloc 054")]
		Alloc054,
		[GuiName("Alloc 055")]
		Alloc055,
		[GuiName("Alloc 056")]
		Alloc056,
		[GuiName("Alloc 057")]
		Alloc057,
		[GuiName("Alloc 058")]
		Alloc058,
		[GuiName("Alloc 059")]
		Alloc059,
		[GuiName("Alloc 060")]
		Alloc060,
		[GuiName("Alloc 061")]
		Alloc061,
		[GuiName("Alloc 062")]
		Alloc062,
		[GuiName("Alloc 063")]
		Alloc063,
		[GuiName("Alloc 064")]
		Alloc064,
		[GuiName("Alloc 065")]
		Alloc065,
        [GuiName("Alloc 066")]
        Alloc066,
        [GuiName("Alloc 067")]
        Alloc067,
		[GuiName("Alloc 068")]
		Alloc068,
		[GuiName("Alloc 069")]
		Alloc069,
		[GuiName("Alloc 070")]
		Alloc070,
		[GuiName("Alloc 071")]
		Alloc071,
		[GuiName("Alloc 072")]
		Alloc072,
		[GuiName("Alloc 073")]
		Alloc073,
		[GuiName("Alloc 074")]
		Alloc074,
		[GuiName("Alloc 075")]
		Alloc075,
		[GuiName("Alloc 076")]
		Alloc076,
		[GuiName("Alloc 077")]
		Alloc077,
		[GuiName("Alloc 078")]
		Alloc078,
		[GuiName("Alloc 079")]
		Alloc079,
		[GuiName("Alloc 080")]
		Alloc080,
		[GuiName("Alloc 081")]
		Alloc081,
		[GuiName("Alloc 082")]
		Alloc082,
		[GuiName("Alloc 083")]
		Alloc083,
		[GuiName("Alloc 084")]
		Alloc084,
		[GuiName("Alloc 085")]
		Alloc085,
		[GuiName("Alloc 086")]
		Alloc086,
		[GuiName("Alloc 087")]
		Alloc087,
		[GuiName("Alloc 088")]
		Alloc088,
		[GuiName("Alloc 089")]
		Alloc089,
		[GuiName("Alloc 090")]
		Alloc090,
		[GuiName("Alloc 091")]
		Alloc091,
		[GuiName("Alloc 092")]
		Alloc092,
		[GuiName("Alloc 093")]
		Alloc093,
		[GuiName("Alloc 094")]
		Alloc094,
		[GuiName("Alloc 095")]
		Alloc095,
		[GuiName("Alloc 096")]
		Alloc096,
		[GuiName("Alloc 097")]
		Alloc097,
		[GuiName("Alloc 098")]
		Alloc098,
		[GuiName("Alloc 099")]
		Alloc099,
		[GuiName("Alloc 100")]
		Alloc100,
		[GuiName("Alloc 101")]
		Alloc101,
		[GuiName("Alloc 102")]
		Alloc102,
		[GuiName("Alloc 103")]
		Alloc103,
		[GuiName("Alloc 104")]
		Alloc104,
		[GuiName("Alloc 105")]
		Alloc105,
		[GuiName("Alloc 106")]
		Alloc106,
		[GuiName("Alloc 107")]
		Alloc107,
		[GuiName("Alloc 108")]
		Alloc108,
		[GuiName("Alloc 109")]
		Alloc109,
		[GuiName("Alloc 110")]
		Alloc110,
		[GuiName("Alloc 111")]
		Alloc111,
		[GuiName("Alloc 112")]
		Alloc112,
		[GuiName("Alloc 113")]
		Alloc113,
		[GuiName("Alloc 114")]
		Alloc114,
		[GuiName("Alloc 115")]
		Alloc115,
		[GuiName("Alloc 116")]
		Alloc116,
		[GuiName("Alloc 117")]
		Alloc117,
		[GuiName("Alloc 118")]
		Alloc118,
		[GuiName("Alloc 119")]
		Alloc119,
		[GuiName("Alloc 120")]
		Alloc120,
		[GuiName("Alloc 121")]
		Alloc121,
		[GuiName("Alloc 122")]
		Alloc122,
		[GuiName("Alloc 123")]
		Alloc123,
		[GuiName("Alloc 124")]
		Alloc124,
		[GuiName("Alloc 125")]
		Alloc125,
		[GuiName("Alloc 126")]
		Alloc126,
		[GuiName("Alloc 127")]
		Alloc127,
		[GuiName("Alloc 128")]
		Alloc128,
		[GuiName("Alloc 129")]
		Alloc129,
		[GuiName("Alloc 130")]
		Alloc130,
		[GuiName("Alloc 131")]
		Alloc131,
		[GuiName("Alloc 132")]
		Alloc132,
		[GuiName("Alloc 133")]
		Alloc133,
		[GuiName("Alloc 134")]
		Alloc134,
		[GuiName("Alloc 135")]
		Alloc135,
        /// <summary>
        /// The explicit 136 equals what implicit counting already gives (Alloc135 is 135, plus 1),
        /// so it changes no value. It re-anchors the sequence: members from here on keep their
        /// values even if an entry above is added or removed, while everything above would still
        /// shift.
        /// </summary>
        [GuiName("Alloc 136")]        
        Alloc136 = 136,
        [GuiName("Alloc 137")]        
        Alloc137,
        [GuiName("Alloc 138")]        
        Alloc138,
        [GuiName("Alloc 139")]        
        Alloc139,
        [GuiName("Alloc 140")]        
        Alloc140,
        [GuiName("Alloc 141")]        
        Alloc141,
        [GuiName("Alloc 142")]        
        Alloc142,
        [GuiName("Alloc 143")]        
        Alloc143,
        [GuiName("Alloc 144")]        
        Alloc144,
        [GuiName("Alloc 145")]        
        Alloc145,
        [GuiName("Alloc 146")]        
        Alloc146,
        [GuiName("Alloc 147")]        
        Alloc147,
        [GuiName("Alloc 148")]        
        Alloc148,
        [GuiName("Alloc 149")]        
        Alloc149,
        [GuiName("Alloc 150")]        
        Alloc150,
        /// <summary>
        /// Counting resumes from the 136 anchor, so Alloc151 is 151 and Alloc200 is 200 with no
        /// further initializers needed.
        /// </summary>
        [GuiName("Alloc 151")]
		Alloc151,
		[GuiName("Alloc 152")]
		Alloc152,
		[GuiName("Alloc 153")]
		Alloc153,
		[GuiName("Alloc 154")]
		Alloc154,
		[GuiName("Alloc 155")]
		Alloc155,
		[GuiName("Alloc 156")]
		Alloc156,
		[GuiName("Alloc 157")]
		Alloc157,
		[GuiName("Alloc 158")]
		Alloc158,
		[GuiName("Alloc 159")]
		Alloc159,
		[GuiName("Alloc 160")]
		Alloc160,
        [GuiName("Alloc 161")]
        Alloc161,
		[GuiName("Alloc 162")]
		Alloc162,
		[GuiName("Alloc 163")]
		Alloc163,
		[GuiName("Alloc 164")]
		Alloc164,
		[GuiName("Alloc 165")]
		Alloc165,
        [GuiName("Alloc 166")]
        Alloc166,
        [GuiName("Alloc 167")]
        Alloc167,
		[GuiName("Alloc 168")]
		Alloc168,
		[GuiName("Alloc 169")]
		Alloc169,
		[GuiName("Alloc 170")]
		Alloc170,
		[GuiName("Alloc 171")]
		Alloc171,
		[GuiName("Alloc 172")]
		Alloc172,
		[GuiName("Alloc 173")]
		Alloc173,
		[GuiName("Alloc 174")]
		Alloc174,
		[GuiName("Alloc 175")]
		Alloc175,
		[GuiName("Alloc 176")]
		Alloc176,
		[GuiName("Alloc 177")]
		Alloc177,
		[GuiName("Alloc 178")]
		Alloc178,
		[GuiName("Alloc 179")]
		Alloc179,
		[GuiName("Alloc 180")]
		Alloc180,
		[GuiName("Alloc 181")]
		Alloc181,
		[GuiName("Alloc 182")]
		Alloc182,
		[GuiName("Alloc 183")]
		Alloc183,
		[GuiName("Alloc 184")]
		Alloc184,
		[GuiName("Alloc 185")]
		Alloc185,
		[GuiName("Alloc 186")]
		Alloc186,
		[GuiName("Alloc 187")]
		Alloc187,
		[GuiName("Alloc 188")]
		Alloc188,
		[GuiName("Alloc 189")]
		Alloc189,
		[GuiName("Alloc 190")]
		Alloc190,
		[GuiName("Alloc 191")]
		Alloc191,
		[GuiName("Alloc 192")]
		Alloc192,
		[GuiName("Alloc 193")]
		Alloc193,
		[GuiName("Alloc 194")]
		Alloc194,
		[GuiName("Alloc 195")]
		Alloc195,
		[GuiName("Alloc 196")]
		Alloc196,
		[GuiName("Alloc 197")]
		Alloc197,
		[GuiName("Alloc 198")]
		Alloc198,
		[GuiName("Alloc 199")]
		Alloc199,
		[GuiName("Alloc 200")]
		Alloc200,
        [GuiName("Alloc 201")]
        Alloc201,
        [GuiName("Alloc 202")]
        Alloc202,
        [GuiName("Alloc 203")]
        Alloc203,
        [GuiName("Alloc 204")]
        Alloc204,
        [GuiName("Alloc 205")]
        Alloc205,
        [GuiName("Alloc 206")]
        Alloc206,
        [GuiName("Alloc 207")]
        Alloc207,
        [GuiName("Alloc 208")]
        Alloc208,
        [GuiName("Alloc 209")]
        Alloc209,
        [GuiName("Alloc 210")]
        Alloc210,
        [GuiName("Alloc 211")]
        Alloc211,
        [GuiName("Alloc 212")]
        Alloc212,
        [GuiName("Alloc 213")]
        Alloc213,
        [GuiName("Alloc 214")]
        Alloc214,
        [GuiName("Alloc 215")]
        Alloc215,
        [GuiName("Alloc 216")]
        Alloc216,
        [GuiName("Alloc 217")]
        Alloc217,
        [GuiName("Alloc 218")]
        Alloc218,
        [GuiName("Alloc 219")]
        Alloc219,
        [GuiName("Alloc 220")]
        Alloc220,
        [GuiName("Alloc 221")]
        Alloc221,
        [GuiName("Alloc 222")]
        Alloc222,
        [GuiName("Alloc 223")]
        Alloc223,
        [GuiName("Alloc 224")]
        Alloc224,
        [GuiName("Alloc 225")]
        Alloc225,
        [GuiName("Alloc 226")]
        Alloc226,
        [GuiName("Alloc 227")]
        Alloc227,
        [GuiName("Alloc 228")]
        Alloc228,
        [GuiName("Alloc 229")]
        Alloc229,
        [GuiName("Alloc 230")]
        Alloc230,
        [GuiName("Alloc 231")]
        Alloc231,
        [GuiName("Alloc 232")]
        Alloc232,
        [GuiName("Alloc 233")]
        Alloc233,
        [GuiName("Alloc 234")]
        Alloc234,
        [GuiName("Alloc 235")]
        Alloc235,
        [GuiName("Alloc 236")]
        Alloc236,
        [GuiName("Alloc 237")]
        Alloc237,
        [GuiName("Alloc 238")]
        Alloc238,
        [GuiName("Alloc 239")]
        Alloc239,
        [GuiName("Alloc 240")]
        Alloc240,
        [GuiName("Alloc 241")]
        Alloc241,
        [GuiName("Alloc 242")]
        Alloc242,
        [GuiName("Alloc 243")]
        Alloc243,
        [GuiName("Alloc 244")]
        Alloc244,
        [GuiName("Alloc 245")]
        Alloc245,
        [GuiName("Alloc 246")]
        Alloc246,
        [GuiName("Alloc 247")]
        Alloc247,
        [GuiName("Alloc 248")]
        Alloc248,
        [GuiName("Alloc 249")]
        Alloc249,
        /// <summary>
        /// Alloc250 is the highest value. A member appended after it without an initializer would
        /// get 251. Code that checks a slot number against this enum accepts exactly the range 1 to
        /// 250.
        /// </summary>
        [GuiName("Alloc 250")]
        Alloc250
    };
}
