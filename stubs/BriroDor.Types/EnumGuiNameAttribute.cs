// Stand-in for the host platform's data model: EnumGuiNameAttribute (BriroDor.Types).
using System.Collections.Generic;
namespace BriroDor.Types
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    public class EnumGuiNameAttribute : System.Attribute
    {
        public string Name { get; }
        public string Max4LineGuiName { get; set; }
        public string Max6LineGuiName { get; set; }
        public List<KeyValuePair<UIUsage, string>> Labels { get; } = new List<KeyValuePair<UIUsage, string>>();
        public EnumGuiNameAttribute(string name) { Name = name; Labels.Add(new KeyValuePair<UIUsage, string>(UIUsage.All, name)); }
        public EnumGuiNameAttribute(params string[] names) { Name = names.Length > 0 ? names[0] : null; foreach (var n in names) if (n != null) Labels.Add(new KeyValuePair<UIUsage, string>(UIUsage.All, n)); }
        public EnumGuiNameAttribute(UIUsage usage, string name, params object[] more)
        {
            Name = name;
            Labels.Add(new KeyValuePair<UIUsage, string>(usage, name));
            for (int i = 0; i + 1 < more.Length; i += 2) Labels.Add(new KeyValuePair<UIUsage, string>((UIUsage)more[i], (string)more[i + 1]));
        }
    }
}
