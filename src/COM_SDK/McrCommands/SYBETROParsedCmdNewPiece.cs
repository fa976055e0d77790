/*
 * Runs a fixed macro that creates a new piece and deletes the selection made from the best-fit
 * data group together with all polylines. It then calls REMOVE_OBJECT on the original data group
 * and sets all cross sections to extract from measured surface data. The pre- and post-execution
 * hooks bracket each run with GatherSwitch(true) and RestoreSwitch on ProjectUpdate, in that
 * order.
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
    public class SYBETROParsedCmdNewPiece : BuildtimeCommand 
    {
        #region Properties

        protected override bool ShowMenu => (bool)CPolyWorksBase.UseIxvivanFlushAndGap;

        #endregion

        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum) {
            ProjectUpdate.GatherSwitch(true);
            return base.OnPreExecute(arg_enum);
        }

        protected override void OnPostExecute(ECommandReturnCodes ret) {
            base.OnPostExecute(ret);
            ProjectUpdate.RestoreSwitch();
        }

        protected override void InitInternal() {
            Resources = new CommandResources() {
                { CultureInfo.InvariantCulture, "desc",    "Erzeugt ein neues Teil. " },
                { CultureInfo.InvariantCulture, "menuLoc", @"Spalt Bündigkeit\Neues Teil" }
            };
            CommandInfo = new CComCmdInfo("SYBETRO MCR SV_NEW_PIECE", Resources.Description);
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args) {
            // Each block starts with SELECT NONE so that the delete and the later property change
            // act only on what that block selects. Without it, an earlier selection would carry
            // into EDIT OBJECT DELETE.
            _macroContent = "\n#=========================================================\r\n# ---- Version       :    V17 IR 3\r\n# ---- Datum         :    22.08.2017 - 16:30\r\n# Revision RV05\r\n# ---- AN\r\n#\r\n#------------------------------------------------------------\r\n# <MsclCommandInfo>\r\n#\t<Name>SV_NEW_PIECE</Name>\r\n#\t<Description>Erzeugt ein neues Teil. </Description>\r\n#\t<MenuLocation>Spalt Bündigkeit\\Neues Teil</MenuLocation>\r\n# </MsclCommandInfo>\r\n\r\n#neues Teil Erzeugen\r\nPIECE NEW (  )\r\n\r\n#Best Fit Daten Löschen\r\nTREEVIEW OBJECT SELECT NONE\r\nTREEVIEW OBJECT_GROUP SELECT ( \"Data Best_fit\", \"On\" )\r\nTREEVIEW FEATURE POLYLINE SELECT ALL\r\nEDIT OBJECT DELETE (  )\r\nTREEVIEW OBJECT SELECT NONE\r\nTREEVIEW OBJECT_GROUP SELECT ( \"Data original\", \"On\" )\r\nTREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )\r\n\r\n#Schnitte auf Alle Scans setzen\r\nTREEVIEW OBJECT SELECT NONE\r\nTREEVIEW CROSS_SECTION SELECT ALL\r\nTREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( \"Surface\", )\r\nTREEVIEW OBJECT SELECT NONE\r\n";
            // The engine receives the stored script text as a custom command.
            return MsclEngine.Command.Custom(_macroContent, false);
        }

        /// <summary>
        /// Holds the switched state between OnPreExecute and OnPostExecute for this command
        /// instance.
        /// </summary>
        private AutoUpdateState ProjectUpdate = new AutoUpdateState();
    }
}
