/*
 * Registers a macro command that probes both sides of a nominal cross-section and combines the two
 * probed outlines into one polyline and a new cross-section. The macro probes the section, turns
 * the result into a polyline and keeps its measured part, clears the section's measured data, and
 * then repeats this for the second side. It then swaps the first polyline so that the first side's
 * measurement becomes its nominal, and transfers the second side's measurement into it as the
 * measured part. The finished polyline therefore sets one probed wall surface against the other.
 * InitInternal declares one string parameter, and PrepareMacroContent splices the caller's
 * variable name into the macro text.
 */
using System.Collections.Generic;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary name="command">
    /// <c>SYBETROParsedCmdMEASURE_DATA_COLOR_MAP_THICKNESS_PROBE_FROM_CS</c> measures wall thickness on a cross-section 
    /// of CAD and measured data and creates a cross-section from the measured wall thickness.
    /// <para/>   
    /// <br></br>
    /// <c>THIS IS A SCIL MACRO-BWMMEASURE DATA_COLOR_MAP THICKNESS PROBE_FROM_CS</c><para/>
    /// <para/>
    /// </summary>
    public class SYBETROParsedCmdMEASURE_DATA_COLOR_MAP_THICKNESS_PROBE_FROM_CS : BuildtimeCommand
    {
        /// <summary>
        /// Registers invariant and German texts under the same keys for the menu location, the
        /// description and the single parameter; the menu location is empty in both.
        /// </summary>
        protected override void InitInternal()
        {
            var resources = new MsclEngine.COM.CommandResources();
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Probing wallthickness by probing a cross-section");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Cross-Section");
            // Entries under the de culture reuse the invariant keys, so they supply German
            // versions of the same description and parameter text.
            resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", "");
            resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Die Tastung einer Wandstärke erfolgt über einen Schnitt");
            resources.Add(new System.Globalization.CultureInfo("de"), "paramDesc0", "Schnitt");
            base.Resources = resources;

            // The command name must match the macro header name with the "SYBETRO MCR" prefix,
            // since other macros call commands by that name.
            base.CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE DATA_COLOR_MAP THICKNESS PROBE_FROM_CS", Resources.Description);
            // The default text is passed through as the cross-section name; the macro falls back
            // to the selected cross-section when the value equals "0" or this default text.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING).StringDefaultValue = "Selected Cross-Section";
        }
        
        /// <summary>
        /// Builds the macro text for one run; only the cross-section name is taken from the caller,
        /// and every other object is found through the tree view and the current selection.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // Each new polyline is located by position: the feature count read at the start, plus
            // one, is used to look up its name. This only works if creating a polyline from the
            // cross-section appends exactly one feature at the end. The delete of unmeasured
            // polylines removes every polyline without a measured part, not only the one just
            // made. Deleting the section's measured component after each side lets the next probe
            // start on an empty section. The final polyline is renamed to the fixed text in
            // NamePolylineWall, and the new cross-section is built from that name.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 PELREBEX-3D AG
#
# Redistribution and use in source and binary forms, with or without modification, 
# are permitted provided that the following conditions are met:
#
# 1. Redistributions of source code must retain the above copyright notice, 
#    this list of conditions and the following disclaimer.
#
# 2. Redistributions in binary form must reproduce the above copyright notice, 
#    this list of conditions and the following disclaimer in the documentation 
#    and/or other materials provided with the distribution.
#
# THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS ""AS IS"" AND ANY EXPRESS 
# OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY 
# AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT HOLDER 
# OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR 
# CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR 
# SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON 
# ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING 
# NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, 
# EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.
#
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE DATA_COLOR_MAP THICKNESS PROBE_FROM_CS</Name>
#       <MenuLocation></MenuLocation>
#       <MenuLocation_de></MenuLocation_de>
#       <Description>Probing wallthickness by probing a cross-section</Description>
#       <Description_de>Die Tastung einer Wandstärke erfolgt über einen Schnitt</Description_de>
#    <Override>false</Override>
#	<Arguments>
#           <Arg desc=""Cross-Section"" desc_de=""Schnitt"" dir=""IN"" type=""STRING"" default_value=""Selected Cross-Section""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

#==============================================================
# Diese Makro bestimmt die Wandstärke durch Tastung eines
# Schnitts. Bitte entsprechenden Schnitt im Soll anlegen, 
# auswählen und das Makro starten. Die getastete Wandstärke
# wird über einen Schnitt dargestellt.
#==============================================================


DECLARE NumFeatures
TREEVIEW FEATURE COUNT GET ( NumFeatures )

DECLARE NameCS_Main $" + args[0].MsclVal.Name + @"
DECLARE IndCS_Main

DECLARE IndPolyline1
DECLARE NamePolyline1
DECLARE NamePolyline1_Nom
DECLARE NamePolyline1_Meas
DECLARE IndPolyline2
DECLARE NamePolyline2
DECLARE NamePolyline2_Nom
DECLARE NamePolyline2_Meas

DECLARE NamePolylineWall ""Linienzug Getaste Wandstärke""

# Auswahl Schnitt

IF $NameCS_Main == ""0""
    
    TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameCS_Main )
    
ENDIF

IF $NameCS_Main == ""Selected Cross-Section""
    TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameCS_Main )
ENDIF

TREEVIEW CROSS_SECTION INDEX GET ( $NameCS_Main, IndCS_Main )

## Seite 1

# Tastung Seite 1
PROBE DEVICE CONNECT ( ""On"" )
MEASURE CROSS_SECTION PROBE SECTIONING_PLANE ( $NameCS_Main )
MEASURE CROSS_SECTION PROBE
PROBE DEVICE CONNECT ( ""Off"" )

# Linienzüge Seite 1
TREEVIEW OBJECT SELECT ( $NameCS_Main )
FEATURE PRIMITIVE POLYLINE FROM_CROSS_SECTIONS ( ""Automatic"" )
SET NumFeatures EXPR ( $NumFeatures + 1 )
TREEVIEW FEATURE NAME GET ( $NumFeatures, NamePolyline1 )
TREEVIEW FEATURE INDEX GET ( $NamePolyline1, IndPolyline1 )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE MEASURED SELECT ( $IndPolyline1, ""On"" )
TREEVIEW OBJECT PROPERTIES NAME GET ( NamePolyline1_Meas )
TREEVIEW OBJECT SELECT NONE

# Löschen Soll-Linienzüge Seite 1
TREEVIEW FEATURE POLYLINE SELECT UNMEASURED
EDIT OBJECT DELETE (  )
TREEVIEW OBJECT SELECT NONE

# Löschen Ist-Werte Schnitt
TREEVIEW OBJECT SELECT ( $NameCS_Main )
EDIT OBJECT DELETE MEASURED_COMPONENT (  )


## Seite 2

# Tastung Seite 2
PROBE DEVICE CONNECT ( ""On"" )
MEASURE CROSS_SECTION PROBE SECTIONING_PLANE ( $NameCS_Main )
MEASURE CROSS_SECTION PROBE
PROBE DEVICE CONNECT ( ""Off"" )

# Linienzüge Seite 2
TREEVIEW OBJECT SELECT ( $NameCS_Main )
FEATURE PRIMITIVE POLYLINE FROM_CROSS_SECTIONS ( ""Automatic"" )
SET NumFeatures EXPR ( $NumFeatures + 1 )
TREEVIEW FEATURE NAME GET ( $NumFeatures, NamePolyline2 )
TREEVIEW FEATURE INDEX GET ( $NamePolyline2, IndPolyline2 )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE MEASURED SELECT ( $IndPolyline2, ""On"" )
TREEVIEW OBJECT PROPERTIES NAME GET ( NamePolyline2_Meas )
TREEVIEW OBJECT SELECT NONE


# Löschen Soll-Linienzüge Seite 2
TREEVIEW FEATURE POLYLINE SELECT UNMEASURED
EDIT OBJECT DELETE (  )
TREEVIEW OBJECT SELECT NONE

# Löschen Ist-Werte Schnitt
TREEVIEW OBJECT SELECT ( $NameCS_Main )
EDIT OBJECT DELETE MEASURED_COMPONENT (  )
TREEVIEW OBJECT SELECT NONE


## Soll-Ist von Seite 1 vertauschen
TREEVIEW OBJECT SELECT ( $NamePolyline1 )
FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES (  )
TREEVIEW OBJECT SELECT NONE


## Ist von Seite 2 auf Seite 1 übertragen
FEATURE PRIMITIVE TRANSFER ( $NamePolyline2_Meas, $NamePolyline1 )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ( $NamePolyline2, ""On"" )
EDIT OBJECT DELETE (  )
TREEVIEW OBJECT SELECT NONE


## Linienzug umbenennen
TREEVIEW OBJECT SELECT ( $NamePolyline1 )
TREEVIEW OBJECT PROPERTIES NAME ( $NamePolylineWall )
TREEVIEW OBJECT SELECT NONE

## Schnitt aus Linienzug erzeugen
MEASURE CROSS_SECTION FROM_OBJECTS ( $NamePolylineWall, ""Tastung Wandstärke"", , , , , , , , )
TREEVIEW OBJECT SELECT NONE

## Linienzug löschen
#TREEVIEW OBJECT SELECT ( $NamePolylineWall, ""On"" )
#EDIT OBJECT DELETE (  )




";
            // Returns the built text as a custom engine command, like the other commands here.
            return MsclEngine.Command.Custom(_macroContent, false);

        }
    }
}
