/*
 * Registers a macro command that turns plane, cylinder, cone and sphere features into IGES
 * reference objects, optionally collected in a named object group. InitInternal declares two input
 * parameters, a string array of feature names and a group name, both defaulting to empty.
 * PrepareMacroContent splices the caller's variable names for them into the script. With no names
 * passed, the script takes the tree-view selection, then exports each supported feature to an IGES
 * file in the temp folder and reimports it as a reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdREFERENCE_CREATE_FROM_PRIMITIVES : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources();
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Creates IGES reference objects from surface features. An object group is created by option.");
            // The two parameter labels exist only for the invariant culture, and their order
            // matches the two CreateParam calls below.
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Names of primitives");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Name of group");
            
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Erstellt IGES Referenzobjekte aus flächenhaften Merkmalen. Optional wird eine Objektgruppe erstellt.");

            this.CommandInfo = new CComCmdInfo("SYBETRO MCR REFERENCE CREATE_FROM_PRIMITIVES", Resources.Description);
            // Parameter order is binding: the script reads args[0] as the feature name list and
            // args[1] as the group name. An empty list makes the script use the tree-view
            // selection, and an empty group name skips grouping.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.EParameterDirection_IN, EParameterType.EParameterType_STRING_ARR).StringDefaultValue = "";
            // In the script, groupExists turns true only when the group argument is non-empty and
            // equals one of the names returned for all object groups. The first new reference then
            // either founds the group or is added to it.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.EParameterDirection_IN, EParameterType.EParameterType_STRING).StringDefaultValue = "";
        }

        /// <summary>
        /// Splices in only each argument's MsclVal.Name, so a caller variable named sel yields
        /// DECLARE objects $sel. Fewer than two entries in args make the indexing throw before any
        /// script is built.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Features whose type is not Plane, Cylinder, Cone or Sphere get a bilingual message
            // and are skipped while the loop goes on. For a valid feature, the group count is read
            // before and after deleting any old name.igs reference, and a change resets
            // groupExists. Example: group G holds only Plane1.igs, so rerunning for Plane1 drops
            // the count from 3 to 2. The new Plane1.igs then founds the group again with TREEVIEW
            // REFERENCE GROUP rather than being added to a group that no longer exists.
            _macroContent =
@"
############################# DISCLAIMER ################################
#
# Copyright 2020 PELREBEX-3D AG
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
############################# DISCLAIMER END #############################

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>REFERENCE CREATE_FROM_PRIMITIVES</Name>
#     <Description>Creates IGES reference objects from surface features. An object group is created by option.</Description>
#     <Description_de>Erstellt IGES Referenzobjekte aus flächenhaften Merkmalen. Optional wird eine Objektgruppe erstellt.</Description_de>
#     <Arguments>
#           <Arg desc=""Names of primitives"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#           <Arg desc=""Name of group"" dir=""IN"" type=""STRING"" default_value=""""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE objects $" + args[0].MsclVal.Name + @"
DECLARE group $" + args[1].MsclVal.Name + @"
DECLARE counter

# Get objects from treeview
If $objects
	#macro is called with some ojects as argument
ELSE
	#macro is called from the menu and we have to take the selected objects
    TREEVIEW FEATURE NAME SELECTED GET ( objects )    
ENDIF
IF $objects
ELSE
    SYBETRO MESSAGE ERROR ( ""Mark objects in treeview and start macro again..."", ""Objekte in Baumansicht markieren und Makro erneut starten..."" )
    MACRO END ( ""Error"" )
ENDIF

DECLARE numberObjects SIZE ( objects )

# Does the defined group exist already?
DECLARE groupExists ""false""
If $group
    DECLARE groups
    TREEVIEW OBJECT_GROUP NAME ALL GET ( groups )
    DECLARE numberGroups
    IF $groups
        SET numberGroups SIZE ( groups )
        SET counter 1
        WHILE $counter <= $numberGroups
            IF $groups[$counter] == $group
                SET groupExists ""true""
            ENDIF
            ++counter
        ENDWHILE
    ENDIF
ENDIF

# Loop over objects
DECLARE objectType
DECLARE validObject
DECLARE isLost
SET counter 1
WHILE $counter <= $numberObjects
    
    # Check object type
    SET validObject 1
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , objectType, , $objects[$counter] ) 
    IF $objectType == ""Plane""  
    ELSEIF $objectType == ""Cylinder""    
    ELSEIF $objectType == ""Cone""    
    ELSEIF $objectType == ""Sphere""    
    ELSE
        SYBETRO MESSAGE ERROR ( ""Object type of ${objects[$counter]} is not supported."", ""Objekttyp von ${objects[$counter]} wird nicht unterstützt."" )
        SET validObject 0
    ENDIF
    
    IF $validObject == 1
        
        TREEVIEW OBJECT_GROUP COUNT GET ( isLost[1] )
        
        # Delete existing CAD with same name      
        EDIT OBJECT DELETE ( ""${objects[$counter]}.igs"" )
        
        # Reference group is lost because it had only one object inside
        TREEVIEW OBJECT_GROUP COUNT GET ( isLost[2] )
        IF $isLost[1] != $isLost[2]
            SET groupExists ""false""
        ENDIF
        
        # Create CAD
        FILE EXPORT_OBJECT PRIMITIVES_TO_IGES2 ( ""${_TEMP_PATH}\${objects[$counter]}.igs"", $objects[$counter] )
        FILE IMPORT_REFERENCE NURBS IGES ( ""${_TEMP_PATH}\${objects[$counter]}.igs"", , )   
        
        # Move CAD into group
        IF $group
            IF $groupExists == ""false""
                TREEVIEW REFERENCE GROUP ( $group, ""${objects[$counter]}.igs"" )     
                SET groupExists ""true""
            ELSE
                TREEVIEW OBJECT_GROUP ADD_OBJECT ( $group, ""${objects[$counter]}.igs"" )  
            ENDIF 
        ENDIF
    ENDIF
    ++counter
ENDWHILE
";

            // The returned text differs from call to call only in the two spliced variable names.
            return Command.Custom(_macroContent, false);
        }
    }
}
