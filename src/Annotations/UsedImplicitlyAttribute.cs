using System;

namespace SyvoZo.Annotations
{
    /// <summary>Marks a member used without a visible reference (by the debugger, by reflection).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
