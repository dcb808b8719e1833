// Stand-in for the host platform's data model: RecalledEventArgs (BriroDor.Serialize), sent after a state
// recall; it tells how the recalled file's version compares with the current one.
using System;

namespace BriroDor.Serialize
{
    public class RecalledEventArgs : EventArgs
    {
        public enum CompareVersionType
        {
            SameAsCurrentVersion,
            OlderThanCurrentVersion,
            NewerThanCurrentVersion,
        }

        public RecalledEventArgs(string recalledVersion, string currentVersion)
        {
            RecalledVersion = recalledVersion; CurrentVersion = currentVersion;
        }

        public string RecalledVersion { get; }
        public string CurrentVersion { get; }

        public CompareVersionType CompareVersion(string version)
        {
            int c = CompareVersions(RecalledVersion, version);
            return c < 0 ? CompareVersionType.OlderThanCurrentVersion : c > 0 ? CompareVersionType.NewerThanCurrentVersion : CompareVersionType.SameAsCurrentVersion;
        }

        static int CompareVersions(string a, string b)
        {
            var pa = (a ?? "").Split('.'); var pb = (b ?? "").Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                string x = i < pa.Length ? pa[i] : "", y = i < pb.Length ? pb[i] : "";
                int c = int.TryParse(x, out var nx) && int.TryParse(y, out var ny) ? nx.CompareTo(ny) : string.CompareOrdinal(x, y);
                if (c != 0) return c;
            }
            return 0;
        }
    }
}
