/*
 * Runs a fixed macro script that mirrors the selected flush-and-gap gauges and their related
 * objects about the ZX plane, then renames every mirrored copy. InitInternal registers the
 * description and menu location, and ShowMenu decides whether the entry appears. Each run is
 * bracketed by the shared ProjectUpdate state: OnPreExecute calls GatherSwitch(true) and
 * OnPostExecute calls RestoreSwitch, so the two hooks must stay paired. PrepareMacroContent stores
 * the script in _macroContent and wraps it as a custom command for the engine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using IMPluginLib;
using SYBETRO.PW;
using MsclEngine.COM;
using MsclEngine;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMirroring : BuildtimeCommand 
    {
        #region Properties

        /// <summary>
        /// The menu entry appears only when the UseIxvivanFlushAndGap setting, cast to bool, is
        /// true.
        /// </summary>
        protected override bool ShowMenu => (bool)CPolyWorksBase.UseIxvivanFlushAndGap;

        #endregion

        /// <summary>
        /// ProjectUpdate is switched before the base pre-execution runs, so the switch is already
        /// in effect for the base logic and for the macro itself.
        /// </summary>
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum) {
            ProjectUpdate.GatherSwitch(true);
            return base.OnPreExecute(arg_enum);
        }

        /// <summary>
        /// The order is the reverse of OnPreExecute: base post-processing runs first, and only then
        /// is the switch restored. RestoreSwitch runs whatever return code the command produced.
        /// </summary>
        protected override void OnPostExecute(ECommandReturnCodes ret) {
            base.OnPostExecute(ret);
            ProjectUpdate.RestoreSwitch();
        }

        protected override void InitInternal() {
            Resources = new CommandResources() {
                { CultureInfo.InvariantCulture, "desc",    "Mirroring of Spalt und  Bündigkeit Elementen. " },
                { CultureInfo.InvariantCulture, "menuLoc", @"Spalt Bündigkeit\Spiegeln" }
            };
            // The command name is fixed here, and the description comes from the "desc" entry in
            // the resource table above.
            CommandInfo = new CComCmdInfo("SYBETRO MCR SV_MIRRORING", Resources.Description);
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The args list is not used; the script takes no parameters. The script is reassigned to
        /// _macroContent on every call. Before mirroring, it selects objects named after each
        /// selected gauge, using the _CRS, P and S suffix patterns. Refresh is switched off at the
        /// start and back on at the end, but only when RefTv3d is 0.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args) {
            // The script first records each tree-view count plus one, so that after EDIT OBJECT
            // MIRROR ABOUT_PLANE the indices from that value up to the new count address only the
            // created copies. For example, 10 features before and 14 after gives indices 11 to 14.
            // Each rename loop replaces R with L when FIND_FIRST sets Flag to 1, otherwise L with
            // R, then strips " - gespiegelt" and writes the new name back.
            _macroContent = "\n#=========================================================\r\n# ---- Version       :    V17 IR 3\r\n# ---- Datum         :    22.08.2017 - 16:30\r\n# Revision RV06\r\n# ---- AN\r\n# Aus allen Ausgewählten / allen SP&B Werkzeugen werden Polylinien erzeugt. Mit der Endung P für Primär uns für Sekundär. Dabei können für jedes SP&B Werkzeug mehrere P und S Merkmale erzeugt werden.\r\n#\r\n#Übergabeparameter: Keine\r\n#\r\n#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden.\r\n#---------------------------------------------------------\r\n# <MsclCommandInfo>\r\n#\t<Name>SV_MIRRORING</Name>\r\n#\t<Description>Mirroring of Spalt und  Bündigkeit Elementen. </Description>\r\n#\t<MenuLocation>Spalt Bündigkeit\\Spiegeln</MenuLocation>\r\n# </MsclCommandInfo>\r\n#Refresh Off=0\r\nDECLARE RefTv3d 0\r\nDECLARE AnzCr\r\nDECLARE AnzFea\r\nDECLARE AnzGap\r\nDECLARE i\r\nDECLARE Text\r\nDECLARE Name\r\nDECLARE NameN\r\nDECLARE LStr\r\nDECLARE NameGap\r\nDECLARE Anzcomp\r\nDECLARE Anz\r\nDECLARE Flag\r\n\r\n##REFRESH OFF\r\nIF $RefTv3d == 0\r\n    WINDOW REFRESH ( \"Off\", \"Off\" )\r\n    TREEVIEW REFRESH (\"Off\")\r\n    MACRO COMMAND ECHO (\"Off\")\r\nENDIF\r\n\r\n#Objekte Spiegeln\r\nTREEVIEW FEATURE COUNT GET  ( AnzFea[1] )\r\n++ AnzFea[1]\r\nTREEVIEW GAUGE FLUSH_AND_GAP COUNT GET ( AnzGap[1] )\r\n++ AnzGap[1]\r\n#neu\r\nTREEVIEW COMPARISON_POINT COUNT GET ( Anzcomp[1] )\r\n++ Anzcomp[1]\r\nTREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET ( NameGap )\r\nTREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET ( Anz[1] )\r\nSET i 1\r\nWHILE $i <= $Anz[1]\r\n    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( \"${NameGap[$i]}_CRS\")\r\n    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( \"${NameGap[$i]} P\")\r\n    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( \"${NameGap[$i]} P *\")\r\n    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( \"${NameGap[$i]} S\")\r\n    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( \"${NameGap[$i]} S *\")\r\n    ++ i\r\nENDWHILE\r\n#neu Ende\r\nTREEVIEW CROSS_SECTION COUNT GET ( AnzCr[1] )\r\n++ AnzCr[1]\r\nTREEVIEW GAUGE FLUSH_AND_GAP COUNT GET ( AnzGap[1] )\r\n++ AnzGap[1]\r\nEDIT OBJECT MIRROR ABOUT_PLANE ( \"ZX\", 0.0, )\r\nTREEVIEW FEATURE COUNT GET ( AnzFea[2] )\r\nTREEVIEW CROSS_SECTION COUNT GET ( AnzCr[2] )\r\nTREEVIEW GAUGE FLUSH_AND_GAP COUNT GET ( AnzGap[2] )\r\nTREEVIEW COMPARISON_POINT COUNT GET ( Anzcomp[2] )\r\n\r\n#Polylinien umbennen\r\nset i $AnzFea[1]\r\nWHILE $AnzFea[2] >= $i\r\n    TREEVIEW FEATURE NAME GET ( $i,  Name)\r\n    MACRO STRING FIND_FIRST ( $Name, \"R\", \"1\",Flag )\r\n    if $Flag == 1\r\n        MACRO STRING REPLACE ( $Name,\"R\",\"L\",\"1\",\"1\",NameN )\r\n    ELSE\r\n        MACRO STRING REPLACE ( $Name,\"L\",\"R\",\"1\",\"1\",NameN )\r\n    ENDIF\r\n    MACRO STRING LENGTH GET ( $NameN,LStr)\r\n    MACRO STRING REPLACE ( $NameN,\" - gespiegelt\",\"\",\"1\",\"$LStr\",NameN )\r\n    TREEVIEW OBJECT PROPERTIES NAME ( $NameN,$Name)\r\n    ++i\r\nENDWHILE\r\n\r\n#Schnitte umbennen\r\nset i $AnzCr[1]\r\nWHILE $AnzCr[2] >= $i\r\n    TREEVIEW CROSS_SECTION NAME GET ( $i,  Name)\r\n    MACRO STRING FIND_FIRST ( $Name, \"R\", \"1\",Flag )\r\n    if $Flag == 1\r\n        MACRO STRING REPLACE ( $Name,\"R\",\"L\",\"1\",\"1\",NameN )\r\n    ELSE\r\n        MACRO STRING REPLACE ( $Name,\"L\",\"R\",\"1\",\"1\",NameN )\r\n    ENDIF        \r\n    MACRO STRING LENGTH GET ( $NameN,LStr)\r\n    MACRO STRING REPLACE ( $NameN,\" - gespiegelt\",\"\",\"1\",\"$LStr\",NameN )\r\n    TREEVIEW OBJECT PROPERTIES NAME ( $NameN,$Name)\r\n    \r\n    ++i\r\nENDWHILE\r\n\r\n#GD&T umbennen\r\nset i $AnzGap[1]\r\nWHILE $AnzGap[2] >= $i\r\n    TREEVIEW GAUGE FLUSH_AND_GAP NAME GET ( $i,  Name)\r\n    MACRO STRING FIND_FIRST ( $Name, \"R\", \"1\",Flag )\r\n    if $Flag == 1\r\n        MACRO STRING REPLACE ( $Name,\"R\",\"L\",\"1\",\"1\",NameN )\r\n    ELSE\r\n        MACRO STRING REPLACE ( $Name,\"L\",\"R\",\"1\",\"1\",NameN )\r\n    ENDIF        \r\n    MACRO STRING LENGTH GET ( $NameN,LStr)\r\n    MACRO STRING REPLACE ( $NameN,\" - gespiegelt\",\"\",\"1\",\"$LStr\",NameN )\r\n    TREEVIEW OBJECT PROPERTIES NAME ( $NameN,$Name)\r\n    ++i\r\nENDWHILE\r\n\r\n#Vergleichspunte umbennen\r\nset i $Anzcomp[1]\r\nWHILE $Anzcomp[2] >= $i\r\n    TREEVIEW COMPARISON_POINT NAME GET ( $i,  Name)\r\n    MACRO STRING FIND_FIRST ( $Name, \"R\", \"1\",Flag )\r\n    if $Flag == 1\r\n        MACRO STRING REPLACE ( $Name,\"R\",\"L\",\"1\",\"1\",NameN )\r\n    ELSE\r\n        MACRO STRING REPLACE ( $Name,\"L\",\"R\",\"1\",\"1\",NameN )\r\n    ENDIF        \r\n    MACRO STRING LENGTH GET ( $NameN,LStr)\r\n    MACRO STRING REPLACE ( $NameN,\" - gespiegelt\",\"\",\"1\",\"$LStr\",NameN )\r\n    TREEVIEW OBJECT PROPERTIES NAME ( $NameN,$Name)\r\n    ++i\r\nENDWHILE\r\n\r\n\r\n\r\nIF $RefTv3d == 0\r\n    WINDOW REFRESH ( \"On\", \"On\" )\r\n    WINDOW REFRESH NOW\r\n    TREEVIEW REFRESH ( \"On\" )\r\n    \r\nENDIF";
            // The engine receives the stored _macroContent text as a custom command.
            return MsclEngine.Command.Custom(_macroContent, false);
        }

        /// <summary>
        /// Carries whatever GatherSwitch changes until RestoreSwitch puts it back. There is one
        /// instance per command object.
        /// </summary>
        private AutoUpdateState ProjectUpdate = new AutoUpdateState();
    }
}
