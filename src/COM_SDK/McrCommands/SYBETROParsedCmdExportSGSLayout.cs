/*
 * Registers a command that, when run, builds a script in the host's macro language and hands it
 * back for execution. The script takes a flush-and-gap gauge and derives points, a vector and a
 * section plane from it. It aligns the measured data to these, stitches exported polyline pieces
 * into two point chains, and writes them into a .sgs text file in the given folder. InitInternal
 * declares a description and two string inputs, which PrepareMacroContent splices into the script
 * by variable name. OnPreExecute and OnPostExecute bracket the run by saving and restoring
 * auto-update switches through the ProjectUpdate field. Menu visibility follows a static flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;


using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;
using SYBETRO;
using SYBETRO.PW;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYBETRO.MsclMacros;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The overrides below are hooks on BuildtimeCommand. RestoreSwitch in OnPostExecute depends on
    /// GatherSwitch in OnPreExecute having run earlier on the same instance, because both work on
    /// the ProjectUpdate field.
    /// </summary>
    public class SYBETROParsedCmdExportSGSLayout : BuildtimeCommand
    {

        /// <summary>
        /// It is created once per command object and lives as long as that object, so the switch
        /// state captured before the run is still there when it is restored afterwards. No other
        /// member of this class reads or replaces it.
        /// </summary>
        AutoUpdateState ProjectUpdate = new AutoUpdateState();


        /// <summary>
        /// The command is offered in the menu only while CPolyWorksBase.UseIxvivanFlushAndGap is
        /// true.
        /// </summary>
        protected override bool ShowMenu
        {
            get
            {
                // The static flag is read on every access and never cached, so a change to it
                // shows up the next time the menu asks.
                return CPolyWorksBase.UseIxvivanFlushAndGap;
            }
        }

        /// <summary>
        /// The switches are captured before the base call, so the stored state is what was in
        /// effect before the base class or the macro could change anything.
        /// </summary>
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            // Store the state of the project and 
            // automatic update options in a structured way that is 
            // resilient against exceptions.
            ProjectUpdate.GatherSwitch();
            // The base result is passed through unchanged, so this override never blocks execution
            // on its own.
            return base.OnPreExecute(arg_enum);
        }

        /// <summary>
        /// The return code is not inspected here, so the switches are restored whatever the run
        /// returned, including failure codes.
        /// </summary>
        protected override void OnPostExecute(ECommandReturnCodes ret)
        {
            // Base post-processing runs while the switches are still as the macro left them. They
            // are put back only after it returns.
            base.OnPostExecute(ret);
            // Restore the state of the automatic update options from 
            // hwat was stored in the OnPreExecute method.
            ProjectUpdate.RestoreSwitch();
        }

        /// <summary>
        /// Resources must be assigned before CommandInfo is built, because both the description and
        /// the parameter texts are read back from it. The two CreateParam calls declare the inputs
        /// in the order PrepareMacroContent indexes them: args[0] is the tool name and args[1] is
        /// the export folder.
        /// </summary>
        protected override void InitInternal()
        {
            // Every entry is registered under the invariant culture, so each key has a single text
            // whatever the user's culture. The desc text and the two argument texts match the
            // MsclCommandInfo header embedded in the script.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Special flush and gap function. "},
                { CultureInfo.InvariantCulture, "paramDesc0", "Tool name" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Export path"}
            };

            // This is the name under which the command is registered. Its description is taken
            // from the desc entry created just above.
            CommandInfo = new CComCmdInfo(
                "SYBETRO MCR FLUSH_GAP EXPORT SGS LAYOUT",
                Resources.Description
            );
            // The first input is an IN string holding the tool name. The script uses it as the
            // prefix for every name pattern it searches.
            CommandInfo.CreateParam(
                Resources.GetParamDescription(0),
                EParameterDirection.IN,
                EParameterType.STRING
            );
            // The second input is an IN string holding the output folder. The script writes the
            // .sgs file into it, named after the tool.
            CommandInfo.CreateParam(
                Resources.GetParamDescription(1),
                EParameterDirection.IN,
                EParameterType.STRING
            );
        }

        /// <summary>
        /// The script is rebuilt on every call and kept in _macroContent before it is wrapped.
        /// Argument values are never inserted into it: each argument's MsclVal.Name is written
        /// after a $, so the script reads the caller's variable of that name. For example, if
        /// args[0] names Tool, the script line becomes "set EBN  $Tool", copying Tool's value into
        /// EBN and EBN2. Indexing args[0] and args[1] needs at least two arguments.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            #region Macro Content
            // The script first turns refresh off. It creates and deletes a dummy point to learn
            // the nominal and measured name suffixes: the names go into a temp file, and after
            // splitting on "-" the second field becomes State[1] and State[2]. It then collects
            // features named with the tool prefix plus " P" or " S". It continues only if the Gap
            // control's nominal is not "0". It derives points, a line from A1 to BA, and a section
            // plane, swaps nominal and measured, and aligns to them. It realigns if A1's X is at
            // most BA's X, and again if A2's Y is at least 0.
            _macroContent =
 "\n"+
 "#=========================================================\r\n"+
 "# ---- Version       :    V17 IR 3\r\n"+
 "# ---- Datum         :    22.08.2017 - 16:30\r\n"+
 "# Revision RV05\r\n"+
 "# ---- XY\r\n"+
 "#\r\n"+
 "#Makro zum SGS Export aller SP&B Typen außer IXVIVAN ACVline. Diese Makro wird durch das Makro Export IGES-SGS LayoutV12 aufgerufen.\r\n"+
 "#\r\n"+
 "#Übergabeparameter: \r\n"+
 "#set EBN2  $"+ args[0].MsclVal.Name +" Name des Sp&B Werkzeuges\r\n"+
 "#set SP $"+ args[1].MsclVal.Name +" Speicherpfad\r\n"+
 "\r\n"+
 "# <MsclCommandInfo>\r\n"+
 "#\t<Name>FLUSH_GAP EXPORT SGS LAYOUT</Name>\r\n"+
 "#\t<Description>Special flush and gap function. </Description>\r\n"+
 "#\t<Arguments>\r\n"+
 "#\t\t<Arg desc=\"Tool name\" dir=\"IN\" type=\"STRING\" />\r\n"+
 "#\t\t<Arg desc=\"Export path\" dir=\"IN\" type=\"STRING\" />\r\n"+
 "#\t</Arguments>\r\n"+
 "# </MsclCommandInfo>\r\n"+
 "\r\n"+
 "#Refresh Off=0\r\n"+
 "DECLARE RefTv3d 0\r\n"+
 "\r\n"+
 "Declare Name\r\n"+
 "Declare NameAS\r\n"+
 "Declare NameS\r\n"+
 "Declare NameES\r\n"+
 "Declare NameA1\r\n"+
 "Declare NameA2\r\n"+
 "Declare NameBA\r\n"+
 "Declare NameVA\r\n"+
 "Declare WertY\r\n"+
 "Declare WertVAX\r\n"+
 "Declare EBN\r\n"+
 "Declare EBNN\r\n"+
 "Declare Angepasst\r\n"+
 "DECLARE AbstandS\r\n"+
 "Declare i\r\n"+
 "Declare j\r\n"+
 "Declare AnzahlM\r\n"+
 "Declare Anzahl\r\n"+
 "Declare AnzahlA\r\n"+
 "Declare AnzahlP\r\n"+
 "Declare AnzahlS\r\n"+
 "Declare AnzahlP2\r\n"+
 "Declare AnzahlS2\r\n"+
 "Declare AnzahlG\r\n"+
 "Declare ASP\r\n"+
 "Declare Auswahl\r\n"+
 "Declare SP\r\n"+
 "Declare NameVA1\r\n"+
 "Declare DC\r\n"+
 "DECLARE X\r\n"+
 "Declare Y\r\n"+
 "Declare Sampel 0.05\r\n"+
 "Declare AnzahlPol\r\n"+
 "Declare NamePol\r\n"+
 "DECLARE XP\r\n"+
 "DECLARE XS\r\n"+
 "DECLARE XA\r\n"+
 "DECLARE XE\r\n"+
 "Declare APP\r\n"+
 "Declare APS\r\n"+
 "Declare NameP\r\n"+
 "DECLARE AnzahlPG\r\n"+
 "Declare NamePS\r\n"+
 "DECLARE YA\r\n"+
 "DECLARE YE\r\n"+
 "Declare AnzahlL\r\n"+
 "Declare AnzahlSH\r\n"+
 "DECLARE AbstanS\r\n"+
 "Declare Typ\r\n"+
 "Declare EBN2\r\n"+
 "Declare Ausrichtung\r\n"+
 "Declare NameB1\r\n"+
 "Declare WertX\r\n"+
 "Declare gedrehtP\r\n"+
 "Declare gedrehtS\r\n"+
 "Declare YP\r\n"+
 "Declare ZP\r\n"+
 "Declare AnzahlPP\r\n"+
 "Declare NamePP\r\n"+
 "Declare dPP\r\n"+
 "Declare dSS\r\n"+
 "Declare AnzahlPH\r\n"+
 "Declare AnzahlP2H\r\n"+
 "Declare AnzahlP3H\r\n"+
 "DECLARE WertL\r\n"+
 "Declare AbstanP\r\n"+
 "Declare AbstandP\r\n"+
 "Declare AbstandD \r\n"+
 "Declare counterX\r\n"+
 "Declare counterY\r\n"+
 "DECLARE AbstandDmin\r\n"+
 "Declare AnzahlD\r\n"+
 "DECLARE AnzahlSG\r\n"+
 "Declare Alignment\r\n"+
 "DECLARE Index\r\n"+
 "DECLARE IndexN\r\n"+
 "DECLARE NameAL\r\n"+
 "DECLARE NameFP\r\n"+
 "DECLARE NameFS\r\n"+
 "DECLARE NameLI\r\n"+
 "# Variables\r\n"+
 "DECLARE State\r\n"+
 "DECLARE ReadColumn\r\n"+
 "\r\n"+
 "# Constants\r\n"+
 "DECLARE DUMMY \"dummyPoint\"\r\n"+
 "DECLARE TEMP_FILE \"$_TEMP_PATH\\Extensions.txt\"\r\n"+
 "DECLARE NOMINAL \"Nominal\"\r\n"+
 "DECLARE MEASURED \"Measured\"\r\n"+
 "DECLARE ON \"On\"\r\n"+
 "DECLARE OFF \"Off\"\r\n"+
 "DECLARE YES \"Yes\"\r\n"+
 "DECLARE NO \"No\"\r\n"+
 "DECLARE ASCII \"Ascii\"\r\n"+
 "DECLARE SEPERATOR \"-\"\r\n"+
 "\r\n"+
 "\r\n"+
 "\r\n"+
 "##REFRESH OFF\r\n"+
 "IF $RefTv3d == 0\r\n"+
 "    WINDOW REFRESH ( \"Off\", \"Off\" )\r\n"+
 "    TREEVIEW REFRESH (\"Off\")\r\n"+
 "    MACRO COMMAND ECHO ($OFF)\r\n"+
 "ENDIF\r\n"+
 "\r\n"+
 "FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( \"On\" )\r\n"+
 "# store actual treeview selection\r\n"+
 "TREEVIEW OBJECT SELECT PUSH\r\n"+
 "# and delete dummypoint afterwards\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "FEATURE PRIMITIVE POINT CREATE (0,0,0,$NOMINAL, $DUMMY)\r\n"+
 "FEATURE PRIMITIVE POINT CREATE (0,0,0,$MEASURED, $DUMMY)\r\n"+
 "TREEVIEW OBJECT SELECT( $DUMMY )\r\n"+
 "TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL\r\n"+
 "TREEVIEW OBJECT PROPERTIES NAME GET ( State[1] )\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW OBJECT SELECT ( $DUMMY )\r\n"+
 "TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED\r\n"+
 "\r\n"+
 "TREEVIEW OBJECT  PROPERTIES NAME GET ( State[2] )\r\n"+
 "EDIT OBJECT DELETE ( $DUMMY )\r\n"+
 "DATA_FILE CREATE ( $TEMP_FILE, $ASCII, $YES)\r\n"+
 "DATA_FILE APPEND LINE ( $TEMP_FILE, $State[1])\r\n"+
 "DATA_FILE APPEND LINE ( $TEMP_FILE, $State[2])\r\n"+
 "DATA_FILE READ LINE_FIELDS ( $TEMP_FILE,1, ReadColumn, $SEPERATOR, $OFF)\r\n"+
 "SET State[1] \"-$ReadColumn[2]-\"\r\n"+
 "DATA_FILE READ LINE_FIELDS ( $TEMP_FILE,2, ReadColumn, $SEPERATOR, $OFF)\r\n"+
 "SET State[2] \"-$ReadColumn[2]-\"\r\n"+
 "SYSTEM COMMAND EXEC(\"On\",\"del\", $TEMP_FILE)\r\n"+
 "TREEVIEW OBJECT SELECT POP\r\n"+
 "\r\n"+
 "\r\n"+
 "##Prejkt Aktualisierung aus\r\n"+
 "#PROJECT UPDATE AUTO_UPDATE ( \"Off\" )\r\n"+
 "\r\n"+
 "#Variablen Übergabe\r\n"+
 "set EBN  $"+ args[0].MsclVal.Name +"\r\n"+
 "set EBN2  $"+ args[0].MsclVal.Name +"\r\n"+
 "set SP $"+ args[1].MsclVal.Name +"\r\n"+
 "\r\n"+
 "\r\n"+
 "#set EBN  \"L8404 1_NIERE\"\r\n"+
 "#set EBN2  \"L8404 1_NIERE\"\r\n"+
 "#set SP \"c:\\XY\\Dienstleistung\\170403 Erweiterung IXVIVAN Spalt- Versatzmessung - IXVIVAN München - Berger\\180629 Work\\PW2017_IXVIVAN_SpaltVersatz_G32_S_V_Files\\user-data\\Output\\3_1\\\"\r\n"+
 "\r\n"+
 "CONFIG MODIFY DEFAULT_NAME LINE( \"${EBN} Vektor\" )\r\n"+
 "CONFIG MODIFY DEFAULT_NAME POINT ( \"${EBN} Punkt\" )\r\n"+
 "\r\n"+
 "#Schnitte +SP&B-Werkzeuges ermittel\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW CROSS_SECTION SELECT ALL\r\n"+
 "TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL\r\n"+
 "EDIT OBJECT USE\r\n"+
 "\r\n"+
 "TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET(1, NameAL)\r\n"+
 "TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP INDEX GET($NameAL, Alignment)\r\n"+
 "TREEVIEW DATA_ALIGNMENT COUNT GET(1, Index)\r\n"+
 "TREEVIEW FEATURE COUNT GET(AnzahlA)\r\n"+
 "\r\n"+
 "#Name des Schnittes-Werkzeuges ermittel\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${EBN}_*\",)\r\n"+
 "TREEVIEW CROSS_SECTION NAME SELECTED GET(NameS)        \r\n"+
 "\r\n"+
 "\r\n"+
 "#Name + Anzahl S und P\r\n"+
 "SET Name $EBN\r\n"+
 "set EBNN $Name\r\n"+
 "set NameLI $Name\r\n"+
 "#SYBETRO STRING LEFT(NameLI,$Name, 7)\r\n"+
 "\r\n"+
 "#\r\n"+
 "\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameLI} P\" )\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameLI} P *\" )\r\n"+
 "TREEVIEW FEATURE NAME SELECTED GET(NameFP)\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameFP[1]} *\")\r\n"+
 "TREEVIEW FEATURE NAME SELECTED GET(NameP) \r\n"+
 "TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP)\r\n"+
 "TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP2)\r\n"+
 "\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameLI} S\" )\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameLI} S*\" )\r\n"+
 "TREEVIEW FEATURE NAME SELECTED GET(NameFS)\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${NameFS[1]} *\")\r\n"+
 "TREEVIEW FEATURE NAME SELECTED GET(NamePS) \r\n"+
 "TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS2)\r\n"+
 "TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS)\r\n"+
 "\r\n"+
 "\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW REFERENCE SELECT ALL\r\n"+
 "VIEW VISIBILITY OBJECT_ELEMENTS RESTORE ( )\r\n"+
 "TREEVIEW OBJECT PROPERTIES HIDE( \"Off\", )\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(\"${Name}\",)\r\n"+
 "TREEVIEW OBJECT PROPERTIES HIDE( \"Off\", $Name )\r\n"+
 "TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET (Typ)\r\n"+
 "MEASURE EXTRACT NOMINAL\r\n"+
 "\r\n"+
 "#Wenn nicht angepast hier abbrechen\r\n"+
 "MEASURE CONTROL ADD ( \"Dimensional\", \"Gap\",  ,$EBN)\r\n"+
 "MEASURE CONTROL NOMINAL GET(\"Gap\",Angepasst,$EBN)\r\n"+
 "\r\n"+
 "if $Angepasst != \"0\"    \r\n"+
 "    \r\n"+
 "    TREEVIEW FEATURE COUNT GET(AnzahlM)\r\n"+
 "    \r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Name)\r\n"+
 "    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2( \"On\", \"On\", \"On\", \"Off\",{ \"A Back Pt\" } )\r\n"+
 "    FEATURE REMOVE_DEPENDENCIES ( )\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #SP&B Punkte ableiten\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameA1)\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameA2)\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameB1)\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #Einlauf + Auslauf Vektor erzeugen\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)\r\n"+
 "    FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameVA1)\r\n"+
 "    FEATURE REMOVE_DEPENDENCIES ( )\r\n"+
 "    \r\n"+
 "    #Schnittebene Ableiten\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN({$NameS})\r\n"+
 "    FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2( \"Nominal\", , )\r\n"+
 "    ++AnzahlM\r\n"+
 "    TREEVIEW FEATURE NAME GET($AnzahlM,NameES)\r\n"+
 "    FEATURE REMOVE_DEPENDENCIES ( )\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #Auswahl P und S\r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlP2\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlS2\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( )\r\n"+
 "    FEATURE PRIMITIVE POLYLINE RESAMPLE ( $Sampel, )\r\n"+
 "    DATA_FILE CREATE ( \"$_TEMP_PATH\\Linienzug\",,\"Yes\")\r\n"+
 "    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( \"$_TEMP_PATH\\Linienzug\",, )\r\n"+
 "    FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( \"$_TEMP_PATH\\Linienzug\", \"points_only\", \"Off\" )\r\n"+
 "    TREEVIEW DATA COUNT GET(DC)\r\n"+
 "    SYSTEM COMMAND EXEC(\"On\",\"del\", \"$_TEMP_PATH\\Linienzug\")\r\n"+
 "    MACRO EXEC REMOTE_COMMAND (\"EDIT OBJECT DELETE\", ,,\"Linienzug\")  \r\n"+
 "    \r\n"+
 "    ##Aus SOll-Geometrie in IST umwandeln\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlP2\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlS2\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameB1,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameES,)\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameVA1,)  \r\n"+
 "    FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )\r\n"+
 "    TREEVIEW DATA SELECT ($DC)\r\n"+
 "    ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( )\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #Ausrichten gegebenenfalls mit Herrn Berger Rücksprache\r\n"+
 "    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( \"-XY\", 0.0 )\r\n"+
 "    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( \"+X\", 0.0, )\r\n"+
 "    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )\r\n"+
 "    ALIGN PLANE_AXIS_CENTER_POINT( \"${NameES} $State[2]\", ,\"${NameVA1} $State[2]\", , \"${NameA1} $State[2]\", , 3 )\r\n"+
 "    set Ausrichtung 1\r\n"+
 "    \r\n"+
 "    #Richtung bestimmen\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)\r\n"+
 "    TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(\"X\",WertVAX,)\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)\r\n"+
 "    TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(\"X\",WertX,)\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    If $WertVAX <=   $WertX\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( \"+XY\", 0.0 )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( \"-X\", 0.0, )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT ( \"${NameES} $State[2]\", ,\"${NameVA1} $State[2]\", , \"${NameA1} $State[2]\", , 3 )  \r\n"+
 "        set Ausrichtung 2\r\n"+
 "    EndIF\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #A1Y < A2Y\r\n"+
 "    TREEVIEW OBJECT SELECT NONE\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)\r\n"+
 "    TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(\"Y\",WertY,)\r\n"+
 "    \r\n"+
 "    If $WertY >=   0\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( \"-XY\", 0.0 )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( \"-X\", 0.0, )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )\r\n"+
 "        ALIGN PLANE_AXIS_CENTER_POINT ( \"${NameES} $State[2]\", ,\"${NameVA1} $State[2]\", , \"${NameA1} $State[2]\", , 3 )   \r\n"+
 "        set Ausrichtung 3   \r\n"+
 "    EndIF\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    #Export Linienzug als Text \r\n"+
 "    DATA_FILE CREATE (\"$_TEMP_PATH\\LinienzugP\",,\"Yes\")\r\n"+
 "    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( \"On\" )\r\n"+
 "    \r\n"+
 "    #Export der einzelnen Linienstücke in TXT-Dateien\r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlP2\r\n"+
 "        TREEVIEW OBJECT SELECT NONE\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])\r\n"+
 "        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )\r\n"+
 "        DATA_FILE CREATE (\"$_TEMP_PATH\\LinienzugP${i}-H\",,\"Yes\")\r\n"+
 "        FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( \"$_TEMP_PATH\\LinienzugP${i}-H\",, )\r\n"+
 "        DATA_FILE PROPERTIES NB_LINES GET(\"$_TEMP_PATH\\LinienzugP${i}-H\", AnzahlPH[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlPH[1]\r\n"+
 "        DATA_FILE READ LINE (\"$_TEMP_PATH\\LinienzugP1-H\",$i,WertL)\r\n"+
 "        DATA_FILE APPEND LINE (\"$_TEMP_PATH\\LinienzugP\", $WertL)\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    set j 2\r\n"+
 "    while $j <= $AnzahlP2\r\n"+
 "        \r\n"+
 "        \r\n"+
 "        DATA_FILE PROPERTIES NB_LINES GET(\"$_TEMP_PATH\\LinienzugP\", AnzahlPG)\r\n"+
 "        #Werte lesen XP,YP \r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$AnzahlPG,1,AbstanP[1],\",\")\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$AnzahlPG,2,AbstanP[2],\",\")\r\n"+
 "        \r\n"+
 "        set i 2\r\n"+
 "        while $i <= $AnzahlP2\r\n"+
 "            set counterX expr ($i*2-1)\r\n"+
 "            set counterY expr ($i*2)\r\n"+
 "            \r\n"+
 "            DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP${i}-H\",2,1,AbstanP[$counterX],\",\")\r\n"+
 "            DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP${i}-H\",2,2,AbstanP[$counterY],\",\")\r\n"+
 "            \r\n"+
 "            set AbstandP[$i] expr(sqrt(($AbstanP[1]- $AbstanP[$counterX])*($AbstanP[1]- $AbstanP[$counterX])+ ($AbstanP[2]- $AbstanP[$counterY])*($AbstanP[2]- $AbstanP[$counterY])))\r\n"+
 "            ++ i\r\n"+
 "        Endwhile\r\n"+
 "        set AbstandDmin $AbstandP[2]\r\n"+
 "        set AnzahlD 2\r\n"+
 "        \r\n"+
 "        set i 3\r\n"+
 "        while $i <= $AnzahlP2\r\n"+
 "            if $AbstandDmin > $AbstandP[$i]\r\n"+
 "                set AnzahlD $i\r\n"+
 "                set AbstandDmin $AbstandP[$i]\r\n"+
 "            endif\r\n"+
 "            ++ i\r\n"+
 "        Endwhile  \r\n"+
 "        \r\n"+
 "        \r\n"+
 "        set i 1\r\n"+
 "        while $i <= $AnzahlPH[$AnzahlD]\r\n"+
 "            DATA_FILE READ LINE (\"$_TEMP_PATH\\LinienzugP${AnzahlD}-H\",$i,WertL)\r\n"+
 "            DATA_FILE APPEND LINE (\"$_TEMP_PATH\\LinienzugP\", $WertL)\r\n"+
 "            ++ i\r\n"+
 "        endwhile\r\n"+
 "        ++ j\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    DATA_FILE CREATE (\"$_TEMP_PATH\\LinienzugS\",,\"Yes\")\r\n"+
 "    #Export der einzelnen S-Linienstücke in TXT-Dateien\r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlS2\r\n"+
 "        TREEVIEW OBJECT SELECT NONE\r\n"+
 "        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])\r\n"+
 "        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )\r\n"+
 "        DATA_FILE CREATE (\"$_TEMP_PATH\\LinienzugS${i}-H\",,\"Yes\")\r\n"+
 "        FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( \"$_TEMP_PATH\\LinienzugS${i}-H\",, )\r\n"+
 "        DATA_FILE PROPERTIES NB_LINES GET(\"$_TEMP_PATH\\LinienzugS${i}-H\", AnzahlSH[$i])\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    DATA_FILE PROPERTIES NB_LINES GET(\"$_TEMP_PATH\\LinienzugP\", AnzahlPG)\r\n"+
 "    #Werte lesen XP,YP \r\n"+
 "    DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$AnzahlPG,1,AbstanP[1],\",\")\r\n"+
 "    DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$AnzahlPG,2,AbstanP[2],\",\")\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlS2\r\n"+
 "        set counterX expr ($i*2-1)\r\n"+
 "        set counterY expr ($i*2)               \r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS${i}-H\",2,1,AbstanS[$counterX],\",\")\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS${i}-H\",2,2,AbstanS[$counterY],\",\")\r\n"+
 "        \r\n"+
 "        set AbstandS[$i] expr(sqrt(($AbstanP[1]- $AbstanS[$counterX])*($AbstanP[1]- $AbstanS[$counterX])+ ($AbstanP[2]- $AbstanS[$counterY])*($AbstanP[2]- $AbstanS[$counterY])))\r\n"+
 "        ++ i\r\n"+
 "    Endwhile\r\n"+
 "    \r\n"+
 "    set AbstandDmin $AbstandS[1]\r\n"+
 "    set AnzahlD 1\r\n"+
 "    set i 2\r\n"+
 "    while $i <= $AnzahlS2\r\n"+
 "        if $AbstandDmin > $AbstandS[$i]\r\n"+
 "            set AnzahlD $i\r\n"+
 "            set AbstandDmin $AbstandS[$i]\r\n"+
 "        endif\r\n"+
 "        ++ i\r\n"+
 "    Endwhile  \r\n"+
 "    \r\n"+
 "    \r\n"+
 "    set i 1\r\n"+
 "    while $i <= $AnzahlSH[$AnzahlD]\r\n"+
 "        DATA_FILE READ LINE (\"$_TEMP_PATH\\LinienzugS${AnzahlD}-H\",$i,WertL)\r\n"+
 "        DATA_FILE APPEND LINE (\"$_TEMP_PATH\\LinienzugS\", $WertL)\r\n"+
 "        ++ i\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    \r\n"+
 "    set j 2\r\n"+
 "    while $j <= $AnzahlS2\r\n"+
 "        \r\n"+
 "        \r\n"+
 "        #Werte lesen XP,YP \r\n"+
 "        DATA_FILE PROPERTIES NB_LINES GET(\"$_TEMP_PATH\\LinienzugS\", AnzahlSG)\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS\",$AnzahlSG,1,AbstanS[1],\",\")\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS\",$AnzahlSG,2,AbstanS[2],\",\")\r\n"+
 "        \r\n"+
 "        set i 1\r\n"+
 "        while $i <= $AnzahlS2\r\n"+
 "            set counterX expr ($i*2+1)\r\n"+
 "            set counterY expr ($i*2+2)\r\n"+
 "            \r\n"+
 "            DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS${i}-H\",2,1,AbstanS[$counterX],\",\")\r\n"+
 "            DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS${i}-H\",2,2,AbstanS[$counterY],\",\")\r\n"+
 "            \r\n"+
 "            set AbstandS[$i] expr(sqrt(($AbstanS[1]- $AbstanS[$counterX])*($AbstanS[1]- $AbstanS[$counterX]) + ($AbstanS[2]- $AbstanS[$counterY])*($AbstanS[2]- $AbstanS[$counterY])))\r\n"+
 "            ++ i\r\n"+
 "        Endwhile\r\n"+
 "        set AbstandDmin $AbstandS[1]\r\n"+
 "        set AnzahlD 1\r\n"+
 "        \r\n"+
 "        set i 1\r\n"+
 "        while $i <= $AnzahlS2\r\n"+
 "            if $AbstandDmin > $AbstandS[$i]\r\n"+
 "                set AnzahlD $i\r\n"+
 "                set AbstandDmin $AbstandS[$i]\r\n"+
 "            endif\r\n"+
 "            ++ i\r\n"+
 "        Endwhile  \r\n"+
 "        \r\n"+
 "        \r\n"+
 "        set i 1\r\n"+
 "        while $i <= $AnzahlSH[$AnzahlD]\r\n"+
 "            DATA_FILE READ LINE (\"$_TEMP_PATH\\LinienzugS${AnzahlD}-H\",$i,WertL)\r\n"+
 "            DATA_FILE APPEND LINE (\"$_TEMP_PATH\\LinienzugS\", $WertL)\r\n"+
 "            ++ i\r\n"+
 "        endwhile\r\n"+
 "        ++ j\r\n"+
 "    endwhile\r\n"+
 "    \r\n"+
 "    #Export SGS\r\n"+
 "    DATA_FILE PROPERTIES NB_LINES GET (\"$_TEMP_PATH\\LinienzugP\", AnzahlP)\r\n"+
 "    DATA_FILE PROPERTIES NB_LINES GET (\"$_TEMP_PATH\\LinienzugS\", AnzahlS)\r\n"+
 "    Set AnzahlG expr($AnzahlP + $AnzahlS)\r\n"+
 "    DATA_FILE CREATE (\"${SP}\\${EBNN}.sgs\",,\"Yes\")\r\n"+
 "    DATA_FILE APPEND LINE (\"${SP}\\${EBNN}.sgs\",$AnzahlG)\r\n"+
 "    \r\n"+
 "\r\n"+
 "\r\n"+
 "set i 2\r\n"+
 "\r\n"+
 "while $i <= $AnzahlP\r\n"+
 "    DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$i,1,X,\",\")  \r\n"+
 "    if $X != \"#\"\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugP\",$i,2,Y,\",\")\r\n"+
 "        DATA_FILE APPEND LINE (\"${SP}\\${EBNN}.sgs\",\"${X} ${Y} 4\")  \r\n"+
 "    endif\r\n"+
 "    ++i\r\n"+
 "EndWhile\r\n"+
 "\r\n"+
 "set i 2\r\n"+
 "\r\n"+
 "while $i <= $AnzahlS\r\n"+
 "    \r\n"+
 "    DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS\",$i,1,X,\",\")      \r\n"+
 "    if $X != \"#\"\r\n"+
 "        DATA_FILE READ LINE_FIELD (\"$_TEMP_PATH\\LinienzugS\",$i,2,Y,\",\")    \r\n"+
 "        DATA_FILE APPEND LINE (\"${SP}\\${EBNN}.sgs\",\"${X} ${Y} 6\")  \r\n"+
 "    endif\r\n"+
 "    ++i\r\n"+
 "EndWhile\r\n"+
 "\r\n"+
 "\r\n"+
 "#Ausrichtung Rückgängig machen\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW DATA_ALIGNMENT SELECT ( 1, 1, \"On\" )\r\n"+
 "ALIGN DATA_ALIGNMENT ACTIVE ( , )\r\n"+
 "TREEVIEW DATA_ALIGNMENT COUNT GET(1, IndexN)\r\n"+
 "++Index\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW DATA_ALIGNMENT SELECT RANGE ( 1, $Index, $IndexN, \"On\" )\r\n"+
 "EDIT OBJECT DELETE DATA_ALIGNMENT ( , )\r\n"+
 "\r\n"+
 "\r\n"+
 "# Hilfsgeometrien löschen\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "set i 1\r\n"+
 "while $i <= $AnzahlPOL\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(NamePol[$AnzahlPOL])\r\n"+
 "    ++i\r\n"+
 "EndWhile\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "set i 1\r\n"+
 "while $i <= $AnzahlP2\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])\r\n"+
 "    ++ i\r\n"+
 "endwhile\r\n"+
 "\r\n"+
 "set i 1\r\n"+
 "while $i <= $AnzahlS2\r\n"+
 "    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])\r\n"+
 "    ++ i\r\n"+
 "endwhile\r\n"+
 "\r\n"+
 "#Aufräumen\r\n"+
 "FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )\r\n"+
 "SYSTEM COMMAND EXEC(\"On\",\"del\", \"$_TEMP_PATH\\LinienzugP\")\r\n"+
 "SYSTEM COMMAND EXEC(\"On\",\"del\", \"$_TEMP_PATH\\LinienzugS\")\r\n"+
 "\r\n"+
 "TREEVIEW OBJECT SELECT NONE\r\n"+
 "TREEVIEW DATA SELECT ($DC)\r\n"+
 "TREEVIEW FEATURE COUNT GET(AnzahlM)\r\n"+
 "++AnzahlA\r\n"+
 "TREEVIEW FEATURE SELECT RANGE ($AnzahlA, $AnzahlM)\r\n"+
 "Edit OBJECT DELETE \r\n"+
 "MACRO EXEC REMOTE_COMMAND (\"EDIT OBJECT DELETE\",,,\"Linienzug\")  \r\n"+
 "endif\r\n"+
 "MACRO ECHO(\"$Ebn\")\r\n"+
 "MACRO ECHO($AnzahlP2)\r\n"+
 "MACRO ECHO($AnzahlP)\r\n"+
 "\r\n"+
 "\r\n"+
 "\r\n"+
 "\r\n"+
 "\r\n"+
 "WINDOW REFRESH ( \"On\", \"On\" )\r\n"+
 "WINDOW REFRESH NOW\r\n"+
 "TREEVIEW REFRESH ( \"On\" )\r\n"+
 "TREEVIEW REFRESH \r\n"+
 "\r\n";
            #endregion
            // In the returned script, the P chain starts with piece 1. It then repeatedly appends
            // the piece whose second line lies nearest, in X and Y, to the last line of the
            // growing file. For example, with the last point at (0,0), a piece starting at (3,4)
            // scores 5 and one starting at (1,1) scores about 1.41, so the latter is appended. The
            // S chain is built the same way. The .sgs file starts with the sum of both files' line
            // counts, then writes "X Y 4" for P lines and "X Y 6" for S lines, skipping lines
            // whose first field is "#".
            return Command.Custom(_macroContent);
        }
    }
}
