/*
 * Registers a twenty-five-parameter test command and generates a macro that echoes, logs and
 * assigns those parameters. InitInternal first fills an invariant-culture and a German resource
 * table. It then creates nine required inputs, seven outputs, six inputs with defaults and three
 * inputs limited to value lists, in that order. PrepareMacroContent later builds the macro text by
 * splicing each argument's variable name into a header and body, indexing args 0 through 24 in
 * that same order. The header inside the text restates the descriptions, types and defaults
 * registered in InitInternal, so an edit on one side has to be mirrored on the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SYBETRO.PW;
using SYBETRO.Tools;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Its parameter list covers int, double and string values, alone and as arrays, in both
    /// directions, with and without defaults or allowed-value lists. Loading depends on ShouldLoad
    /// at the bottom.
    /// </summary>
    public class SYBETROParsedCmd_TestMacroParsingBuildtime : BuildtimeCommand
    {
        /// <summary>
        /// Resources must be assigned before CommandInfo is built, because the command description
        /// and every parameter description are read back from Resources by key or index in the
        /// statements that follow.
        /// </summary>
        protected override void InitInternal()
        {
            // Each paramDescN key pairs with the parameter made by the Nth CreateParam call, and
            // its text starts with N+1, the number the macro header and echo labels use. For
            // example, paramDesc4 reads "5 - ...", becomes args[4] and is echoed as Arg5. The
            // German block lists paramDesc0 to 8 and 16 to 24 but none of paramDesc9 to 15, the
            // output parameters.
            this.Resources = new CommandResources
            {
                // default (invariant culture) resources
                {
                    CultureInfo.InvariantCulture, @"menuLoc", @"Pelrebex-3d macros\TEST_EN BUILDTIME"
                },
                {
                    CultureInfo.InvariantCulture, @"desc", @"DESC_EN"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc0", @"1 - TEST INT0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc1", @"2 - TEST INT1"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc2", @"3 - TEST DBL1"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc3", @"4 - TEST DBL2"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc4", @"5 - TEST STRING1 - path to file"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc5", @"6 - TEST STRING2"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc6", @"7 - TEST INT_ARR"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc7", @"8 - TEST DBL_ARR"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc8", @"9 - TEST STR_ARR"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc9", @"10 - TEST OUT INT0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc10", @"11 - TEST OUT DOUBLE0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc11", @"12 - TEST OUT STRING0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc12", @"13 - TEST OUT INT_ARR0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc13", @"14 - TEST OUT DOUBLE_ARR0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc14", @"15 - TEST OUT STRING_ARR0"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc15", @"16 - TEST OUT STRING_ARR1"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc16", @"17 - TEST INT_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc17", @"18 - TEST DBL_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc18", @"19 - TEST STR_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc19", @"20 - TEST INT_ARR_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc20", @"21 - TEST DBL_ARR_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc21", @"22 - TEST STR_ARR_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc22", @"23 - TEST INT_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc23", @"24 - TEST DBL_DEF"
                },
                {
                    CultureInfo.InvariantCulture, @"paramDesc24", @"25 - TEST STR_DEF"
                },

                            // de-DE resources
                {
                    new CultureInfo("de"), @"menuLoc", @"Pelrebex-3d Makros\TEST_DE BUILDTIME"
                },
                {
                    new CultureInfo("de"), @"desc", @"TEST_DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc0", @"TEST INT1 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc1", @"TEST INT2 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc2", @"TEST DBL1 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc3", @"TEST DBL2 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc4", @"TEST STRING1 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc5", @"TEST STRING2 DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc6", @"TEST INT_ARR DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc7", @"TEST DBL_ARR DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc8", @"TEST STR_ARR DE"
                },

                {
                    new CultureInfo("de"), @"paramDesc16", @"TEST INT_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc17", @"TEST DBL_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc18", @"TEST STR_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc19", @"TEST INT_ARR_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc20", @"TEST DBL_ARR_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc21", @"TEST STR_ARR_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc22", @"TEST INT_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc23", @"TEST DBL_DEF DE"
                },
                {
                    new CultureInfo("de"), @"paramDesc24", @"TEST STR_DEF DE"
                }
            };


            // The engine registers the command under this name. The macro header gives it the same
            // name without the leading SYBETRO MCR words.
            this.CommandInfo = new CComCmdInfo("SYBETRO MCR TEST_MACRO_PARSING BUILDTIME", Resources.Description);
            // Indices 0 to 8 are required inputs: two ints, two doubles, two strings, then one
            // array of each kind. The header spells the two ints INT and INTEGER, the doubles DBL
            // and DOUBLE and the strings STRING and STR. Both members of each pair are still
            // registered here with the same EPT type.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.EPD_IN, EParameterType.EPT_INT);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.EPD_IN, EParameterType.EPT_INT);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.EPD_IN, EParameterType.EPT_DBL);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.EPD_IN, EParameterType.EPT_DBL);
            // Index 4 is the file path. The macro body declares it as fileName and appends every
            // logged line to it.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.EPD_IN, EParameterType.EPT_STR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(5), EParameterDirection.EPD_IN, EParameterType.EPT_STR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(6), EParameterDirection.EPD_IN, EParameterType.EPT_INT_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(7), EParameterDirection.EPD_IN, EParameterType.EPT_DBL_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(8), EParameterDirection.EPD_IN, EParameterType.EPT_STR_ARR);

            // Indices 9 to 15 are outputs without defaults. Indices 14 and 15 are both string
            // arrays; the macro fills 14 from an input array and 15 from a literal brace list. The
            // macro body assigns each output with SET, naming the variable without a $ prefix.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(9), EParameterDirection.EPD_OUT, EParameterType.EPT_INT);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(10), EParameterDirection.EPD_OUT, EParameterType.EPT_DBL);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(11), EParameterDirection.EPD_OUT, EParameterType.EPT_STR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(12), EParameterDirection.EPD_OUT, EParameterType.EPT_INT_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(13), EParameterDirection.EPD_OUT, EParameterType.EPT_DBL_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(14), EParameterDirection.EPD_OUT, EParameterType.EPT_STR_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(15), EParameterDirection.EPD_OUT, EParameterType.EPT_STR_ARR);

            // Indices 16 to 21 are optional inputs with default values. They are the header's
            // optional="true" entries numbered 17 to 22.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(16),
                EParameterDirection.EPD_IN, EParameterType.EPT_INT).IntDefaultValue = 666;
            // 0.00123 is the same number the header writes as 123e-5.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(17),  EParameterDirection.EPD_IN, EParameterType.EPT_DBL).DoubleDefaultValue = 0.00123;
            this.CommandInfo.CreateParam(Resources.GetParamDescription(18), EParameterDirection.EPD_IN, EParameterType.EPT_STR).StringDefaultValue = @"some default string";
            // Each array parameter here gets a single scalar default through the scalar-typed
            // property: 10, 3.14 and "emptyArray" for indices 19, 20 and 21. These match the
            // header's default_value attributes.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(19),  EParameterDirection.EPD_IN, EParameterType.EPT_INT_ARR).IntDefaultValue = 10;
            this.CommandInfo.CreateParam(Resources.GetParamDescription(20), EParameterDirection.EPD_IN, EParameterType.EPT_DBL_ARR).DoubleDefaultValue = 3.14;
            this.CommandInfo.CreateParam(Resources.GetParamDescription(21),  EParameterDirection.EPD_IN, EParameterType.EPT_STR_ARR).StringDefaultValue = @"emptyArray";

            // Indices 22 to 24 also carry a comma-separated list of allowed values, matching the
            // header's values attribute. Each default set afterwards is one of the listed values;
            // here 666 is the first of 666, 777 and 888.
            CComCmdParamInfo p17 = this.CommandInfo.CreateParam(Resources.GetParamDescription(22), EParameterDirection.EPD_IN, EParameterType.EPT_INT);
            p17.ValuesSet("666,777,888");
            p17.IntDefaultValue = 666;

            CComCmdParamInfo p18 = this.CommandInfo.CreateParam(Resources.GetParamDescription(23), EParameterDirection.EPD_IN, EParameterType.EPT_DBL);
            // The default of 300000000 set next equals 3e8, the first entry in this list and the
            // default_value written in the header.
            p18.ValuesSet("3e8,3.14");
            p18.DoubleDefaultValue = 300000000;

            // The default string is the first of the two listed values, "some default string" and
            // "empty".
            CComCmdParamInfo p19 = this.CommandInfo.CreateParam(Resources.GetParamDescription(24), EParameterDirection.EPD_IN, EParameterType.EPT_STR);
            p19.ValuesSet("some default string,empty");
            p19.StringDefaultValue = "some default string";

            // The menu path is the engine's command-menu prefix followed directly by the menuLoc
            // resource. No separator is inserted here, so any separator has to come from the
            // prefix itself.
            this.CommandInfo.MenuLocationSet($"{Mscl.CmdMenuPrefix}{Resources.MenuLocation}");
        }

        /// <summary>
        /// The text includes only each argument's variable name, never its value, so the generated
        /// macro refers to the arguments as macro variables. It reads args[0] through args[24], so
        /// it needs all twenty-five entries. Each run appends seventeen lines to the file: the
        /// names of args 0 to 3, 5 to 8 and 16 to 24.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // With $@ the string is both interpolated and verbatim: "" yields one quote, {x}
            // inserts a value, and {{ and }} yield literal braces. A $ written just before a brace
            // stays literal. So if args[0].MsclVal.Name is v1, the first echo becomes MACRO ECHO (
            // "Arg1: $v1" ). The SET lines have no $, so a name v10 gives SET v10 $out_int. The
            // args[15] line emits { ${_dollar}, $_dollar, "some string with spaces", ... } with
            // its braces intact.
            _macroContent = $@"
#=======================================================
# ---- InnovMetric Software Inc.
# ---- Module        :    PolyWorks|Inspector
# ---- Version       :    2018 IR3.1
# ---- Date          :    Montag, 27. August 2018
# ---- Copyright     :    Pelrebex-3d AG (XY)
#-------------------------------------------------------

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>TEST_MACRO_PARSING BUILDTIME</Name>
#	<MenuLocation>Pelrebex-3d macros\TEST_EN BUILDTIME</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\TEST_DE BUILDTIME</MenuLocation_de>
#   <Description>DESC_EN</Description>
#   <Description_de>TEST_DE</Description_de>
#	<Arguments>
#     <Arg desc=""1 - TEST INT0"" desc_de=""TEST INT1 DE"" optional=""false"" dir=""IN"" type=""INT""/>
#     <Arg desc=""2 - TEST INT1"" desc_de=""TEST INT2 DE"" optional=""false"" dir=""IN"" type=""INTEGER""/>
#     <Arg desc=""3 - TEST DBL1"" desc_de=""TEST DBL1 DE"" optional=""false"" dir=""IN"" type=""DBL""/>
#     <Arg desc=""4 - TEST DBL2"" desc_de=""TEST DBL2 DE"" optional=""false"" dir=""IN"" type=""DOUBLE""/>
#     <Arg desc=""5 - TEST STRING1 - path to file"" desc_de=""TEST STRING1 DE"" optional=""false"" dir=""IN"" type=""STRING""/>
#     <Arg desc=""6 - TEST STRING2"" desc_de=""TEST STRING2 DE"" optional=""false"" dir=""IN"" type=""STR""/>
#     <Arg desc=""7 - TEST INT_ARR"" desc_de=""TEST INT_ARR DE"" optional=""false"" dir=""IN"" type=""INT_ARR""/>
#     <Arg desc=""8 - TEST DBL_ARR"" desc_de=""TEST DBL_ARR DE"" optional=""false"" dir=""IN"" type=""DBL_ARR""/>
#     <Arg desc=""9 - TEST STR_ARR"" desc_de=""TEST STR_ARR DE"" optional=""false"" dir=""IN"" type=""STR_ARR""/>

#     <Arg desc=""10 - TEST OUT INT0"" optional=""false"" dir=""OUT"" type=""INT""/>
#     <Arg desc=""11 - TEST OUT DOUBLE0"" optional=""false"" dir=""OUT"" type=""DOUBLE""/>
#     <Arg desc=""12 - TEST OUT STRING0"" optional=""false"" dir=""OUT"" type=""STRING""/>
#     <Arg desc=""13 - TEST OUT INT_ARR0"" optional=""false"" dir=""OUT"" type=""INT_ARR""/>
#     <Arg desc=""14 - TEST OUT DOUBLE_ARR0"" optional=""false"" dir=""OUT"" type=""DBL_ARR""/>
#     <Arg desc=""15 - TEST OUT STRING_ARR0"" optional=""false"" dir=""OUT"" type=""STRING_ARR""/>
#     <Arg desc=""16 - TEST OUT STRING_ARR1"" optional=""false"" dir=""OUT"" type=""STRING_ARR""/>

#     <Arg desc=""17 - TEST INT_DEF"" desc_de=""TEST INT_DEF DE"" optional=""true"" dir=""IN"" type=""INT"" default_value=""666""/>
#     <Arg desc=""18 - TEST DBL_DEF"" desc_de=""TEST DBL_DEF DE"" optional=""true"" dir=""IN"" type=""DBL"" default_value=""123e-5""/>
#     <Arg desc=""19 - TEST STR_DEF"" desc_de=""TEST STR_DEF DE"" optional=""true"" dir=""IN"" type=""STR"" default_value=""some default string""/>
#     <Arg desc=""20 - TEST INT_ARR_DEF"" desc_de=""TEST INT_ARR_DEF DE"" optional=""true"" dir=""IN"" type=""INT_ARR"" default_value=""10""/>
#     <Arg desc=""21 - TEST DBL_ARR_DEF"" desc_de=""TEST DBL_ARR_DEF DE"" optional=""true"" dir=""IN"" type=""DBL_ARR"" default_value=""3.14""/>
#     <Arg desc=""22 - TEST STR_ARR_DEF"" desc_de=""TEST STR_ARR_DEF DE"" optional=""true"" dir=""IN"" type=""STR_ARR"" default_value=""emptyArray""/>
#     <Arg desc=""23 - TEST INT_DEF"" desc_de=""TEST INT_DEF DE"" optional=""true"" dir=""IN"" type=""INT"" default_value=""666"" values=""666,777,888""/>
#     <Arg desc=""24 - TEST DBL_DEF"" desc_de=""TEST DBL_DEF DE"" optional=""true"" dir=""IN"" type=""DBL"" default_value=""3e8"" values=""3e8,3.14""/>
#     <Arg desc=""25 - TEST STR_DEF"" desc_de=""TEST STR_DEF DE"" optional=""true"" dir=""IN"" type=""STR"" default_value=""some default string"" values=""some default string,empty""/>

#	</Arguments>
# </MsclCommandInfo>
##############################################################################

MACRO ECHO ( ""Arg1: ${args[0].MsclVal.Name}"" )
MACRO ECHO ( ""Arg2: ${args[1].MsclVal.Name}"" )
MACRO ECHO ( ""Arg3: ${args[2].MsclVal.Name}"" )
MACRO ECHO ( ""Arg4: ${args[3].MsclVal.Name}"" )
MACRO ECHO ( ""Arg5: ${args[4].MsclVal.Name}"" )
MACRO ECHO ( ""Arg6: ${args[5].MsclVal.Name}"" )

MACRO ECHO ( ""Arg7:"" )
MACRO ECHO ( ${args[6].MsclVal.Name} )
MACRO ECHO ( ""Arg8:"" )
MACRO ECHO ( ${args[7].MsclVal.Name} )
MACRO ECHO ( ""Arg9:"" )
MACRO ECHO ( ${args[8].MsclVal.Name} )

MACRO ECHO ( ""Arg10:"" )
MACRO ECHO (${args[9].MsclVal.Name})
MACRO ECHO ( ""Arg11:"" )
MACRO ECHO (${args[10].MsclVal.Name})
MACRO ECHO ( ""Arg12:"" )
MACRO ECHO (${args[11].MsclVal.Name})

MACRO ECHO ( ""Arg13:"" )
MACRO ECHO ( ${args[12].MsclVal.Name} )
MACRO ECHO ( ""Arg14:"" )
MACRO ECHO ( ${args[13].MsclVal.Name} )
MACRO ECHO ( ""Arg15:"" )
MACRO ECHO ( ${args[14].MsclVal.Name} )
MACRO ECHO ( ""Arg16:"" )
MACRO ECHO ( ${args[15].MsclVal.Name} )
MACRO ECHO ( ""Arg17:"" )
MACRO ECHO ( ${args[16].MsclVal.Name} )
MACRO ECHO ( ""Arg18:"" )
MACRO ECHO ( ${args[17].MsclVal.Name} )
MACRO ECHO ( ""Arg19:"" )
MACRO ECHO ( ${args[18].MsclVal.Name} )
MACRO ECHO ( ""Arg20:"" )
MACRO ECHO ( ${args[19].MsclVal.Name} )
MACRO ECHO ( ""Arg21:"" )
MACRO ECHO ( ${args[20].MsclVal.Name} )
MACRO ECHO ( ""Arg22:"" )
MACRO ECHO ( ${args[21].MsclVal.Name} )
MACRO ECHO ( ""Arg23:"" )
MACRO ECHO ( ${args[22].MsclVal.Name} )
MACRO ECHO ( ""Arg24:"" )
MACRO ECHO ( ${args[23].MsclVal.Name} )
MACRO ECHO ( ""Arg25:"" )
MACRO ECHO ( ${args[24].MsclVal.Name} )

DECLARE fileName ${args[4].MsclVal.Name}

DATA_FILE APPEND LINE ( $fileName, ${args[0].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[1].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[2].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[3].MsclVal.Name} )
# we are sending here output path which can change, so dont output it
#DATA_FILE APPEND LINE ( $fileName, ${args[4].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[5].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[6].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[7].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[8].MsclVal.Name} )

DECLARE out_int ${args[16].MsclVal.Name}
DECLARE out_dbl ${args[17].MsclVal.Name}
DECLARE out_string ${args[18].MsclVal.Name}
DECLARE out_int_arr ${args[6].MsclVal.Name}
DECLARE out_dbl_arr ${args[7].MsclVal.Name}
DECLARE out_string_arr ${args[8].MsclVal.Name}

SET {args[9].MsclVal.Name} $out_int 
SET {args[10].MsclVal.Name} $out_dbl 
SET {args[11].MsclVal.Name} $out_string 
SET {args[12].MsclVal.Name} $out_int_arr 
SET {args[13].MsclVal.Name} $out_dbl_arr 
SET {args[14].MsclVal.Name} $out_string_arr 
# argument should be here as is, regex test within T4 text template
SET {args[15].MsclVal.Name} {{ ${{_dollar}}, $_dollar, ""some string with spaces"", ${{_dollar}}, ""${{_dollar}} dollar and TEXT"", $_PI, $_QUOTES }} 

DATA_FILE APPEND LINE ( $fileName, ${args[16].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[17].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[18].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[19].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[20].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[21].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[22].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[23].MsclVal.Name} )
DATA_FILE APPEND LINE ( $fileName, ${args[24].MsclVal.Name} )";

            // The text is stored in the base-class field _macroContent before being passed on, so
            // the same string stays reachable on the instance after this call returns.
            return Command.Custom(_macroContent, false);
        }

        /// <summary>
        /// Set once per instance from the regression-test flag, so this command also loads only
        /// while that mode is on.
        /// </summary>
        public override bool ShouldLoad { get; protected set; } = (bool)CPolyWorksBase.EnableRegTestMode;
    }
}
