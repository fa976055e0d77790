/*
 * Defines two script commands that each take one gauge name and return a script built around it.
 * Each class sets up its description and one string input in InitInternal, then builds its script
 * text from the first argument in PrepareMacroContent. The update command's script searches three
 * object groups in turn for the named flush-and-gap gauge. Where it finds the gauge, it reworks or
 * deletes the related objects. It then deletes all report items and turns display refresh back on.
 * The skip command's script only binds the name.
 */
namespace SyvoZo.COM_SDK.McrCommands
{
    using IMPluginLib;
    using MsclEngine;
    using MsclEngine.COM;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Script command "SYBETRO MCR FLUSH_GAP UPDATE" taking one string input, the gauge name.
    /// </summary>
    public class SYBETROParsedCmdFLUSH_GAP_UPDATE: BuildtimeCommand
    {
        /// <summary>
        /// Resources is assigned first because the description and parameter text passed to
        /// CommandInfo below are read from it.
        /// </summary>
        protected override void InitInternal()
        {
            // Only the invariant culture is supplied, so this text is used whatever culture is
            // active.
            base.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Perform update of Flush and Gap object." },
                { CultureInfo.InvariantCulture, "paramDesc0", "Name" },
            };
            // The command string matches the Name in the script's header block with the SYBETRO
            // MCR prefix added.
            base.CommandInfo = new CComCmdInfo("SYBETRO MCR FLUSH_GAP UPDATE", Resources.Description);
            // One input string parameter is declared at position 0, which is why
            // PrepareMacroContent reads args[0].
            base.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.edIn, EParameterType.ptStringin);
        }

        /// <summary>
        /// Builds the script by splicing the first argument's MsclVal.Name into the SET line that
        /// binds name.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Each of the three group sections works the same way. It selects the group, reads the
            // selected gauge names and their count, and loops i from 1 to AnzahlSel, setting flag
            // when an entry equals name. On a match, it selects objects whose names start with the
            // first 7 characters of name and compares the lengths of the first two gauge names
            // returned. For example, with lengths 12 and 9, k becomes 1 (the longer name) and l
            // becomes 2. The first two sections delete the selection, rename objects and rebuild
            // from NamenSBGR[l]. The third deletes the k objects and removes the l name from its
            // group.
            _macroContent = @"
#=========================================================
# ---- Version       :    V17 IR 9
# ---- Datum         :    08.03.2018 - 13:30
# Revision RV11
# ---- TK
# <MsclCommandInfo>
#	<Name>FLUSH_GAP UPDATE</Name>
#	<Description>Perform update of Flush and Gap object.</Description>
#	<Arguments>
#		<Arg desc=""Name"" dir=""IN"" type=""STRING"" />
#	</Arguments>
#  <Override>true</Override>
# </MsclCommandInfo>

DECLARE name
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
DECLARE flag

SET Name $" + args[0].MsclVal.Name + @"


##REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH (""Off"")
    MACRO COMMAND ECHO (""Off"")
ENDIF



#5. Gruppe ""unmeasured New CSV"" - Außerhalb des Schwellwertes deshalb neu Generierung
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""unmeasured New CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
SET i 1
set flag 0
WHILE $i <= $AnzahlSel
    if $name == $NamenSB[$i]
        SET flag 1
    ENDIF
    ++ i
ENDWHILE
if $flag == 1
    
    SYBETRO STRING LEFT(NamenSBK, $name,7) 
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
    SYBETRO STRING LENGTH(LanSBGR[1], $NamenSBGR[1])
    SYBETRO STRING LENGTH(LanSBGR[2], $NamenSBGR[2])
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
    TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( ""unmeasured New CSV"", ""${name}"")             
ENDIF

#6. Gruppe ""changed CSV"" - Außerhalb des Schwellwertes deshalb neu Generierung
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""changed CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
SET i 1
set flag 0
WHILE $i <= $AnzahlSel
    if $name == $NamenSB[$i]
        SET flag 1
    ENDIF
    ++ i
ENDWHILE
if $flag == 1
    
    SYBETRO STRING LEFT(NamenSBK, $name[1],7) 
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
    SYBETRO STRING LENGTH(LanSBGR[1], $NamenSBGR[1])
    SYBETRO STRING LENGTH(LanSBGR[2], $NamenSBGR[2])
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
    
    TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( ""changed CSV"", $name)                 
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NamenSBGR[$l]"")
    MEASURE EXTRACT NOMINAL ( $NamenSBGR[$l])
    SYBETRO MCR CREATE POLYLINES STANDARD
ENDIF


#7. Gruppe ""unchanged CSV""
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""unchanged CSV"", ""On"" )
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBG)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSB)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlSel)
SET i 1
set flag 0
WHILE $i <= $AnzahlSel
    if $name == $NamenSB[$i]
        SET flag 1
    ENDIF
    ++ i
ENDWHILE
if $flag == 1
    set i 1
    SYBETRO STRING LEFT(NamenSBK, $name[1],7) 
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NamenSBK}*"")
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NamenSBGR)
    SYBETRO STRING LENGTH(LanSBGR[1], $NamenSBGR[1])
    SYBETRO STRING LENGTH(LanSBGR[2], $NamenSBGR[2])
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
    
ENDIF        



#Alle Reportobjekte 
TREEVIEW OBJECT SELECT NONE
TREEVIEW REPORT_ITEM SELECT ALL
EDIT OBJECT DELETE


WINDOW REFRESH ( ""On"", ""On"" )
WINDOW REFRESH NOW
TREEVIEW REFRESH ( ""On"" )


";

            // _macroContent is assigned before this return, so after the call it holds the script
            // just built.
            return Command.Custom(_macroContent, false);
        }
    }

    /// <summary>
    /// Script command "SYBETRO MCR FLUSH_GAP SKIP" taking the same single name argument; its
    /// script only binds the name and runs no commands, so calling it leaves the project unchanged.
    /// </summary>
    public class SYBETROParsedCmdFLUSH_GAP_SKIP: BuildtimeCommand
    {
        /// <summary>
        /// This is the same setup as the update command; only the command string and description
        /// differ.
        /// </summary>
        protected override void InitInternal()
        {
            // This table must be assigned before CommandInfo below, which reads the description
            // and parameter text from it.
            base.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Skip update of Flush and Gap object." },
                { CultureInfo.InvariantCulture, "paramDesc0", "Name" },
            };
            // The command string matches the Name in this script's header block with the SYBETRO
            // MCR prefix added.
            base.CommandInfo = new CComCmdInfo("SYBETRO MCR FLUSH_GAP SKIP", Resources.Description);
            // One string input is declared here as well, so PrepareMacroContent can read args[0]
            // just as the update command does.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.edIn, EParameterType.ptStringin);
        }

        /// <summary>
        /// Builds the script from the same argument, but nothing in the result acts on the bound
        /// name.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Only the DECLARE and SET lines are active. Every later line, including the refresh
            // and group commands, starts with # and is a script comment.
            _macroContent = @"
#=========================================================
# ---- Version       :    V17 IR 9
# ---- Datum         :    08.03.2018 - 13:30
# Revision RV11
# ---- TK
# <MsclCommandInfo>
#	<Name>FLUSH_GAP SKIP</Name>
#	<Description>Skip update of Flush and Gap object.</Description>
#	<Arguments>
#		<Arg desc=""Name"" dir=""IN"" type=""STRING"" />
#	</Arguments>
#  <Override>true</Override>
# </MsclCommandInfo>


DECLARE RefTv3d 0
DECLARE name
SET Name $" + args[0].MsclVal.Name + @"


#MACRO PAUSE (  )

#
###REFRESH OFF
#IF $RefTv3d == 0
#WINDOW REFRESH ( ""Off"", ""Off"" )
#TREEVIEW REFRESH (""Off"")
#MACRO COMMAND ECHO (""Off"")
#ENDIF
#
#TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""changed CSV"", $name)
#TREEVIEW OBJECT_GROUP ADD_OBJECT(""changed CSV"", $name)
#
#
#WINDOW REFRESH ( ""On"", ""On"" )
#WINDOW REFRESH NOW
#TREEVIEW REFRESH ( ""On"" )



";

            // The script is returned the same way as the update command's, with the same false
            // flag.
            return Command.Custom(_macroContent, false);
        }
    }
}
