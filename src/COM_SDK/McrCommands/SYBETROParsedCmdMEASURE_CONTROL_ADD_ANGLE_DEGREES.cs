/*
 * Registers a build-time macro command that takes no arguments. For every angle feature in the
 * project, the command writes the measured angles and tolerance limits into two custom properties
 * as degree-minute-second text. InitInternal fills Resources with invariant and German menu paths
 * and descriptions, then builds CommandInfo from them. PrepareMacroContent returns the macro
 * script as a custom command and ignores its arguments. The script reads all angle feature names
 * once and then visits them by index. When a feature does not already have exactly four controls,
 * the script swaps in four fixed angle controls and restores the saved ones afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_CONTROL_ADD_ANGLE_DEGREES : BuildtimeCommand
    {
        /// <summary>
        /// Must run before CommandInfo is used, because the command's name, description and menu
        /// location are all set here. Resources is created anew on each call, so entries from an
        /// earlier call do not pile up.
        /// </summary>
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            // The doubled backslashes are C# escapes, so the stored menu path has a single
            // backslash between levels. The keys menuLoc and desc are the ones the German entries
            // below repeat.
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\View\\Add Anglefeatures Degrees");
            // This text is also repeated word for word in the Description line of the script
            // header.
            Resources.Add(CultureInfo.InvariantCulture, "desc", "Calculates the Measured and Tolerance value for angle features in angle degrees");
            // The German entries reuse the same two keys, so a lookup by key can find a de
            // translation beside the invariant text.
            Resources.Add(new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Ansicht\\Erweitere Winkelmerkmal mit Winkelgrad");
            Resources.Add(new CultureInfo("de"), "desc", "Berechnet bei Winkelmerkmalen den Ist-Toleranzwert in Winkelgrad");

            // The description comes from the resources added just above, so those Add calls have
            // to come first.
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE CONTROL ADD ANGLE_DEGREES",
                Resources.Description);
            // The menu location passed on is CmdMenuPrefix followed by the path held in Resources,
            // not the bare resource path.
            CommandInfo.MenuLocationSet(MsclEngine.Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Builds the script into _macroContent and returns it wrapped by Command.Custom. args is
        /// never read, which matches the empty Arguments block in the script header. In the script,
        /// counter1 holds how many controls the current feature had. When that is not four, the
        /// script adds four angle controls for reading and later removes them. It then adds back
        /// the saved names in activecontrol one by one using counter2. counter2 is reset to 1 so
        /// that the next feature starts again from the first saved name.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Inside this verbatim string each doubled quote becomes one quote in the script. The
            // script stops with a localized pause message when no angle feature is selected, then
            // loops j from 1 to nbselect. Each angle is truncated to whole degrees, and the
            // remainder is multiplied by 60 for minutes and again for seconds. Seconds are rounded
            // up when the leftover is at least 0.5. For example, 30.5125 gives degree 30,
            // minutedec 30.75, minute 30, seconddec 45, second 45 and rest 0, so the text reads
            // 30° 30' 45''. Tolerance limits are converted the same way and written as upper /
            // lower.
            _macroContent = @"
############################# DISCLAIMER ################################
#
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 01.04.2020 - Sprache hinzugefügt
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#   <Name>MEASURE CONTROL ADD ANGLE_DEGREES</Name>
#   <MenuLocation>Pelrebex-3d macros\View\Add Anglefeatures Degrees</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Ansicht\Erweitere Winkelmerkmal mit Winkelgrad</MenuLocation_de>
#   <Description>Calculates the Measured and Tolerance value for angle features in angle degrees</Description>
#   <Description_de>Berechnet bei Winkelmerkmalen den Ist-Toleranzwert in Winkelgrad</Description_de>
#   <Arguments>
#   </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE anglename
DECLARE degreedec
DECLARE degree

DECLARE UptolDeg
DECLARE LowtolDeg

DECLARE minutedec
DECLARE minute
DECLARE seconddec
DECLARE second
DECLARE rest
DECLARE nbfeat
DECLARE nbselect
DECLARE selectstatus
DECLARE feattype
DECLARE index 1
DECLARE i 
DECLARE j 1
DECLARE activecontrol
DECLARE counter1
DECLARE counter2 1
DECLARE language

#Localisation
CONFIG LANGUAGE GET ( language )

#TREEVIEW FEATURE COUNT GET(nbfeat)
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE ANGLE SELECT ALL ( ""On"" )
TREEVIEW FEATURE COUNT SELECTED GET (nbselect,""On"",""On"")

TREEVIEW FEATURE ANGLE NAME SELECTED GET (anglename,""On"")
TREEVIEW OBJECT SELECT NONE

#Benutzerdefinierte Eigenschaften erstellen
MEASURE CONTROL CUSTOM_PROPERTY ADD ( { ""Winkel-Gradmaß"", ""Toleranz-Gradmaß"" } )

#Es muss mindestens ein Winkel vorhanden sein
IF $nbselect < 1
    
    IF $language == ""German""       
        MACRO PAUSE ( ""Fehler"", ""In diesem Projekt sind keine Winkelmerkmale vorhanden!"")
        MACRO END
    ELSE
        MACRO PAUSE ( ""Error"", ""There ar no Angle Feature in this project!"")
        MACRO END
    ENDIF
ENDIF


WHILE $j <= $nbselect
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT ( $anglename[$j] )
    
    MEASURE CONTROL NAME ALL GET ( activecontrol )
    SET counter1 SIZE ( activecontrol )
    
    IF $counter1 != 4
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Angle 1"",, )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Angle 2"",, )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Angle 3"",, )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Angle 4"",, )
    ENDIF
    
    #Auslesen der vier Winkel
    MEASURE CONTROL MEASURED GET ( ""3D Angle 1"", degreedec[1])
    MEASURE CONTROL MEASURED GET ( ""3D Angle 2"", degreedec[2])
    MEASURE CONTROL MEASURED GET ( ""3D Angle 3"", degreedec[3])
    MEASURE CONTROL MEASURED GET ( ""3D Angle 4"", degreedec[4])
    
    #Auslesen der Toleranzen
    MEASURE CONTROL TOLERANCE_ZONE LIMITS GET ( ""3D Angle 1"", UptolDeg[1], , , LowtolDeg[1] ,)
    MEASURE CONTROL TOLERANCE_ZONE LIMITS GET ( ""3D Angle 2"", UptolDeg[2], , , LowtolDeg[2] ,)
    MEASURE CONTROL TOLERANCE_ZONE LIMITS GET ( ""3D Angle 3"", UptolDeg[3], , , LowtolDeg[3] ,)
    MEASURE CONTROL TOLERANCE_ZONE LIMITS GET ( ""3D Angle 4"", UptolDeg[4], , , LowtolDeg[4] ,)
    
    #Winkel 1
    SET degree EXPR_I($degreedec[1])
    
    SET minutedec EXPR (($degreedec[1]-$degree)*60)
    
    SET minute EXPR_I (($degreedec[1]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    #Schreibt den umgerechneten Ist-Winkel in die Spalte ""Winkel-Gradmaß""
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 1"", ""Winkel-Gradmaß"", ""$degree° $minute' $second''"" )
    
    #Winkel 1 Up Tol
    SET degree EXPR_I($ UptolDeg[1])
    
    SET minutedec EXPR (($UptolDeg[1]-$degree)*60)
    
    SET minute EXPR_I (($UptolDeg[1]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    SET UptolDeg[1] ""$degree° $minute' $second''""
    
    #Winkel 1 low Tol
    SET degree EXPR_I($ LowtolDeg[1])
    
    SET minutedec EXPR (($LowtolDeg[1]-$degree)*60)
    
    SET minute EXPR_I (($LowtolDeg[1]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    SET LowtolDeg[1] ""$degree° $minute' $second''""
    
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 1"", ""Toleranz-Gradmaß"", ""${UptolDeg[1]} / ${LowtolDeg[1]}"")
    
    #Winkel 2
    SET degree EXPR_I($degreedec[2])
    
    SET minutedec EXPR (($degreedec[2]-$degree)*60)
    
    SET minute EXPR_I (($degreedec[2]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    #Schreibt den umgerechneten Ist-Winkel in die Spalte ""Winkel-Gradmaß""
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 2"", ""Winkel-Gradmaß"", ""$degree° $minute' $second''"" )
    
    #Winkel 2 Up Tol
    SET degree EXPR_I($ UptolDeg[2])
    
    SET minutedec EXPR (($UptolDeg[2]-$degree)*60)
    
    SET minute EXPR_I (($UptolDeg[2]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    SET UptolDeg[2] ""$degree° $minute' $second''""
    
    #Winkel 2 low Tol
    SET degree EXPR_I($ LowtolDeg[2])
    
    SET minutedec EXPR (($LowtolDeg[2]-$degree)*60)
    
    SET minute EXPR_I (($LowtolDeg[2]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    SET LowtolDeg[2] ""$degree° $minute' $second''""
    
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 2"", ""Toleranz-Gradmaß"", ""${UptolDeg[2]} / ${LowtolDeg[2]}"")
    
    #Winkel 3
    SET degree EXPR_I($degreedec[3])
    
    SET minutedec EXPR (($degreedec[3]-$degree)*60)
    
    SET minute EXPR_I (($degreedec[3]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    #Schreibt den umgerechneten Ist-Winkel in die Spalte ""Winkel-Gradmaß""
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 3"", ""Winkel-Gradmaß"", ""$degree° $minute' $second''"" )
    
    #Winkel 3 Up Tol
    SET degree EXPR_I($ UptolDeg[3])
    
    SET minutedec EXPR (($UptolDeg[3]-$degree)*60)
    
    SET minute EXPR_I (($UptolDeg[3]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    SET UptolDeg[3] ""$degree° $minute' $second''""
    
    #Winkel 3 low Tol
    SET degree EXPR_I($ LowtolDeg[3])
    
    SET minutedec EXPR (($LowtolDeg[3]-$degree)*60)
    
    SET minute EXPR_I (($LowtolDeg[3]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    SET LowtolDeg[3] ""$degree° $minute' $second''""
    
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 3"", ""Toleranz-Gradmaß"", ""${UptolDeg[3]} / ${LowtolDeg[3]}"")
    
    #Winkel 4
    SET degree EXPR_I($degreedec[4])
    
    SET minutedec EXPR (($degreedec[4]-$degree)*60)
    
    SET minute EXPR_I (($degreedec[4]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    #Schreibt den umgerechneten Ist-Winkel in die Spalte ""Winkel-Gradmaß""
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 4"", ""Winkel-Gradmaß"", ""$degree° $minute' $second''"" )
    
    #Winkel 4 Up Tol
    SET degree EXPR_I($ UptolDeg[4])
    
    SET minutedec EXPR (($UptolDeg[4]-$degree)*60)
    
    SET minute EXPR_I (($UptolDeg[4]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    
    SET UptolDeg[4] ""$degree° $minute' $second''""
    
    #Winkel 4 low Tol
    SET degree EXPR_I($ LowtolDeg[4])
    
    SET minutedec EXPR (($LowtolDeg[4]-$degree)*60)
    
    SET minute EXPR_I (($LowtolDeg[4]-$degree)*60)
    
    SET seconddec EXPR (($minutedec-$minute)*60)
    
    SET second EXPR_I (($minutedec-$minute)*60)
    
    SET rest EXPR ($seconddec-$second)
    
    IF $rest >= 0.5
        SET second expr($second+1)
    ENDIF
    SET LowtolDeg[4] ""$degree° $minute' $second''""
    
    MEASURE CONTROL CUSTOM_PROPERTY ( ""3D Angle 4"", ""Toleranz-Gradmaß"", ""${UptolDeg[4]} / ${LowtolDeg[4]}"")
    
    ++j
    
    IF $counter1 != 4
        MEASURE CONTROL REMOVE ( ""3D Angle 1"", )
        MEASURE CONTROL REMOVE ( ""3D Angle 2"", )
        MEASURE CONTROL REMOVE ( ""3D Angle 3"", )
        MEASURE CONTROL REMOVE ( ""3D Angle 4"", )
        WHILE $counter2 <= $counter1
            MEASURE CONTROL ADD ( ""Dimensional"",""${activecontrol[${counter2}]}"",, )
            ++ counter2
        ENDWHILE
        SET counter2 1
    ENDIF
ENDWHILE";

            // Returns a command built from the full script text, which is rebuilt above each time
            // this method runs.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
