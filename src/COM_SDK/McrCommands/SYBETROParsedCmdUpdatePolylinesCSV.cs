/*
 * Builds a flush-and-gap update command that re-creates polylines after a CSV import has sorted
 * gauges into named object groups. The auto-update state is saved before the command runs and
 * restored after it, through one shared AutoUpdateState field. InitInternal registers the command
 * under a current name and an older one. PrepareMacroContent returns one fixed script, which
 * handles each CSV group in turn and ends by deleting report items.
 */
using SYBETRO.MsclMacros;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Extends BuildtimeCommand with pre- and post-execute hooks, so the saved state covers the
    /// whole macro run.
    /// </summary>
    public class SYBETROParsedCmdUpdatePolylinesCSV : BuildtimeCommand
    {

        /// <summary>
        /// This instance is shared by OnPreExecute and OnPostExecute, so whatever GatherSwitch
        /// records is what RestoreSwitch uses afterwards.
        /// </summary>
        AutoUpdateState ProjectUpdate = new AutoUpdateState();


        #region Initialization


        /// <summary>
        /// The menu entry shows only while the UseIxvivanFlushAndGap switch in the shared base is
        /// on.
        /// </summary>
        protected override bool ShowMenu => SYBETRO.PW.CPolyWorksBase.UseIxvivanFlushAndGap;

        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            // GatherSwitch runs before base.OnPreExecute, so the state is captured before any base
            // preparation can change it.
            ProjectUpdate.GatherSwitch();

            return base.OnPreExecute(arg_enum);
        }

        protected override void OnPostExecute(ECommandReturnCodes ret)
        {
            // RestoreSwitch is called after the base post-processing, whatever return code the run
            // produced.
            base.OnPostExecute(ret);

            ProjectUpdate.RestoreSwitch();

        }


        protected override void InitInternal()
        {
            Resources = new CommandResources
            {
               { "", "desc", "Update of PolyLines from source CSV File. " },
               { "", "menuLoc", @"Spalt Bündigkeit\CSV\Update"}
            };

            CommandInfo = new CComCmdInfo(
               name: "SYBETRO MCR CSV UPDATE",
               desc: Resources.Description
            );

            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // Keeps the old command name registered, so callers using "SYBETRO CSV UPDATE" still
            // reach this command.
            CommandInfo.DeprecatedNameAdd("SYBETRO CSV UPDATE");
        }

        /// <summary>
        /// Returns Command.Custom over one fixed script and ignores args. The script turns off
        /// window, tree and echo refresh, because RefTv3d is declared 0 and always passes its test.
        /// It then uses all references and selects every object in the six CSV groups. After that
        /// it inverts the flush-and-gap gauge selection to find gauges in no group, and for each of
        /// them selects the objects matching "name *" and "name*". The "New CSV" group gets
        /// polylines only when GET_ERROR_STATUS reports "No Error", and its members are removed
        /// from the group. Members of "unchanged distance CSV" are also removed from their group.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
             // For "unmeasured New CSV" and then "changed CSV", each pass cuts the first gauge
             // name (SUBSTRING, bound 7) into a prefix. It reads the two gauges matching that
             // prefix into NamenSBGR and marks the longer name k and the shorter l. With lengths 7
             // and 11, 7 > 11 fails, so k=2 and l=1; equal lengths also give k=2. The l gauge and
             // its objects are deleted, except k and "l_CRS New". The survivors take the l names,
             // are extracted as nominal and get polylines. Then the group is reselected without
             // the processed names, and the loop stops only when that count reaches zero.
             _macroContent = @"
#=========================================================
# ---- Version       :    V17 IR 9
# ---- Datum         :    07.03.2018 - 13:30
# Revision RV10
# ---- JD
#
# ---- KL + JD
# Für alle SP&B Werkzeugen der Gruppe changed CSV; unmeasured New CSV werden die alte Polylinien, Schnitte und Polylinien gelöscht und anschließend neu erzeugt. Für die Gruppe unchanged CSV wird die neue SP&B gelöscht. Alle die nicht in einer Grupppe sind sind alte SP&B Werkzeuge die nicht mehr in der neuen CSV Datei vorhanden und wird gelöscht. 
#
#Übergabeparameter: -
#Makroaufrufe: SYBETRO MCR CREATE POLYLINES STANDARD
#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden. Dafür muss vorher die alte Referenz und die verdoppelte in die Daten kopierte neue Referenz gelöscht sein. 
#---------------------------------------------------------
# <MsclCommandInfo>
#	<Name>CSV UPDATE</Name>
#	<OldNames>
#		<Name>SYBETRO CSV UPDATE</Name>
#	</OldNames>
#	<Description>Update of PolyLines from source CSV File. </Description>
#	<MenuLocation>Spalt Bündigkeit\CSV\Update</MenuLocation>
# </MsclCommandInfo>

#Refresh Off=1
DECLARE RefTv3d 0
DECLARE i 
DECLARE NamenSB
DECLARE AnzahlSel
DECLARE NamenSBK
DECLARE LanSBGR
DECLARE NamenSBGR
DECLARE NamenSPBBearb
DECLARE NamenSBG
DECLARE k
DECLARE l
DECLARE j
DECLARE Error


#REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH ( ""Off"" )
    MACRO COMMAND ECHO ( ""Off"")
ENDIF

#CAD Einblenden
TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE SELECT ALL
EDIT OBJECT USE

#1. in keiner Gruppe - nicht mehr in CSV und wird gelöscht
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""New CSV"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""unchanged CSV"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""changed CSV"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""unmeasured old CSV"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""unchanged distance CSV"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""unmeasured New CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP SELECT INVERT
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
#EDIT OBJECT DELETE
if $AnzahlSel > 0
    set i 1
    while $i <= $AnzahlSel
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSB[$i] *"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSB[$i]*"")
        #EDIT OBJECT DELETE
        ++i
    ENDWHILE
    
    
ENDIF

#2. Gruppe ""New CSV"" 
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""New CSV"", ""On"" )
MACRO GET_ERROR_STATUS ( Error )
IF $Error == ""No Error""
    SYBETRO MCR CREATE POLYLINES STANDARD
ENDIF
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""New CSV"", ""On"" )
TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )

#3. Gruppe ""unmeasured old CSV""

#4. Gruppe ""unchanged distance CSV""
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""unchanged distance CSV"", ""On"")
TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )

#5. Gruppe ""unmeasured New CSV"" - Außerhalb des Schwellwertes deshalb neu Generierung
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""unmeasured New CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
if $AnzahlSel > ""0""
    set i 1
    while 1 <= $AnzahlSel
        MACRO STRING SUBSTRING ( $NamenSB[1], , 7, NamenSBK )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
        MACRO STRING LENGTH GET ( $NamenSBGR[1], LanSBGR[1] )
        MACRO STRING LENGTH GET ( $NamenSBGR[2], LanSBGR[2] )
        if $LanSBGR[1] > $LanSBGR[2]
            set k 1
            set l 2
        ELSE
            set k 2
            set l 1
            
        endif
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l] *"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l]*"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$k]"",""Off"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBGR[$l]}_CRS New"",""Off"")
        
        Edit OBJECT DELETE
        TREEVIEW OBJECT PROPERTIES NAME ( $NamenSBGR[$l], $NamenSBGR[$k])
        TREEVIEW OBJECT PROPERTIES NAME ( ""${NamenSBGR[$l]}_CRS"", ""${NamenSBGR[$l]}_CRS New"")
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l]"")
        MEASURE EXTRACT NOMINAL ( $NamenSBGR[$l])
        SYBETRO MCR CREATE POLYLINES STANDARD
        set NamenSPBBearb[$i] $NamenSBGR[$l]
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT_GROUP SELECT ( ""unmeasured New CSV"", ""On"" )
        set j 1
        while $j <= $i
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSPBBearb[$j]"",""Off"")
            ++j
        endwhile
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
        ++i
    ENDWHILE
ENDIF

#6. Gruppe ""changed CSV"" - Außerhalb des Schwellwertes deshalb neu Generierung
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""changed CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)

if $AnzahlSel > ""0""
    set i 1
    while 1 <= $AnzahlSel
        MACRO STRING SUBSTRING ( $NamenSB[1], , 7, NamenSBK )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
        MACRO STRING LENGTH GET ( $NamenSBGR[1], LanSBGR[1] )
        MACRO STRING LENGTH GET ( $NamenSBGR[2], LanSBGR[2] )
        if $LanSBGR[1] > $LanSBGR[2]
            set k 1
            set l 2
        ELSE
            set k 2
            set l 1
            
        endif
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l] *"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l]*"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$k]"",""Off"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBGR[$l]}_CRS New"",""Off"")
        Edit OBJECT DELETE
        TREEVIEW OBJECT PROPERTIES NAME ( $NamenSBGR[$l], $NamenSBGR[$k])
        TREEVIEW OBJECT PROPERTIES NAME ( ""${NamenSBGR[$l]}_CRS"", ""${NamenSBGR[$l]}_CRS New"")
        
        TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( ""changed CSV"", ""${NamenSBGR[$l]}"")         
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l]"")
        MEASURE EXTRACT NOMINAL ( $NamenSBGR[$l])
        SYBETRO MCR CREATE POLYLINES STANDARD
        set NamenSPBBearb[$i] $NamenSBGR[$l]
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT_GROUP SELECT ( ""changed CSV"", ""On"" )
        set j 1
        while $j <= $i
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSPBBearb[$j]"",""Off"")
            ++j
        endwhile
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
        ++i
    ENDWHILE
ENDIF


#7. Gruppe ""unchanged CSV""
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""unchanged CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
if $AnzahlSel > ""0""
    set i 1
    while 1 <= $AnzahlSel
        MACRO STRING SUBSTRING ( $NamenSB[1], , 7, NamenSBK )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
        MACRO STRING LENGTH GET ( $NamenSBGR[1], LanSBGR[1] )
        MACRO STRING LENGTH GET ( $NamenSBGR[2], LanSBGR[2] )
        if $LanSBGR[1] > $LanSBGR[2]
            set k 1
            set l 2
        ELSE
            set k 2
            set l 1
        ENDIF
        set NamenSPBBearb[$i] $NamenSBGR[$l]
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$k] *"",""On"")        
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$k]"",""On"") 
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBGR[$l]}_CRS New"",""On"")
        EDIT OBJECT DELETE
        TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( ""unchanged CSV"", ""${NamenSBGR[$l]}"") 
        TREEVIEW OBJECT_GROUP SELECT ( ""unchanged CSV"", ""On"" )
        set j 1
        while $j <= $i
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSPBBearb[$j]"",""Off"")
            ++j
        endwhile
        TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
        ++i    
    ENDWHILE            
ENDIF        


#Alle Reportobjekte 
TREEVIEW OBJECT SELECT NONE
TREEVIEW REPORT_ITEM SELECT ALL
EDIT OBJECT DELETE

WINDOW REFRESH ( ""On"", ""On"" )
WINDOW REFRESH NOW
TREEVIEW REFRESH ( ""On"" )


";

            // In "unchanged CSV" the roles flip: the longer k gauge, its objects and "l_CRS New"
            // are deleted, while l stays and leaves the group. The loop count shrinks the same way
            // as in the groups before it. Last, every report item is deleted, and window and tree
            // refresh are turned back on.
            return Command.Custom(_macroContent);

        }
        #endregion
    }

}
