using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdDeleteAlign : BuildtimeCommand
    {

        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources();
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "desc", "It deletes all align objects in treeview.");


            CommandInfo
                = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR ALIGN_DELETE",
                Resources.Description);
        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            _macroContent = "\n" + @"#==========================================================

# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2017 IR11 (build 6618)
# ---- Datum         :    Montag, 23. April 2018 - 13:41:54
#----------------------------------------------------------

# <MsclCommandInfo>
#	<Name>ALIGN_DELETE</Name>
#	<Description>It deletes all align objects in treeview.</Description>
# </MsclCommandInfo>

DECLARE RefTv3d 0
DECLARE AnzGR
DECLARE i 1
DECLARE AnzAusr
DECLARE NameAusr

IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH ( ""Off"" )
    MACRO COMMAND ECHO ( ""Off"" )
ENDIF

TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( AnzGr )

while $i <= $AnzGR
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( AnzGr )
    TREEVIEW DATA_ALIGNMENT COUNT GET ($i, AnzAusr )
    TREEVIEW DATA_ALIGNMENT SELECT ( $i,  1 )
    ALIGN DATA_ALIGNMENT ACTIVE ( , , ""Off"" )
    TREEVIEW OBJECT SELECT NONE
    
    TREEVIEW DATA_ALIGNMENT SELECT RANGE ( $i, 2, $AnzAusr, ""On"" )
    EDIT OBJECT DELETE 
    ++ i
ENDWHILE

#Refresh ON
#IF $RefTv3d == 0
#    WINDOW REFRESH ( ""On"", ""On"" )
#    WINDOW REFRESH NOW
#    TREEVIEW REFRESH ( ""On"" ) 
#ENDIF";

            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
