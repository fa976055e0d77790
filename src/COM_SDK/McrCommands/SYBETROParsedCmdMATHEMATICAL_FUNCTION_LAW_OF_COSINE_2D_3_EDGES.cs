/*
 * Builds a command that computes the three inner angles of a triangle, in degrees, from its three
 * side lengths by emitting a macro script. InitInternal registers English and German texts and
 * declares three double inputs followed by three double outputs. PrepareMacroContent splices the
 * caller's variable names into the macro text and returns it as a custom command. Inside the
 * macro, a side equal to 0 ends the run early; otherwise each angle comes from the law of cosines
 * and is written to its own output variable.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMATHEMATICAL_FUNCTION_LAW_OF_COSINE_2D_3_EDGES : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "");
            // The German entries below mirror these invariant ones, and the macro header repeats
            // the same names and descriptions, so the two places must be kept in step.
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Determines the 3 inner angles of a triangle from edge lengths.");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", @"Length Edge 1");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", @"Length Edge 2");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", @"Length Edge 3");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc3", @"Angle 1");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc4", @"Angle 2");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc5", @"Angle 3");
            Resources.Add(new CultureInfo("de"), "menuLoc", "");
            Resources.Add(new CultureInfo("de"), "desc", @"Berechnung der drei inneren Winkel eines Dreiecks aus den drei Seitenlängen.");
            Resources.Add(new CultureInfo("de"), "paramDesc0", @"Seitenlänge 1");
            Resources.Add(new CultureInfo("de"), "paramDesc1", @"Seitenlänge 2");
            Resources.Add(new CultureInfo("de"), "paramDesc2", @"Seitenlänge 3");
            Resources.Add(new CultureInfo("de"), "paramDesc3", @"Winkel 1");
            Resources.Add(new CultureInfo("de"), "paramDesc4", @"Winkel 2");
            Resources.Add(new CultureInfo("de"), "paramDesc5", @"Winkel 3");
            CommandInfo = new CComCmdInfo("SYBETRO MCR MATHEMATICAL_FUNCTION LAW_OF_COSINE_2D 3_EDGES", Resources.Description);
            // Inputs take indices 0 to 2 and outputs take indices 3 to 5, and the macro reads args
            // by these same indices, so reordering the CreateParam calls would require changing
            // the args indices as well.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.Double);

            CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.Output, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(4), IMPluginLib.EParameterDirection.Output, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(5), IMPluginLib.EParameterDirection.Output, IMPluginLib.EParameterType.Double);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            
            // Each angle uses the side opposite to it, for example alpha = acos((b² + c² −
            // a²)/(2bc)), and is converted from radians with 180/$_PI. With sides 3, 4 and 5:
            // alpha = acos(32/40) ≈ 36.87, beta = acos(18/30) ≈ 53.13 and gamma = acos(0/24) = 90,
            // which sum to 180. The zero checks run before any angle is computed, so a zero side
            // never reaches the divisions by 2bc, 2ac or 2ab. The doubled braces around $alpha,
            // $beta and $gamma escape the interpolation, so the macro receives literal braces.
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MATHEMATICAL_FUNCTION LAW_OF_COSINE_2D 3_EDGES</Name>
#   <MenuLocation></MenuLocation>
#	<MenuLocation_de></MenuLocation_de>
#   <Description>Determines the 3 inner angles of a triangle from edge lengths.</Description>
#	<Description_de>Berechnung der drei inneren Winkel eines Dreiecks aus den drei Seitenlängen.</Description_de>
#    <Override>false</Override>
#	<Arguments>
#           <Arg desc=""Length Edge 1"" desc_de=""Seitenlänge 1"" dir=""IN"" type=""DBL"" />
#           <Arg desc=""Length Edge 2"" desc_de=""Seitenlänge 2"" dir=""IN"" type=""DBL"" />
#           <Arg desc=""Length Edge 3"" desc_de=""Seitenlänge 3"" dir=""IN"" type=""DBL"" />
#           <Arg desc=""Angle 1"" desc_de=""Winkel 1"" dir=""OUT"" type=""DBL"" />
#           <Arg desc=""Angle 2"" desc_de=""Winkel 2"" dir=""OUT"" type=""DBL"" />
#           <Arg desc=""Angle 3"" desc_de=""Winkel 3"" dir=""OUT"" type=""DBL"" />
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

#=================================================================
# Bestimmung der Dreiecksinnenwinkel über Kosinussatz. Eingabe-
# argument ist ein Array der drei Dreiecksseiten. Ausgabeargument
# ein Array aus den Dreiecksinnenwinkeln.
#=================================================================

DECLARE Vargin $#

#DECLARE Sides ${args[0].MsclVal.Name}

DECLARE a ${args[0].MsclVal.Name}
DECLARE b ${args[1].MsclVal.Name}
DECLARE c ${args[2].MsclVal.Name}

DECLARE alpha
DECLARE beta
DECLARE gamma

DECLARE Result

IF $a == ""0""
    MACRO PAUSE ( ""Hinweis"", ""Makro kann nur als Befehl genutzt werden"" )
    MACRO END ( ""No Error"" )
ENDIF

IF $b == ""0""
    MACRO PAUSE ( ""Hinweis"", ""Makro kann nur als Befehl genutzt werden"" )
    MACRO END ( ""No Error"" )
ENDIF

IF $c == ""0""
    MACRO PAUSE ( ""Hinweis"", ""Makro kann nur als Befehl genutzt werden"" )
    MACRO END ( ""No Error"" )
ENDIF

# alpha
SET alpha EXPR ( acos( ($b*$b + $c*$c - $a*$a)/(2*$b*$c) ) * 180 / $_PI )
# beta
SET beta EXPR ( acos( ($a*$a + $c*$c - $b*$b)/(2*$a*$c) ) * 180 / $_PI )
# gamma
SET gamma EXPR ( acos( ($b*$b + $a*$a - $c*$c)/(2*$b*$a) ) * 180 / $_PI )

SET Result {{$alpha, $beta, $gamma}}

SET {args[3].MsclVal.Name} $alpha 
SET {args[4].MsclVal.Name} $beta 
SET {args[5].MsclVal.Name} $gamma 
";
            // Only alpha, beta and gamma reach the caller, each through its own output argument;
            // the list held in Result stays inside the macro.
            return Command.Custom(_macroContent, false);
        }
    }
}
