/*
 * Builds a command that solves a right triangle for one missing side by emitting a macro script.
 * InitInternal registers English and German texts and declares the two legs and the hypotenuse as
 * string inputs, plus one double output. PrepareMacroContent splices the caller's variable names
 * into the macro text and returns it as a custom command. The caller marks the unknown side with
 * the string "x", the macro ends early if any side is 0, and the computed length is written to the
 * output variable.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{      
    public class SYBETROParsedCmdMATHEMATICAL_FUNCTION_PYTHAGORAS_2D : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "");
            // The German entries mirror these invariant ones, and the macro header repeats the
            // descriptions and the argument types, including STRING for the inputs, so edits
            // belong in both places.
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Determines the edge lengths of a rectangular triangle. The edge to be determined is setted ""x""");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", @"Cathetus 1");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", @"Cathetus 2");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", @"Hypotenus");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc3", @"Length x");
            Resources.Add(new CultureInfo("de"), "menuLoc", "");
            Resources.Add(new CultureInfo("de"), "desc", @"Die Berechnung der Seitenlänge eines rechtwinkligen Dreiecks wird durchgeführt. Die zu berechnende Seite wird mit dem String  ""x"" festgelegt");
            Resources.Add(new CultureInfo("de"), "paramDesc0", @"Kathete 1");
            Resources.Add(new CultureInfo("de"), "paramDesc1", @"Kathete 2");
            Resources.Add(new CultureInfo("de"), "paramDesc2", @"Hypotenuse");
            Resources.Add(new CultureInfo("de"), "paramDesc3", @"Länge x");
            CommandInfo = new CComCmdInfo("SYBETRO MCR MATHEMATICAL_FUNCTION PYTHAGORAS_2D", Resources.Description);
            // The three inputs are strings rather than doubles so that any one of them can carry
            // the marker "x" in place of a number; the output remains a double.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.String);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.String);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.String);
            CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.Output, IMPluginLib.EParameterType.Double);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            
            // The sides are tested in the order c, then b, then a, so the hypotenuse is the one
            // computed if more than one side is "x". A missing hypotenuse uses sqrt(a² + b²): legs
            // 3 and 4 give 5. A missing leg subtracts the other leg's square from the hypotenuse's
            // square: a = 3 with c = 5 gives b = sqrt(25 − 9) = 4.
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MATHEMATICAL_FUNCTION PYTHAGORAS_2D</Name>
#   	<MenuLocation></MenuLocation>
#	    <MenuLocation_de></MenuLocation_de>
#   	<Description>Determines the edge lengths of a rectangular triangle. The edge to be determined is setted ""x""</Description>
#   	<Description_de>Die Berechnung der Seitenlänge eines rechtwinkligen Dreiecks wird durchgeführt. Die zu berechnende Seite wird mit dem String  ""x"" festgelegt</Description_de>
#   	<Override>false</Override>
#	<Arguments>
#           <Arg desc=""Cathetus 1"" desc_de=""Kathete 1"" dir=""IN"" type=""STRING"" />
#           <Arg desc=""Cathetus 2"" desc_de=""Kathete 2"" dir=""IN"" type=""STRING"" />
#           <Arg desc=""Hypotenus"" desc_de=""Hypotenuse"" dir=""IN"" type=""STRING"" />
#           <Arg desc=""Length x"" desc_de=""Länge x"" dir=""OUT"" type=""DBL"" />
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

#================================================================
# Berechnung der Längen von Seiten eines rechtwinkligen Dreiecks.
# Als Eingabeargumente werden die Längen von zwei Seiten sowie
# die zu bestimmende Seite mit ""x"" belegt.
#================================================================

DECLARE Vargin $#

DECLARE a ${args[0].MsclVal.Name}
DECLARE b ${args[1].MsclVal.Name}
DECLARE c ${args[2].MsclVal.Name}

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

IF $c == ""x""
    
    SET c EXPR ( sqrt($a*$a + $b*$b) )
    SET Result $c
    
ELSE
    
    IF $b == ""x""
        
        SET b EXPR ( sqrt($c*$c - $a*$a) )
        SET Result $b
        
    ELSE
        
        IF $a == ""x""
            
            SET a EXPR ( sqrt($c*$c - $b*$b) )
            SET Result $a
            
        ENDIF
        
    ENDIF
    
ENDIF

SET {args[3].MsclVal.Name} $Result 

";
            // The output argument receives Result, which each branch sets to the side it has just
            // computed.
            return Command.Custom(_macroContent, false);
        }
    }
}
