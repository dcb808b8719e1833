// Stand-in for the host platform's data model: TestLimit (Keysight.SA.Data), the settings of a VSA
// limit test line: its reference, drawing style and pass/fail rule.
namespace Keysight.SA.Data
{
    public class TestLimit
    {
        public enum FailIcon { AbsCross }
        public enum FailWhen { FailIfAbove }
        public enum LineStyle { SolidHA }
        public enum UserRef { FullWidth }
        public enum YRef { LiteralY, CurrTrace }
    }
}
