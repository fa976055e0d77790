/*
 * Registers a build-time macro command whose script asks for a ballbar's sphere count, sphere
 * diameter and sphere spacing, then builds measurement features in the project tree. InitInternal
 * fills the culture-keyed resources and the command info. PrepareMacroContent stores the whole
 * script in _macroContent and returns it as a custom command. The script does all the geometry
 * work: it aligns on two nominal spheres and a plane, defines one probed sphere, and then copies
 * it along the bar in three numbered series.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdCNC_CMM_CREATE_FEATURES_BALLBAR : BuildtimeCommand
    {
        /// <summary>
        /// Sets up the text shown for the command, with one menu path and one description for the
        /// invariant culture and another pair for German.
        /// </summary>
        protected override void InitInternal()
        {
            // These strings repeat the MenuLocation and Description entries in the script header,
            // including the _de ones, so a change to one set needs the same change in the other.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "menuLoc", "Northwind macros\\CNC CMM Setup\\Create Features Ballbar..." },
                { CultureInfo.InvariantCulture, "desc", "Dialog to creates features to measure a ballbar" },
                { new CultureInfo("de"), "menuLoc", @"Northwind Makros\CNC-KMG Einrichtung\Merkmale erzeugen Kugelstab..." },
                { new CultureInfo("de"), "desc", "Dialog zur Erstellung der Merkmale für eine Kugelstab Messung" }
            };

            // Must come after Resources is assigned, because the description here and the menu
            // location on the next line are both read from it. The command name differs from the
            // Name in the script header only by its leading prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR CNC_CMM CREATE FEATURES BALLBAR", Resources.Description);
            // The menu path is appended to the shared prefix from Mscl, so the entry sits below
            // whatever root that prefix names.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The args list is not read. The script takes every value from its own input dialog, which
        /// matches the empty Arguments block in its header.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The script switches refresh off, saves the active coordinate system and fills
            // nb_sphere, dia_sphere and dist_sphere from the dialog. It ends quietly if there are
            // fewer than two spheres or if the spacing is not larger than the diameter. Example: 4
            // spheres of diameter 20 spaced 100 give rad_sphere 10 and length_ballbar 300, so AF1
            // sits at Y 0, AF2 at Y 300 and plane AF3 at Z -10. AF1, AF2, AF3 and line AF4 through
            // the sphere centres define the temporary system AS_sys. In that system, sphere 1_1
            // gets six custom probe points and a clearance equal to the radius.
            _macroContent =
@"
############################# DISCLAIMER ################################
#
# Copyright 2019 NORTHWIND AG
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
############################# SYBETRO Header #####################################
# <MsclCommandInfo>
#     <Name>CNC_CMM CREATE FEATURES BALLBAR</Name>
#     <MenuLocation>Northwind macros\CNC CMM Setup\Create Features Ballbar...</MenuLocation>
#     <MenuLocation_de>Northwind Makros\CNC-KMG Einrichtung\Merkmale erzeugen Kugelstab...</MenuLocation_de>
#     <Description>Dialog to creates features to measure a ballbar</Description>
#     <Description_de>Dialog zur Erstellung der Merkmale für eine Kugelstab Messung</Description_de>
#     <Override>false</Override>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

#Anleitung:
#
#1.	Leeres Inspector Projekt öffnen
#2. Makro starten und Parameter angeben
#3. In der Baumansicht werden automatisch die Merkmale erstellt.

DECLARE nb_sphere
DECLARE dia_sphere
DECLARE rad_sphere
DECLARE dist_sphere
DECLARE count_sphere
DECLARE act_coordsyst
DECLARE length_ballbar
DECLARE name_prim
DECLARE clearance 

TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"" )

ALIGN COORDINATE_SYSTEM ACTIVE GET ( act_coordsyst )

MACRO INPUT MULTIPLE_PARAMETERS ( ,""Enter values for Ballbar"",{""integer"",""Number of Spheres:"","""",""double"",""Sphere Diameter:"","""",""double"",""Distance between Spheres:"",""""},nb_sphere,dia_sphere,dist_sphere)

SET rad_sphere EXPR ( $dia_sphere/2 )
SET clearance EXPR ( $rad_sphere+5 )

IF $nb_sphere <= 1
    MACRO END ( ""No Error"" )
ENDIF

IF $dist_sphere <= $dia_sphere
    MACRO END ( ""No Error"" )
ENDIF

SET length_ballbar EXPR (($nb_sphere-1)*$dist_sphere )

FEATURE PRIMITIVE SPHERE CREATE ( 0,0,0,$rad_sphere,""Nominal"",""AF1"" )
FEATURE PRIMITIVE SPHERE CREATE ( 0,$length_ballbar,0,$rad_sphere,""Nominal"",""AF2"" )
FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( 0,0,-$rad_sphere,0,0,1, ""Nominal"",""AF3"")

TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"", )
TREEVIEW FEATURE PLANE PROPERTIES PROBE MANUAL STANDARD POINT_ACQUISITION STANDARD FIXED_NB_POINTS ( 4, )
TREEVIEW FEATURE PLANE PROPERTIES PROBE MANUAL STANDARD POINT_ACQUISITION STANDARD USE_FIXED_NB_POINTS ( ""On"", )


TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ({""AF1"",""AF2""},""On"")

TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"", )
TREEVIEW FEATURE SPHERE PROPERTIES PROBE MANUAL POINT_ACQUISITION STANDARD FIXED_NB_POINTS ( 5, )
TREEVIEW FEATURE SPHERE PROPERTIES PROBE MANUAL POINT_ACQUISITION STANDARD USE_FIXED_NB_POINTS ( ""On"", )
TREEVIEW FEATURE SPHERE PROPERTIES PROBE COMPENSATION METHOD ( ""External"", )

FEATURE PRIMITIVE LINE FROM_CENTER_POINTS ( ""AF4"", )

TREEVIEW OBJECT SELECT ({""AF1"",""AF2"",""AF3"",""AF4""},""On"")
TREEVIEW FEATURE GROUP ( ""Alignment"", )
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( )

TREEVIEW PRIMITIVE NAME SELECTED GET ( name_prim )


ALIGN COORDINATE_SYSTEM SPHERICAL CREATE FROM_PRIMITIVES ($name_prim[1], $name_prim[2], $name_prim[3], 0.0, 0.0, 0.0, ""ZYX"", ""AS_sys"" )
ALIGN COORDINATE_SYSTEM ACTIVE ( ""AS_sys"" )

FEATURE PRIMITIVE SPHERE CREATE (0,0,0,$rad_sphere,""Nominal"",""1_1"",)
TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""CNC Probe"", )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT POINTS_NOT_ON_REFERENCE_SURFACE ( ""Acquire"", )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT MODE ( ""Custom"", )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT DELETE ALL ( ""1_1"" )


TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 135, 90, -1,1,0, 1, ""1"",""1_1"" )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 45, 90, 1,1,0, 1, ""1"",""1_1"" )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 0, 10,0 ,0,1, 1, ""1"",""1_1"" )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 180, 10,0 ,0,1, 1, ""1"",""1_1"" )
#TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE GO_POSITION NUMERICALLY ($clearance, 0, 10, 1, ""1"",""1_1"" )
#TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE GO_POSITION NUMERICALLY ($clearance, 315, , 1, ""1"",""1_1"" )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 315, 90,1 ,-1,0, 1, ""1"",""1_1"" )
TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT CUSTOM POINT CREATE MEASUREMENT_POINT NUMERICALLY ( $rad_sphere, 225, 90, -1,-1,0, 1, ""1"",""1_1"" )

TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT DISTANCE ($rad_sphere,""1_1"" )
TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT (""On"")
TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT DISTANCE ($rad_sphere,""1_1"" )
TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT (""On"")

TREEVIEW FEATURE GROUP ( ""Measure"",""1_1"" )
FEATURE PRIMITIVE POINT FROM_SPHERES ( ""1-1"", )
TREEVIEW FEATURE GROUP ( ""Export"",""1-1"" )

ALIGN COORDINATE_SYSTEM ACTIVE ( $act_coordsyst )
EDIT OBJECT DELETE ( ""AS_sys"" )


SET count_sphere 1
WHILE $count_sphere < $nb_sphere
    EDIT OBJECT DUPLICATE (  ""1_${count_sphere}"")    
    ++ count_sphere
    TREEVIEW OBJECT PROPERTIES NAME (""1_${count_sphere}"",)
    ALIGN MANUAL TRANSLATION ( 0,$dist_sphere,0,""1_${count_sphere}"" )
    TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Measure"",  )
    FEATURE PRIMITIVE POINT FROM_SPHERES ( ""1-${count_sphere}"", )
    TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Export"", )
ENDWHILE

EDIT OBJECT DUPLICATE ( ""1_1"" )
TREEVIEW OBJECT PROPERTIES NAME (""2_1"",)
TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Measure"",  )
FEATURE PRIMITIVE POINT FROM_SPHERES ( ""2-1"", )
TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Export"",""2-1"" )

SET count_sphere 1
WHILE $count_sphere < $nb_sphere
    EDIT OBJECT DUPLICATE (  ""2_${count_sphere}"")    
    ++ count_sphere
    TREEVIEW OBJECT PROPERTIES NAME (""2_${count_sphere}"",)
    ALIGN MANUAL TRANSLATION ( 0,$dist_sphere,0,""2_${count_sphere}"" )
    TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Measure"",  )
    FEATURE PRIMITIVE POINT FROM_SPHERES ( ""2-${count_sphere}"", )
    TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Export"", )
ENDWHILE

EDIT OBJECT DUPLICATE ( ""1_1"" )
TREEVIEW OBJECT PROPERTIES NAME (""3_1"",)
TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Measure"",  )
FEATURE PRIMITIVE POINT FROM_SPHERES ( ""3-1"", )
TREEVIEW OBJECT_GROUP ADD_OBJECT  ( ""Export"",""3-1"" )

SET count_sphere 1
WHILE $count_sphere < $nb_sphere
    EDIT OBJECT DUPLICATE (  ""3_${count_sphere}"")    
    ++ count_sphere
    TREEVIEW OBJECT PROPERTIES NAME (""3_${count_sphere}"",)
    ALIGN MANUAL TRANSLATION ( 0,$dist_sphere,0,""3_${count_sphere}"" )
    TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Measure"",  )
    FEATURE PRIMITIVE POINT FROM_SPHERES ( ""3-${count_sphere}"", )
    TREEVIEW OBJECT_GROUP ADD_OBJECT  ( ""Export"", )
ENDWHILE







";

            // Once AS_sys is deleted and the saved system restored, each WHILE loop duplicates the
            // last sphere of its series, renames the copy to the next index and shifts it by
            // dist_sphere in Y. So nb_sphere 4 yields 1_1 to 1_4, and likewise for series 2 and 3.
            // Series 2 and 3 start from a copy of 1_1 with no translation applied. Every sphere
            // goes into the Measure group and gets a point named with a hyphen, such as 2-3, in
            // the Export group, giving 3 × nb_sphere of each.
            return Command.Custom(_macroContent, false);
        }
    }
}
