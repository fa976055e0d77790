using System;
using System.Text.RegularExpressions;
using MsclEngine;

namespace SYBETRO.Expressions
{
    /// <summary>
    /// SYBETRO expressions: text with tokens <c>{Provider:Argument}</c>, e.g.
    /// <c>{SYBETRO.DateTime:yyyyMMdd_HHmmss}_{MSCL.PiecePropStd:Piece Name}</c>. SYBETRO tokens are
    /// resolved by the plug-in, MSCL tokens by asking PolyWorks; unknown tokens stay as they are.
    /// </summary>
    public static class Expression
    {
        private static readonly Regex Token = new Regex(@"\{(?<provider>\w+\.\w+)(:(?<arg>[^{}]*))?\}");

        public static string ResolveExpressions(string expression)
        {
            return Token.Replace(expression ?? "", m => Resolve(m.Groups["provider"].Value, m.Groups["arg"].Value) ?? m.Value);
        }

        private static string Resolve(string provider, string arg)
        {
            switch (provider)
            {
                case "SYBETRO.DateTime":
                    return DateTime.Now.ToString(arg);
                case "MSCL.PiecePropStd":
                    var value = new MString();
                    var cmd = new Command();
                    cmd.Declare(value);
                    cmd.Append(Command.Custom($"PIECE PROPERTIES STANDARD GET ( , {MsclText.Literal(arg)}, {value.Name} )"));
                    return cmd.Execute() ? value.Value : null;
                default:
                    return null;
            }
        }
    }
}
