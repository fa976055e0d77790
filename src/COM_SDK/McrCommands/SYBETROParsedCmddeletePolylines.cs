/*
 * Deletes tree-view objects whose names match a pattern built from the caller's argument.
 * InitInternal declares one input string parameter. PrepareMacroContent splices that argument into
 * a short script that clears the selection, adds two pattern matches to it and deletes everything
 * selected.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmddeletePolylines : BuildtimeCommand
    {

        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources();
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "desc", "Deletes objects with given name pattern. ");
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Pattern");

            CommandInfo
                = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR FLUSH_GAP DELETE POLYLINES",
                Resources.Description);
            // Declares the single IN string parameter that PrepareMacroContent reads as args[0],
            // described by the paramDesc0 resource.
            CommandInfo.CreateParam(Resources.GetParamDescription(0),
                IMPluginLib.EParameterDirection.EPD_IN, IMPluginLib.EParameterType.MSCL_STRING);
        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // Only the argument's variable name is inserted, after a dollar sign, so the script
            // reads that variable's value at run time. For example, if the variable holds Gap, the
            // patterns become "Gap *" and "Gap*". args must hold at least one element. The
            // selection is cleared first so objects selected earlier are not deleted along with
            // the matches.
            _macroContent = "\n" + @"
#=========================================================
# ---- Version       :    V16 IR 2
# ---- Datum         :    15.09.15 - 10:30
# Revision RV03
# Für alle SP&B Werkzeugen der Gruppe changed CSV; unmeasured New CSV werden die alte Polylinien, Schnitte und Polylinien gelöscht und anschließend neu erzeugt. Für die Gruppe unchanged CSV wird die neue SP&B gelöscht. Alle die nicht in einer Grupppe sind sind alte SP&B Werkzeuge die nicht mehr in der neuen CSV Datei vorhanden und wird gelöscht. 
#
#Übergabeparameter: -
#Makroaufrufe: SYBETRO MCR CREATE POLYLINES STANDARD
#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden. Dafür muss vorher die alte Referenz und die verdoppelte in die Daten kopierte neue Referenz gelöscht sein. 

# <MsclCommandInfo>
#	<Name>FLUSH_GAP DELETE POLYLINES</Name>
#	<Description>Deletes objects with given name pattern. </Description>
#      <Arguments>
#		<Arg desc=""Pattern"" dir=""IN"" type=""STRING"" />
#      </Arguments>
# </MsclCommandInfo>

DECLARE Name $" + args[0].MsclVal.Name + @"

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$Name *"")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$Name*"")
EDIT OBJECT DELETE




";

            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
