using IMPluginLib;
using System.Collections.Generic;
using SYBETRO.PW;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdExportIGES_SGSLayout : BuildtimeCommand
	{
		private AutoUpdateState ProjectUpdate = new AutoUpdateState();
		protected override bool ShowMenu => CPolyWorksBase.UseIxvivanFlushAndGap;

		protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum) {
			ProjectUpdate.GatherSwitch(true);
			return base.OnPreExecute(arg_enum);
		}

		protected override void OnPostExecute(ECommandReturnCodes ret) {
			base.OnPostExecute(ret);
			ProjectUpdate.RestoreSwitch();
		}

		protected override void InitInternal()
		{
			Resources = new CommandResources{
				{ System.Globalization.CultureInfo.InvariantCulture, "desc", "Export of PolyLines as SGS or IGES format. " },
				{ System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Export as IGES" },
				{ System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Export as SGS" },
				{ System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Export directory" },
			};
			
			CommandInfo = new CComCmdInfo("SYBETRO MCR SYBETRO EXPORT POLYLINES", Resources.Description);
			
			{
				var parm = CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIn, EParameterType.eptString);
				parm.ValuesSet("Yes,No,Default");
				parm.StringDefaultValue = "Default";
			}
			{
				var parm = CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIn, EParameterType.eptString);
				parm.ValuesSet("Yes,No,Default");
				parm.StringDefaultValue = "Default";
			}
			{
				var parm = CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.epdIn, EParameterType.eptString);
				parm.StringDefaultValue = "";
			}
		}

		
		
		protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
		{
			_macroContent = @"
#=========================================================
# ---- Version       :    V17 IR 3
# ---- Datum         :    22.08.2017 - 16:30
# Revision RV05
# ---- XY
#
#Makro zum Export aller ausgewählten / aller Sp&B Werkzeuge als IGES und / oder SGS. 
#
#Makroaufrufe
#Export SGS AC-Vline AuswahlV12   Makro zum SGS Export desr SP&B Werkzeuge vom Typ IXVIVAN ACVline  
#Export SGS Layout2-neuV12   Makro zum SGS Export der SP&B Werkzeuge aller anderen Typen außer IXVIVAN ACVline

#AcVline, Hline Vline

# <MsclCommandInfo>
#	<Name>SYBETRO EXPORT POLYLINES</Name>
#	<Description>Export of PolyLines as SGS or IGES format. </Description>
#	<Arguments>
#		<Arg desc=""Export as IGES"" dir=""IN"" type=""STRING"" default_value=""Default"" values=""Yes,No,Default"" />
#		<Arg desc=""Export as SGS"" dir=""IN"" type=""STRING"" default_value=""Default"" values=""Yes,No,Default"" />
#		<Arg desc=""Export directory"" default_value="""" dir=""IN"" type=""STRING"" />
#	</Arguments>
# </MsclCommandInfo>

#Übergabeparameter: 

#IGES $" + args[0].MsclVal.Name + @" Bei Yes werden die SP&B Werkzeuge nach IGES Exportiert. 
#SGS $" + args[1].MsclVal.Name + @" Bei Yes werden die SP&B Werkzeuge nach SGS Exportiert. 
#SP $" + args[2].MsclVal.Name + @"  Speicherpfad
#Refresh Off=0
DECLARE RefTv3d 0

#original plane name
DECLARE EBN
DECLARE EBNN
DECLARE SP
DECLARE flagFWD
DECLARE SGS
DECLARE IGES
DECLARE Name
DECLARE AnzahlS
DECLARE AnzahlM
DECLARE AnzahlSP
DECLARE Selektion
DECLARE i
Declare  AnzahlAuswahl
Declare Auswahl
Declare j
Declare Anzahl
Declare Typ

#REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH ( ""Off"" )
    MACRO COMMAND ECHO (""Off"")
ENDIF


#PROJECT UPDATE AUTO_UPDATE (""Off"")

SET IGES $" + args[0].MsclVal.Name + @"
SET SGS $" + args[1].MsclVal.Name + @"
set SP $" + args[2].MsclVal.Name + @"

#SET IGES ""No""
#SET SGS ""Yes""
#set SP ""c:\XY\DL\IXVIVAN Muster\Konturen\""

MACRO ECHO (""${_QUOTES}$0${_QUOTES} ($#): ${_QUOTES}$" + args[0].MsclVal.Name + @"${_QUOTES}, ${_QUOTES}$" + args[1].MsclVal.Name + @"${_QUOTES}, ${_QUOTES}$" + args[2].MsclVal.Name + @"${_QUOTES}"")

TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(Auswahl)
set AnzahlAuswahl size (Auswahl)


if $AnzahlAuswahl  == ""0""
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL
    
Endif

#Objekte zum Export verwenden
TREEVIEW GAUGE NAME SELECTED GET(Name)
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT ALL
TREEVIEW GAUGE SELECT ALL
TREEVIEW FEATURE SELECT ALL
EDIT OBJECT USE ()


#Export IGES
if $IGES == ""Yes""     
    set AnzahlSP size (Name)
    set i 1
    
    while $i <= $AnzahlSP
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name[$i]} *"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name[$i]}*"")
        TREEVIEW CROSS_SECTION SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT NONE
        TREEVIEW FEATURE COUNT SELECTED GET (Anzahl)
        if $Anzahl > ""0""
            FILE EXPORT_OBJECT PRIMITIVES_AND_CROSS_SECTIONS_TO_IGES2( ""${SP}\${Name[$i]}.igs"", )
        ENDIF        
        
        ++ i
    EndWhile 
Endif 


#ExportSGS
if $SGS == ""Yes""     
    set AnzahlSP size (Name)
    set i 1
    
    while $i <= $AnzahlSP
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name[$i]} *"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name[$i]}*"")
        TREEVIEW CROSS_SECTION SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT NONE
        TREEVIEW FEATURE COUNT SELECTED GET (Anzahl)
        if $Anzahl > ""0""
            TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET (Typ,$Name[$i])
            set flagFWD 0
            if $Typ == ""IXVIVAN AC-VLine""
                set flagFWD ""1""       
            ENDIF
            
            if $Typ == ""AutoDirections =90, VLine""
                set flagFWD ""1""       
            ENDIF                
            
            if $Typ == ""AutoDirections =90, HLine""
                set flagFWD ""1""       
            ENDIF        
            
            if $Typ == ""AlongOrgDirections HLine, HLine""
                set flagFWD ""1""       
            ENDIF                    
            
            if $flagFWD == ""1""
                SYBETRO MCR FLUSH_GAP EXPORT SGS_AC_VLINE ($Name[$i],$SP)
            else
                
                SYBETRO MCR FLUSH_GAP EXPORT SGS LAYOUT ($Name[$i],$SP)
            endif
        ENDIF       
        ++ i
    EndWhile 
Endif       

WINDOW REFRESH ( ""On"", ""On"" )
WINDOW REFRESH NOW
TREEVIEW REFRESH ( ""On"" )
TREEVIEW REFRESH 
#PROJECT UPDATE AUTO_UPDATE (""On"")

";
			return MsclEngine.Command.Custom(_macroContent, false);
		}
	}
}
