/*
 * Defines a build-time command whose only runtime work is to return one fixed macro script, in a
 * scripting language for measurement-machine setups, as a custom command. InitInternal runs first
 * and registers the English and German menu paths and descriptions that the command is listed
 * under. PrepareMacroContent then stores the script in _macroContent and wraps it. When run, the
 * script builds up to two recorded measurement sequences: one when sphere features exist, and one
 * when trimmed comparison points exist. Each sequence records an alignment and then appends a step
 * for every object in named groups. It ends by stopping the recording, deleting measurements and
 * switching simulation and the probe connection off.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Has no state of its own beyond what the base class holds, so every call to
    /// PrepareMacroContent produces the same script regardless of input.
    /// </summary>
    public class SYBETROParsedCmdCNC_CMM_CREATE_SEQUENCE_AUTOMATICALLY : BuildtimeCommand
    {
        /// <summary>
        /// Runs before the command can be listed: CommandInfo reads Resources.Description, so the
        /// resource table has to be assigned first, as done here.
        /// </summary>
        protected override void InitInternal()
        {
            // Each culture gets a "menuLoc" and a "desc" entry whose text repeats the MenuLocation
            // and Description tags in the script header, so menu text and script header stay in
            // step only if both are edited together.
            Resources = new CommandResources
            {
                {Mscl.CultureInfoInvariant, "menuLoc", @"Pelrebex-3d macros\CNC CMM Setup\Create Sequence Ballbar and Stepgauge " },
                {Mscl.CultureInfoInvariant, "desc", @"Creates the measurement sequence for a step gauge or ball bar measurement. The macro for step gauge or ball bar must have gone through before. The CNC_KMG configuration and the sensor system orientation must be set." },

                {Mscl.CultureInfoDe, "menuLoc", @"Pelrebex-3d Makros\CNC-KMG Einrichtung\Messablauf erzeugen Kugelstab/Stufenendmaß" },
                {Mscl.CultureInfoDe, "desc", @"Erstellt den Messablauf für eine Stufenendmaßmessung oder Kugelstabmessung. Das Makro für Stufenendmaß oder Kugelstab muss vorher durchgelaufen sein. Die CNC_KMG Konfiguration und die Sensorsytemorientierung müssen eingestellt sein." },
            };

            // The command name differs from the <Name> in the script header only by the SYBETRO
            // MCR prefix.
            CommandInfo = new CComCmdInfo(@"SYBETRO MCR CNC_CMM CREATE SEQUENCE AUTOMATICALLY", Resources.Description);
            // The menu path is the shared Mscl.CmdMenuPrefix followed by the localized location,
            // which places this entry next to the other commands registered with that prefix.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The args list is not read; the script header declares an empty Arguments block, so the
        /// script takes no inputs.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent =
                "\r\n" +
                "############################# SYBETRO Header ##################################\r\n" +
                "# <MsclCommandInfo>\r\n" +
                "#     <Name>CNC_CMM CREATE SEQUENCE AUTOMATICALLY</Name>\r\n" +
                "#     <MenuLocation>Pelrebex-3d macros\\CNC CMM Setup\\Create Sequence Ballbar and Stepgauge </MenuLocation>\r\n" +
                "#     <MenuLocation_de>Pelrebex-3d Makros\\CNC-KMG Einrichtung\\Messablauf erzeugen Kugelstab/Stufenendmaß</MenuLocation_de>\r\n" +
                "#     <Description>Creates the measurement sequence for a step gauge or ball bar measurement. The macro for step gauge or ball bar must have gone through before. The CNC_KMG configuration and the sensor system orientation must be set.</Description>\r\n" +
                "#     <Description_de>Erstellt den Messablauf für eine Stufenendmaßmessung oder Kugelstabmessung. Das Makro für Stufenendmaß oder Kugelstab muss vorher durchgelaufen sein. Die CNC_KMG Konfiguration und die Sensorsytemorientierung müssen eingestellt sein.</Description_de>\r\n" +
                "#     <Override>false</Override>\r\n" +
                "#     <Arguments>\r\n" +
                "#     </Arguments>\r\n" +
                "# </MsclCommandInfo>\r\n" +
                "##############################################################################\r\n" +
                "\r\n" +
                "#Anleitung:\r\n" +
                "#\r\n" +
                "#1.\tMakro für Stufenendmaß oder Kugelstab muß durchgelaufen sein\r\n" +
                "#2. CNC_KMG Konfiguration auswählen und Sensorsystemorientierung einstellen\r\n" +
                "#3. Makro Starten\r\n" +
                "\r\n" +
                "DECLARE nb_feature\r\n" +
                "DECLARE count_feature\r\n" +
                "DECLARE name_feature\r\n" +
                "DECLARE language\r\n" +
                "DECLARE meas\r\n" +
                "DECLARE nom\r\n" +
                "DECLARE Tool\r\n" +
                "DECLARE orientation\r\n" +
                "\r\n" +
                "TREEVIEW REFRESH ( \"Off\" )\r\n" +
                "WINDOW REFRESH ( \"Off\" )\r\n" +
                "\r\n" +
                "CONFIG LANGUAGE GET ( language )\r\n" +
                "\r\n" +
                "TREEVIEW FEATURE SPHERE SELECT ALL ( \"On\" )\r\n" +
                "TREEVIEW FEATURE COUNT SELECTED GET ( nb_feature )\r\n" +
                "\r\n" +
                "TREEVIEW OBJECT SELECT NONE\r\n" +
                "###Ballbar\r\n" +
                "IF $nb_feature > 0\r\n" +
                "    \r\n" +
                "    SEQUENCE CREATE (\"Kugelstab\",\"Messablauf für Kugelstabmessung\")\r\n" +
                "    SEQUENCE ACTIVE (\"Custom\",\"Kugelstab\")\r\n" +
                "    MEASURE OFFLINE_SIMULATION ( \"On\" )\r\n" +
                "    PROBE DEVICE ( \"CNC CMM\" )\r\n" +
                "    PROBE DEVICE CONNECT (\"On\")\r\n" +
                "    MEASURE OFFLINE_SIMULATION OPTIONS SPEED_MULTIPLIER ( \"Maximum\" )\r\n" +
                "    SEQUENCE RECORD START\r\n" +
                "    \r\n" +
                "    \r\n" +
                "    PROBE DEVICE TOOL GET ( Tool )\r\n" +
                "    PROBE DEVICE TOOL ORIENTATION GET ( orientation )\r\n" +
                "    \r\n" +
                "    #SEQUENCE STEP TOOL ADD (\"Kugelstab\",$Tool  )\r\n" +
                "    #SEQUENCE STEP TOOL ORIENTATION ADD ( \"Kugelstab\",$orientation )\r\n" +
                "    \r\n" +
                "    FEATURE PRIMITIVE SPHERE PROBE ( \"Measured\", \"AF1\", )\r\n" +
                "    FEATURE PRIMITIVE SPHERE PROBE ( \"Measured\", \"AF2\", )\r\n" +
                "    FEATURE PRIMITIVE PLANE PROBE ( \"Measured\", \"AF3\", )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF3\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[1] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( \"AF3\" )\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[1] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF4\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[2] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( \"AF4\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[2] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF1\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[3] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED (\"AF1\" )\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[3] )\r\n" +
                "    \r\n" +
                "    \r\n" +
                "    ALIGN PLANE_AXIS_CENTER_POINT SEQUENCE ( \"CAP\" )\r\n" +
                "    ALIGN PLANE_AXIS_CENTER_POINT ( $meas[1], $nom[1], $meas[2], $nom[2], $meas[3], $nom[3],  )\r\n" +
                "    SEQUENCE RECORD STOP\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW OBJECT_GROUP SELECT ( \"Measure\" )\r\n" +
                "    TREEVIEW FEATURE NAME SELECTED GET ( name_feature )\r\n" +
                "    SET nb_feature SIZE ( name_feature )\r\n" +
                "    SET count_feature 1\r\n" +
                "    \r\n" +
                "    WHILE $count_feature <= $nb_feature\r\n" +
                "        SEQUENCE STEP MEASUREMENT_OBJECT ADD ( ,$name_feature[$count_feature] )\r\n" +
                "        #FEATURE CNC_PROBE_MEASURED ( $name_feature[$count_feature] )\r\n" +
                "        ++ count_feature\r\n" +
                "    ENDWHILE\r\n" +
                "    \r\n" +
                "ENDIF\r\n" +
                "\r\n" +
                "TREEVIEW OBJECT SELECT NONE\r\n" +
                "TREEVIEW COMPARISON_POINT TRIM SELECT ALL\r\n" +
                "TREEVIEW COMPARISON_POINT COUNT SELECTED GET ( nb_feature )\r\n" +
                "IF $nb_feature > 0\r\n" +
                "    \r\n" +
                "    SEQUENCE CREATE (\"Stufenmaß\",\"Messablauf für Stufenmaß Messung\")\r\n" +
                "    SEQUENCE ACTIVE (\"Custom\",\"Stufenmaß\")\r\n" +
                "    MEASURE OFFLINE_SIMULATION ( \"On\" )\r\n" +
                "    PROBE DEVICE ( \"CNC CMM\" )\r\n" +
                "    PROBE DEVICE CONNECT (\"On\")\r\n" +
                "    MEASURE OFFLINE_SIMULATION OPTIONS SPEED_MULTIPLIER ( \"Maximum\" )\r\n" +
                "    SEQUENCE RECORD START\r\n" +
                "    \r\n" +
                "    \r\n" +
                "    FEATURE PRIMITIVE PLANE PROBE ( \"Measured\", \"AF1\", )\r\n" +
                "    FEATURE PRIMITIVE LINE PROBE ( \"Measured\", \"AF2\", )\r\n" +
                "    FEATURE PRIMITIVE POINT PROBE ( \"Measured\", \"AF3\", )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF1\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[1] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( \"AF1\" )\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[1] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF2\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[2] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( \"AF2\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[2] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( \"AF3\")\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( nom[3] )\r\n" +
                "    \r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED (\"AF3\" )\r\n" +
                "    TREEVIEW OBJECT PROPERTIES NAME GET ( meas[3] )\r\n" +
                "    \r\n" +
                "    \r\n" +
                "    ALIGN PLANE_AXIS_CENTER_POINT SEQUENCE ( \"PAC\" )\r\n" +
                "    ALIGN PLANE_AXIS_CENTER_POINT ( $meas[1], $nom[1], $meas[2], $nom[2], $meas[3], $nom[3],  )\r\n" +
                "    \r\n" +
                "    SEQUENCE RECORD STOP\r\n" +
                "    TREEVIEW OBJECT SELECT NONE\r\n" +
                "    TREEVIEW OBJECT_GROUP SELECT ( \"MeasureFront\" )\r\n" +
                "    TREEVIEW OBJECT_GROUP SELECT ( \"MeasureBack\" )\r\n" +
                "    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( name_feature )\r\n" +
                "    SET nb_feature SIZE ( name_feature )\r\n" +
                "    SET count_feature 1\r\n" +
                "    \r\n" +
                "    WHILE $count_feature <= $nb_feature\r\n" +
                "        #SEQUENCE STEP MEASUREMENT_OBJECT ADD ( ,$name_feature[1] )\r\n" +
                "        SEQUENCE STEP MEASUREMENT_OBJECT ADD ( ,$name_feature[$count_feature] )\r\n" +
                "        #MEASURE COMPARISON_POINT CNC_PROBE_MEASURED ( $name_feature[$count_feature] )\r\n" +
                "        ++ count_feature\r\n" +
                "    ENDWHILE\r\n" +
                "    \r\n" +
                "ENDIF\r\n" +
                "\r\n" +
                "\r\n" +
                "SEQUENCE RECORD STOP\r\n" +
                "EDIT OBJECT DELETE ALL_MEASUREMENTS\r\n" +
                "MEASURE OFFLINE_SIMULATION ( \"Off\" )\r\n" +
                "PROBE DEVICE CONNECT ( \"Off\", )\r\n" +
                "\r\n" +
                "\r\n";
            // Returns the script just stored in _macroContent, wrapped by Command.Custom. Because
            // the text is rebuilt on every call, an edit made to the field elsewhere does not
            // outlast the next preparation.
            return Command.Custom(_macroContent,false);
        }
    }
}
