// Stand-in for the host platform's command (SCPI) and UI layer: DisableGroup (Keysight.Ccl.Api).
using System;
using System.Collections.Generic;
using Keysight.Ccl.Api.UI;

namespace Keysight.Ccl.Api
{
    // Choices of enum settings that are refused, for the reason given, while the group is disabled.
    public class DisableGroup
    {
        public class Member
        {
            internal Member(EnumDataElement element, Enum value) { Element = element; Value = value; }
            internal EnumDataElement Element { get; }
            internal Enum Value { get; }
        }

        private readonly List<Member> _members = new List<Member>();
        private bool _disabled;

        public DisableGroup(object reason) { Reason = reason; }
        public object Reason { get; }

        public void Add(Member member)
        {
            _members.Add(member);
            if (_disabled) member.Element.Disable(member.Value, this);
        }

        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                _disabled = value;
                foreach (var member in _members)
                    if (value) member.Element.Disable(member.Value, this); else member.Element.Enable(member.Value, this);
            }
        }
    }
}
