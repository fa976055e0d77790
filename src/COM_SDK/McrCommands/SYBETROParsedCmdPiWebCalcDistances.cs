/*
 * Computes a surface distance for each point listed in a text file and writes the distances, one
 * per line, to a second file. InitInternal declares an input path, an output path and a progress
 * start index. PrepareMacroContent fills the caller's variable names into a macro that moves six
 * temporary comparison points through the file six lines at a time, measures them, collects the
 * results and then removes the points. Each input line needs six comma-separated fields: position
 * x, y, z, then normal x, y, z.
 */
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdPiWebCalcDistances : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // Only the description has a German text; the parameter descriptions exist in the
            // invariant culture alone.
            this.Resources = new CommandResources
			{
                {CultureInfo.InvariantCulture, "desc", "INTERNAL COMMAND TO CALCULATE DISTANCES FOR PIWEB"},
                {CultureInfo.InvariantCulture, "paramDesc0", "filein"},
                {CultureInfo.InvariantCulture, "paramDesc1", "fileout"},
                {CultureInfo.InvariantCulture, "paramDesc2", "nProgressIdx"},
				{new CultureInfo("de"), "desc", "INTERNAL KOMMANDO FÜR BERECHNUNG VON DISTANZEN FÜR PIWEB"},
			};
            // The registered name is the macro header's <Name> with the SYBETRO MCR prefix.
            this.CommandInfo = new CComCmdInfo(@"SYBETRO MCR SYBETRO EXPORT PIWEB_MESHMODEL CALCULATE DISTANCES", this.Resources.Description);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.EParameterDirection_In, IMPluginLib.EParameterType.EParameterType_String);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.EParameterDirection_In, IMPluginLib.EParameterType.EParameterType_String);
            // nProgress counts batches and resets after passing 20, so the bar updates once every
            // 20 batches. nProgressIdx grows by six per batch, so with a start of 0 the first
            // update passes 120.
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.EParameterDirection_In, IMPluginLib.EParameterType.EParameterType_Int);
        }

        /// <summary>
        /// The six temporary points are created at the origin with a +Z normal. Each batch
        /// overwrites their positions and normals, extracts measured data and reads "Surface
        /// Distance" into value. They are selected before the loop, and that selection is what EDIT
        /// OBJECT DELETE removes at the end. Window and tree refresh stay off for the whole run.
        /// Only {0} to {2} become caller variable names; doubled braces reach MSCL as single ones.
        /// </summary>
        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {
            this._macroContent = string.Format(
@"
#==============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2017 IR11 (build 6618)
# ---- Datum         :    Donnerstag, 26. April 2018 - 16:28:22
#--------------------------------------------------------------

# <MsclCommandInfo>
#    <Name>SYBETRO EXPORT PIWEB_MESHMODEL CALCULATE DISTANCES</Name>
#    <Description>INTERNAL COMMAND TO CALCULATE DISTANCES FOR PIWEB</Description>
#    <Description_de>INTERNAL KOMMANDO FÜR BERECHNUNG VON DISTANZEN FÜR PIWEB</Description_de>
#    <Arguments>
#        <Arg desc=""filein"" dir=""IN"" type=""STRING"" />
#        <Arg desc=""fileout"" dir=""IN"" type=""STRING"" />
#        <Arg desc=""nProgressIdx"" dir=""IN"" type=""INT"" />
#	</Arguments>
# </MsclCommandInfo>


DECLARE filein ${0}
DECLARE fileout ${1}
DECLARE pt1
DECLARE pt2
DECLARE pt3
DECLARE pt4
DECLARE pt5
DECLARE pt6
DECLARE value

DECLARE cnt1 1
DECLARE cnt2 2
DECLARE cnt3 3
DECLARE cnt4 4
DECLARE cnt5 5
DECLARE cnt6 6
DECLARE nbLines
DECLARE time
DECLARE nProgress 1
DECLARE nProgressIdx ${2}

DECLARE MP1 ""TempMp01""
DECLARE MP2 ""TempMp02""
DECLARE MP3 ""TempMp03""
DECLARE MP4 ""TempMp04""
DECLARE MP5 ""TempMp05""
DECLARE MP6 ""TempMp06""

IF $filein == """"
    DECLARE pwk
    PROJECT PROPERTIES WORKSPACE_FILENAME GET(pwk)
    DECLARE ppos
    MACRO STRING FIND_LAST ( $pwk, ""."", , ppos )
    SET ppos EXPR ( $ppos - 1 )
    DECLARE pwkDir
    MACRO STRING SUBSTRING ( $pwk, , $ppos, pwkDir )
    DECLARE UserDataDir
    SET UserDataDir ""${{pwkDir}}_Files\user-data\""
    SET filein ""${{UserDataDir}}SybetroPointsFromObj.txt""
    SET fileout ""${{UserDataDir}}SybetroDistancesFromObj.txt""
ENDIF


WINDOW REFRESH (""Off"",""Off"",""Off"")
TREEVIEW REFRESH ( ""Off"" )

MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP1, 0.0, 0.0, 1.0 )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP2, 0.0, 0.0, 1.0 )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP3, 0.0, 0.0, 1.0 )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP4, 0.0, 0.0, 1.0 )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP5, 0.0, 0.0, 1.0 )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, $MP6, 0.0, 0.0, 1.0 )


DATA_FILE PROPERTIES NB_LINES GET ($filein,nbLines)
SET value[$nbLines] -1.0

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ({{$MP1, $MP2, $MP3, $MP4, $MP5, $MP6}} , ""On"" )

WHILE $cnt1 <= $nbLines
    IF $cnt2 > $nbLines
        SET cnt2 $nbLines
    ENDIF
    IF $cnt3 > $nbLines
        SET cnt3 $nbLines
    ENDIF
    IF $cnt4 > $nbLines
        SET cnt4 $nbLines
    ENDIF
    IF $cnt5 > $nbLines
        SET cnt5 $nbLines
    ENDIF
    IF $cnt6 > $nbLines
        SET cnt6 $nbLines
    ENDIF
    
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt1,pt1,"","",""Off"")
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt2,pt2,"","",""Off"")
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt3,pt3,"","",""Off"")
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt4,pt4,"","",""Off"")
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt5,pt5,"","",""Off"")
    DATA_FILE READ LINE_FIELDS ( $filein,$cnt6,pt6,"","",""Off"")
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt1[1],$pt1[2] ,$pt1[3] ,$MP1 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt1[4],$pt1[5] ,$pt1[6] ,$MP1 )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt2[1],$pt2[2] ,$pt2[3] ,$MP2 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt2[4],$pt2[5] ,$pt2[6] ,$MP2 )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt3[1],$pt3[2] ,$pt3[3] ,$MP3 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt3[4],$pt3[5] ,$pt3[6] ,$MP3 )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt4[1],$pt4[2] ,$pt4[3] ,$MP4 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt4[4],$pt4[5] ,$pt4[6] ,$MP4 )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt5[1],$pt5[2] ,$pt5[3] ,$MP5 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt5[4],$pt5[5] ,$pt5[6] ,$MP5 )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $pt6[1],$pt6[2] ,$pt6[3] ,$MP6 )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ($pt6[4],$pt6[5] ,$pt6[6] ,$MP6 )
    MEASURE EXTRACT MEASURED ( {{$MP1, $MP2, $MP3, $MP4, $MP5, $MP6}})
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt1],$MP1 )
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt2],$MP2 )
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt3],$MP3 )
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt4],$MP4 )
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt5],$MP5 )
    MEASURE CONTROL MEASURED GET ( ""Surface Distance"",value[$cnt6],$MP6 )
    
    SET cnt1 EXPR ($cnt1 + 6)
    SET cnt2 EXPR ($cnt2 + 6)
    SET cnt3 EXPR ($cnt3 + 6)
    SET cnt4 EXPR ($cnt4 + 6)
    SET cnt5 EXPR ($cnt5 + 6)
    SET cnt6 EXPR ($cnt6 + 6)
    
    SET nProgress EXPR ($nProgress + 1)
    SET nProgressIdx EXPR ($nProgressIdx + 6)
    IF $nProgress > 20
        SET nProgress 1
        SYBETRO PROGRESSBAR UPDATE ( $nProgressIdx )
    ENDIF
    
ENDWHILE

DATA_FILE CREATE ($fileout,,""Yes"")
DATA_FILE APPEND LINES ( $fileout,$value )

EDIT OBJECT DELETE ( )

WINDOW REFRESH (""On"",""On"",""On"")
TREEVIEW REFRESH ( ""On"")

",
                args[0].MsclVal.Name,  // File in: Default, path to SybetroPointsFromObj.txt
                args[1].MsclVal.Name,  // File out: Default, path to SybetroDistancesFromObj.txt
                args[2].MsclVal.Name // Start index of the progress bar
            );

            return Command.Custom(this._macroContent, false);
        }
    }
}
