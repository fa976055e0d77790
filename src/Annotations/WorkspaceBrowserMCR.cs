/*
 * Two bit-flag enums whose single members are distinct powers of two, so they combine by OR; the
 * first enum's Default is 1|2|4, that is 7.
 */
using System;

namespace SyvoZo.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,

        Assign = 2,

        InstantiatedWithFixedConstructorSignature = 4,

        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,

        Members = 2,

        WithMembers = Itself | Members
    }
}
