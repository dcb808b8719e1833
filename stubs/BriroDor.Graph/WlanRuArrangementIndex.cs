// Stand-in for the host platform's graphs and drawing engine: WlanRuArrangementIndex (BriroDor.Graph).
namespace BriroDor.Graph
{
    public enum WlanRuArrangementIndex
    {
        AXRU_stdRu26,
        AXRU_stdRu1992,
        AXRU_stdRu996,
        AXRU_stdRu484,
        AXRU_stdRu,
        AXRU_26x2_106x2,
        AXRU_26_52x2_26_52x3,
        AXRU_26_52x2_26_52x2,
        AXRU_26_52x2_26x2_52,
        AXRU_26_52x2_26x3,
        AXRU_26x2_52x3_106,
        AXRU_26x3_52x2_106,
        AXRU_26x3_106x2,
        AXRU_26x5_106,
        AXRU_26x2_52x2_26_52x3,
        AXRU_26x2_52x2_26_52x2,
        AXRU_26x2_52x2_26x2_52,
        AXRU_26x2_52x2_26x3,
        AXRU_26x3_52_26x2_52x3,
        AXRU_26x3_52_26x2_52x2,
        AXRU_26x3_52_26x3_52,
        AXRU_26x3_52_26_52x3,
        AXRU_26x4_52_26_52x3,
        AXRU_26x4_52_26_52x2,
        AXRU_26x4_52_26x2_52,
        AXRU_26x4_52_26x3,
        AXRU_26x5_52_26_52,
        AXRU_26x5_52_26x2,
        AXRU_26x7_52,
        AXRU_26x9,
    }
}
