/*
 * Builds MSCL commands from a tree of nested static classes whose names are the command's tokens,
 * so each wrapper only names its own class and passes its arguments. Tokens turns the nested
 * type's full name into the command name, and Cmd hands that name and the arguments to Command.Of,
 * which writes the argument list and declares any MVar argument. ICMD commands go to the plug-in's
 * command centre, WCMD commands to the workspace manager's. Create methods only build a Command;
 * Execute methods also run it with default options and return whether it succeeded.
 */
using System;
using System.Linq;
using SYBETRO.Tools.Math;

namespace MsclEngine
{
    /// <summary>
    /// MSCL commands of the plug-in's host (inspector or modeler) as a tree of their tokens:
    /// <c>ICMD.TREEVIEW.REFRESH.Create("On")</c> is <c>TREEVIEW REFRESH ( "On" )</c>.
    /// </summary>
    public static class ICMD
    {
        /// <summary>The command named by the nested class <paramref name="node"/>, e.g. ICMD+TREEVIEW+REFRESH.</summary>
        private static Command Cmd(Type node, params object[] args) => Command.Of(Tokens(node), false, args);

        /// <summary>
        /// The full name of a nested type joins its enclosing types with '+', so
        /// MsclEngine.ICMD+TREEVIEW+REFRESH splits into three parts. The first part, the namespace
        /// and outer class, is skipped, and the rest give TREEVIEW REFRESH. A class that is not
        /// nested yields an empty name.
        /// </summary>
        internal static string Tokens(Type node) => string.Join(" ", node.FullName.Split('+').Skip(1));

        /// <summary>
        /// Runs in the plug-in's command centre; Command.MacroEcho derives the name MACRO ECHO from
        /// its own method name.
        /// </summary>
        public static Command MacroEcho(string str) => Command.MacroEcho(str);

        public static Command Custom(string text) => Command.Custom(text);

        public static class EDIT
        {
            public static class OBJECT
            {
                public static class DELETE
                {
                    public static Command Create() => Cmd(typeof(DELETE));
                }
            }
        }

        public static class FEATURE
        {
            public static class PRIMITIVE
            {
                public static class CIRCLE
                {
                    public static class CREATE
                    {
                        public static Command Create(Vec3D vec3D0, Vec3D vec3D1, double dVal, string str0, string str1) => Cmd(typeof(CREATE), vec3D0, vec3D1, dVal, str0, str1);
                    }
                }

                public static class SLOT
                {
                    public static class CREATE
                    {
                        public static bool Execute(Vec3D vec3D0, Vec3D vec3D1, Vec3D vec3D2, double dVal0, double dVal1, string str0, string str1) => Cmd(typeof(CREATE), vec3D0, vec3D1, vec3D2, dVal0, dVal1, str0, str1).Execute();
                    }
                }
            }
        }

        public static class MEASURE
        {
            public static class OBJECT
            {
                public static class OPTIONS
                {
                    public static class MEASUREMENT_METHOD
                    {
                        public static class GET
                        {
                            /// <summary>
                            /// The out variable is created before the command is built, so
                            /// Command.Of declares it and writes it by name. It holds the host's
                            /// value only after the returned command has executed.
                            /// </summary>
                            public static Command Create(out MString mStr) => Cmd(typeof(GET), mStr = new MString());

                            public static bool Execute(out MString mStr) => Create(out mStr).Execute();
                        }
                    }
                }
            }
        }

        public static class TREEVIEW
        {
            public static class FEATURE
            {
                public static class SELECT
                {
                    public static class ALL
                    {
                        public static Command Create() => Cmd(typeof(ALL));
                    }
                }
            }

            public static class PRIMITIVE
            {
                public static class SLOT
                {
                    public static class PROPERTIES
                    {
                        public static class LENGTH_ORIENTATION
                        {
                            public static bool Execute(Vec3D vec3D, string str) => Cmd(typeof(LENGTH_ORIENTATION), vec3D, str).Execute();

                            public static class GET
                            {
                                /// <summary>
                                /// As with the MString getters, the MDblList is declared and holds
                                /// the host's values once Execute returns.
                                /// </summary>
                                public static bool Execute(out MDblList mDblList, string str) => Cmd(typeof(GET), mDblList = new MDblList(), str).Execute();
                            }
                        }
                    }
                }
            }

            public static class REFRESH
            {
                public static Command Create(string str) => Cmd(typeof(REFRESH), str);
            }
        }

        public static class WINDOW
        {
            public static class REFRESH
            {
                public static Command Create(string str0, string str1, string str2) => Cmd(typeof(REFRESH), str0, str1, str2);
            }
        }
    }

    /// <summary>
    /// MSCL commands of the workspace manager as a tree of their tokens:
    /// <c>WCMD.CONFIG.LANGUAGE.GET.Create(out v)</c> is <c>CONFIG LANGUAGE GET ( v )</c>.
    /// </summary>
    public static class WCMD
    {
        /// <summary>
        /// Shares ICMD.Tokens; the skipped first part is MsclEngine.WCMD here, so CONFIG LANGUAGE
        /// GET carries no WCMD prefix.
        /// </summary>
        private static Command Cmd(Type node, params object[] args) => Command.Of(ICMD.Tokens(node), true, args);

        /// <summary>
        /// Same MACRO ECHO text as ICMD.MacroEcho, but built with workspace true, so the workspace
        /// manager's centre echoes it.
        /// </summary>
        public static Command MacroEcho(string str) => Command.Of("MACRO ECHO", true, str);

        public static class CONFIG
        {
            public static class LANGUAGE
            {
                public static class GET
                {
                    public static Command Create(out MString mStr) => Cmd(typeof(GET), mStr = new MString());
                }
            }
        }
    }
}
