/*
 * Registers a command that splits the project's CAD references into an old and a new group and
 * then duplicates the new group into measured data. InitInternal sets up the description, menu
 * entry and command name. PrepareMacroContent then returns a fixed macro script; the command's
 * arguments are not used.
 */
using System;
using System.Collections.Generic;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.MsclMacros;



namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdCAD_Duplicate : BuildtimeCommand
    {
        #region Initialization

        /// <summary>
        /// The menu entry shows only while the UseIxvivanFlushAndGap switch in the shared base is
        /// on.
        /// </summary>
        protected override bool ShowMenu => SYBETRO.PW.CPolyWorksBase.UseIxvivanFlushAndGap;

        protected override void InitInternal()
        {
            // Entries keyed "" are the default language, and entries keyed "de" give German text;
            // here both carry the same strings.
            Resources = new CommandResources
            {
               { "", "desc", "CAD-verdoppeln." },
               { "", "menuLoc", @"Spalt Bündigkeit\CAD\Verdoppeln"},
               { "de", "desc", "CAD-verdoppeln." },
               { "de", "menuLoc", @"Spalt Bündigkeit\CAD\Verdoppeln"}
            };

            CommandInfo = new CComCmdInfo(
               name: "SYBETRO MCR SYBETRO CAD DUPLICATE",
               desc: Resources.Description
            );

            // The menu path is the shared Mscl.CmdMenuPrefix joined to the localized MenuLocation,
            // so the entry sits under the common command menu.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);

        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The macro first saves the auto-update state and has the user pick the old models. It
            // groups them as "CAD alt" and inverts the reference selection, so every other
            // reference goes into "CAD neu". Then "CAD neu" is duplicated, the selection is
            // converted to data, and the "CAD neu" group is set to ignored. Auto-update is
            // switched back on only if it was on before.
            _macroContent = @"
#===============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2017 IR7 (build 5433)
# ---- Datum         :    Donnerstag, 18. Januar 2018 - 10:27:10
#---------------------------------------------------------------

# <MsclCommandInfo>
#	<Name>SYBETRO CAD DUPLICATE</Name>
#	<Description>CAD-verdoppeln.</Description>
#	<Description_de>CAD-verdoppeln.</Description_de>
#	<MenuLocation>Spalt Bündigkeit\CAD\Verdoppeln</MenuLocation>
#	<MenuLocation_de>Spalt Bündigkeit\CAD\Verdoppeln</MenuLocation_de>
# </MsclCommandInfo>


DECLARE Autoup


#Autoup
PROJECT UPDATE AUTO_UPDATE GET ( Autoup )

#alte CAD gruppieren
MACRO GUIDING_INSTRUCTIONS ( ""On"",""Wählen Sie die alten CAD Modelle aus."",,,""On"")
TREEVIEW REFERENCE GROUP ( ""CAD alt"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""CAD alt"" )
TREEVIEW REFERENCE SELECT INVERT
TREEVIEW REFERENCE GROUP ( ""CAD neu"" )



#neue CAD Modelle in ISt konvertieren
TREEVIEW OBJECT SELECT NONE 
TREEVIEW OBJECT_GROUP SELECT (""CAD neu"" )
EDIT OBJECT DUPLICATE (  )
REFERENCE CONVERT_TO_DATA ( )
TREEVIEW OBJECT SELECT NONE 
TREEVIEW OBJECT_GROUP SELECT ( ""CAD neu"" )
EDIT OBJECT IGNORE (  )


IF $Autoup == ""On""
    PROJECT UPDATE AUTO_UPDATE ( ""On"" )
    ENDIF";
            return Command.Custom(_macroContent);
        }

        #endregion
    }
}
