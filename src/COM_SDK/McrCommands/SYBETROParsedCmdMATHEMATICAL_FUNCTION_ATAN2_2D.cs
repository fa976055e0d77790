/*
 * Builds a command that turns a vector's X and Y components into an azimuth in degrees by emitting
 * a macro script. InitInternal registers English and German texts and declares two double inputs
 * and one double output. PrepareMacroContent then writes the caller's argument variable names into
 * the macro text and hands it back as a custom command. The macro reads both inputs, picks a
 * quadrant branch and assigns the result, from 0 up to below 360, to the output variable.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMATHEMATICAL_FUNCTION_ATAN2_2D : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources();
            // Each text is stored once for the invariant culture and once for German, and the same
            // descriptions reappear in the header of the macro text, so a change to one must be
            // repeated in the other.
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "");
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Determines the 2D-azimuth of a vector from its components in X- and Y-direction.");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", @"Delta X");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", @"Delta Y");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", @"Azimuth");
            Resources.Add(new CultureInfo("de"), "menuLoc", "");
            Resources.Add(new CultureInfo("de"), "desc", @"Berechnet den 2D-Richtungswinkel eines Vektors aus dessen X- und Y-Komponenten.");
            Resources.Add(new CultureInfo("de"), "paramDesc0", @"Delta X");
            Resources.Add(new CultureInfo("de"), "paramDesc1", @"Delta Y");
            Resources.Add(new CultureInfo("de"), "paramDesc2", @"Richtungswinkel");
            // Resources.Description is read here, so all the resource entries above must already
            // be added when CommandInfo is created.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MATHEMATICAL_FUNCTION ATAN2_2D", Resources.Description);
            // Parameters are declared in the same order that PrepareMacroContent indexes args:
            // index 0 is delta X, index 1 is delta Y and index 2 is the output azimuth.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.Input, IMPluginLib.EParameterType.Double);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.Output, IMPluginLib.EParameterType.Double);
        }

        /// <summary>
        /// A "$" placed before an interpolated name gives a macro reference such as $name, which
        /// reads the caller's value, while the final SET line inserts the bare name so the macro
        /// assigns to that variable. Worked quadrants: (1, -1) gives atan(-1) = -45, plus 360 =
        /// 315; (-1, 1) gives -45 plus 180 = 135; (-1, -1) gives 45 plus 180 = 225; (0, 2) gives 90
        /// and (0, -2) gives 270.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            
            // The branches cover deltaX > 0, deltaX < 0 and deltaX = 0. Both inputs equal to 0 end the
            // macro early, before the branches run.
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MATHEMATICAL_FUNCTION ATAN2_2D</Name>
#	<MenuLocation></MenuLocation>
#	<MenuLocation_de></MenuLocation_de>
#	<Description>Determines the 2D-azimuth of a vector from its components in X- and Y-direction.</Description>
#	<Description_de>Berechnet den 2D-Richtungswinkel eines Vektors aus dessen X- und Y-Komponenten.</Description_de>
#    <Override>false</Override>
#	<Arguments>
#           <Arg desc=""Delta X"" desc_de=""Delta X"" dir=""IN"" type=""DBL"" />
#           <Arg desc=""Delta Y"" desc_de=""Delta Y"" dir=""IN"" type=""DBL"" />
#           <Arg desc=""Azimuth"" desc_de=""Richtungswinkel"" dir=""OUT"" type=""DBL"" />
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

#===================================================================
# Berechnung des Richtungswinkels zwischen zwei Punkten im zwei-
# dimensionalen Raum. Als erstes Eingabeargument dient die Differenz
# der Abszissenwerte, als zweites Argument die Differenz der
# Ordinatenwerte
#===================================================================

DECLARE Vargin $#

DECLARE deltaX ${args[0].MsclVal.Name}
DECLARE deltaY ${args[1].MsclVal.Name}

IF $deltaX == ""0""
    IF $deltaY == ""0""
        MACRO PAUSE ( ""Hinweis"", ""Makro kann nur als Befehl genutzt werden"" )
        MACRO END ( ""No Error"" )
    ENDIF
ENDIF

DECLARE Result

IF $deltaX == 0
    IF $deltaY > 0
        SET Result EXPR ( 90 )
    ELSE
        SET Result EXPR ( 270 )
    ENDIF
ENDIF

IF $deltaX > 0
    
    IF $deltaY >= 0
        
        SET Result EXPR ( atan( $deltaY / $deltaX ) * 180/$_PI )
        
    ELSE
        
        IF $deltaY < 0
            
            SET Result EXPR ( atan( $deltaY / $deltaX ) * 180/$_PI + 360 )
            
        ENDIF
        
    ENDIF
    
ELSE
    
    IF $deltaX < 0
        
        IF $deltaY >= 0
            
            SET Result EXPR ( atan( $deltaY / $deltaX ) * 180/$_PI + 180 )
            
        ELSE
            
            IF $deltaY < 0
                
                SET Result EXPR ( atan( $deltaY / $deltaX ) * 180/$_PI + 180 )
                
            ENDIF
            
        ENDIF
        
    ENDIF
    
ENDIF

SET {args[2].MsclVal.Name} $Result 

";

            // The finished text is kept in the inherited _macroContent field and is also wrapped
            // into the returned command.
            return Command.Custom(_macroContent, false);
        }
    }
}
