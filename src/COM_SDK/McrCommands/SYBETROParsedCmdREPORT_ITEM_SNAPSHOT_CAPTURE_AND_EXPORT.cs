/*
 * Registers a menu command whose script captures a snapshot of the 3D view into the tree, names it
 * and exports it as a JPEG into a folder. InitInternal fills Resources first, and CommandInfo then
 * reads its description, parameter labels and menu path from it. PrepareMacroContent later pastes
 * the two argument values into the script text. A value of "0" in either makes the script ask the
 * user instead.
 */
using System.Linq;
using System.Windows.Forms;
using MsclEngine;
using MsclEngine.COM;
using IMEditLib;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The two string inputs, snapshot name and then folder, are read by position in
    /// PrepareMacroContent, so their order here must match.
    /// </summary>
    public class SYBETROParsedCmdREPORT_ITEM_SNAPSHOT_CAPTURE_AND_EXPORT : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            
            // construct a bunch of resources at once
            var parsedCmdResources = new CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Report\\Capture and Export Snapshot..." },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Creates snapshot from 3D view with specified name and exports to defined folder" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Snapshot" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Folder Path" },
                { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Report\\Schnappschuss erzeugen und exportieren..." },
                { new System.Globalization.CultureInfo("de"), "desc", "Ermöglicht den Export eines Schnappschusses in vorgegeben Ordner mit gewünschtem Namen" },
                { new System.Globalization.CultureInfo("de"), "paramDesc0", "Schnappschuss" },
                { new System.Globalization.CultureInfo("de"), "paramDesc1", "Speicherpfad" },
            };
            
            // Resources must be assigned before the lines below, since the description, both
            // parameter labels and the menu path are all read back from it.
            Resources = parsedCmdResources;

            CommandInfo = new CComCmdInfo("SYBETRO MCR REPORT_ITEM SNAPSHOT CAPTURE_AND_EXPORT", Resources.Description);

            // create parameters only using data in parsedCmdResources
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "0";
            // The default "0" is the sentinel the script tests for: an unset folder or name makes
            // it prompt, and a prompt still left at "0" ends the script with "No Error".
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "0";

            // create menu locationas well
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Needs at least two arguments: the Name of args[0] becomes the snapshot name and that of
        /// args[1] the folder, each inserted as raw text into a DECLARE line.
        /// </summary>
        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {   
            
        // In this interpolated string, ${{ImagePath}} emits a literal ${ImagePath} for the script
        // engine, while ${args[...]} is filled in by C#. The script saves the tree selection and
        // the report destination first, reads the report item count before capturing, then selects
        // the item at that count, renames it and exports it under the name read back from the
        // tree. It then restores the destination and pops the selection.
        _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#    <Name>REPORT_ITEM SNAPSHOT CAPTURE_AND_EXPORT</Name>
#    <MenuLocation>Pelrebex-3d macros\Report\Capture and Export Snapshot...</MenuLocation>
#    <MenuLocation_de>Pelrebex-3d Makros\Report\Schnappschuss erzeugen und exportieren...</MenuLocation_de>
#    <Description>Creates snapshot from 3D view with specified name and exports to defined folder</Description>
#    <Description_de>Ermöglicht den Export eines Schnappschusses in vorgegeben Ordner mit gewünschtem Namen</Description_de>
#    <Arguments>
#           <Arg desc=""Snapshot"" desc_de=""Schnappschuss"" dir=""IN"" type=""STRING"" default_value=""0""/>
#           <Arg desc=""Folder Path"" desc_de=""Speicherpfad"" dir=""IN"" type=""STRING"" default_value=""0""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE Vargin $#
DECLARE Vargout

DECLARE count
DECLARE NameSnapshot ${args[0].MsclVal.Name}
DECLARE ExportNameSnapshot
DECLARE ImagePath ${args[1].MsclVal.Name}
DECLARE ReportObjectDestination

TREEVIEW OBJECT SELECT PUSH

#Ziel: Baumansicht
REPORT_ITEM OPTIONS DESTINATION GET ( ReportObjectDestination )
REPORT_ITEM OPTIONS DESTINATION ( ""Tree View"" )

IF $ImagePath == ""0""
    
    MACRO INPUT FOLDER_PATH ( ImagePath, ""Bitte Speicherpfad festlegen"",  )
    IF $ImagePath == ""0""
        MACRO END ( ""No Error"" )
    ENDIF    
ENDIF   

#Anzahl der Reportobcountekte abfragen
TREEVIEW REPORT_ITEM COUNT GET ( count )

IF $NameSnapshot == ""0""
    
    #Namen für neuen Schnappschuss eingeben
    MACRO INPUT STRING( NameSnapshot, ""Neuen Schnappschuss erzeugen"", ""Name des neuen Schnappschusses:"" , )
    IF $NameSnapshot == ""0""
        MACRO END ( ""No Error"" )
    ENDIF    
    
ENDIF

#Neuen Schnappschuss erzeugen
REPORT_ITEM SNAPSHOT CAPTURE
TREEVIEW OBJECT SELECT NONE

#Neuen Schnappschuss den eingegebenen Namen zuweisen
TREEVIEW REPORT_ITEM SELECT ( $count, ""On"" )
TREEVIEW OBJECT PROPERTIES NAME( $NameSnapshot, )
TREEVIEW OBJECT PROPERTIES NAME GET( ExportNameSnapshot )

#Schnappschuss in Obcountektpfad exportieren
#Wird unter dem Namen exportiert, mit dem der Schnappschuss in der Baumansicht abgelegt ist
REPORT_ITEM SNAPSHOT EXPORT  ( ""${{ImagePath}}\$ExportNameSnapshot"", ""jpg"" , )

TREEVIEW OBJECT SELECT NONE
REPORT_ITEM OPTIONS DESTINATION ( $ReportObjectDestination )
TREEVIEW OBJECT SELECT POP

";
        // trackExecution false keeps this script out of the command history.
        return Command.Custom(_macroContent, trackExecution: false);
           
        }
    }
}
