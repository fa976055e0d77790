/*
 * Generates a macro that copies measurement parameters from one source object onto one or more
 * target objects in the tree view. PrepareMacroContent places the two argument variable names into
 * the script, which tests each one. When a test fails, the user is prompted to select objects, in
 * German or English depending on the configured language. The source's name is read from the
 * selection before the targets are selected, and the final SET_FROM_OBJECT uses that saved name.
 * InitInternal registers the command name, the menu location and two string inputs with empty
 * defaults.
 */
using System.Collections.Generic;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_MEASUREMENT_PARAMETERS_COPY_PASTE : BuildtimeCommand
    {
        /// <summary>
        /// With END_ON_ERROR On, a failing command stops the macro. Clearing the selection with
        /// SELECT NONE before selecting the source leaves only the source selected, so NAME GET
        /// reads that object's name.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The German target prompt is split across several C# strings joined with +, which
            // concatenate into one script line. Its quotes and commas must stay balanced so the
            // call keeps the same five arguments as the English one.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>MEASURE MEASUREMENT_PARAMETERS COPY_PASTE</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Copy measurement parameters</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Kopiere die Parameter der Messung</MenuLocation_de>
#     <Description>Sets the measurement parameters of the selected objects from the parameters of another measurement object</Description>
#     <Description_de>Kopiert die Parameter der Messung von einem Objekt auf andere Objekte</Description_de>
#     <Arguments>
#           <Arg desc=""Copy from object"" desc_de=""Kopiere von Objekt"" default_value="""" dir=""IN"" type=""STRING""/>
#           <Arg desc=""Copy to objects"" desc_de=""Kopiere zu Objekten"" default_value="""" dir=""IN"" type=""STRING_ARR""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE ObjectName

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

DECLARE language
CONFIG LANGUAGE GET ( language )

##Select the objects which parameter supposed to be copied##
IF $" + args[0].MsclVal.Name + @"
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT ( $" + args[0].MsclVal.Name + @" )
ELSE
    IF $language == ""German""
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bitte selektieren Sie ein Objekt in der Baumansicht, ${_NEWLINE}um dessen Parameter der Messung zu kopieren."", ,, ""On"" )
    ELSE
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Please select one Object to copy measurement parameters."", ,, ""On"" )
    ENDIF
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
ENDIF
TREEVIEW OBJECT PROPERTIES NAME GET ( ObjectName )

##Select the objects to paste
IF $" + args[1].MsclVal.Name + @"
    TREEVIEW OBJECT SELECT ( $" + args[1].MsclVal.Name + @" )
ELSE
    IF $language == ""German""
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bitte selektieren Sie ein Objekt oder mehrere Objekte in der Baumansicht.""," +
                @"""Die Parameter der Messung werden an diese Objekte übertragen. ${_NEWLINE}"+
                @"Beachten Sie, dass die Objekte vom gleichen Typ sein müssen ${_NEWLINE}(mit Ausnahme von kurvenbasierten Merkmalen).""," +
                @", ""On"" )
    ELSE
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Please select one ore more Objects in the tree view."", ""Note that the two objects must be of the same type for the operation to be successful, except for curve-based features."", , ""On"" )
    ENDIF
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
ENDIF

MEASURE MEASUREMENT_PARAMETERS SET_FROM_OBJECT ($ObjectName)
" ;

            // Wraps the finished script text in a custom engine command, which is the method's
            // result.
            return MsclEngine.Command.Custom(_macroContent, false);
        }

        protected override void InitInternal()

        {

            // Entries are keyed by culture and key; "menuLoc" feeds the menu registration below,
            // and the paramDesc indices match GetParamDescription(0) and (1).
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Edit\Copy measurement parameters" },
                { CultureInfo.InvariantCulture, "desc", @"Sets the measurement parameters of the selected objects from the parameters of another measurement object" },
                { CultureInfo.InvariantCulture, "paramDesc0", @"Copy from object" },
                { CultureInfo.InvariantCulture, "paramDesc1", @"Copy to objects" },
                { CultureInfo.GetCultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Bearbeiten\Kopiere die Parameter der Messung" },
                { CultureInfo.GetCultureInfo("de"), "desc", @"Kopiert die Parameter der Messung von einem Objekt auf andere Objekte" },
                { CultureInfo.GetCultureInfo("de"), "paramDesc0", @"Kopiere von Objekt" },
                { CultureInfo.GetCultureInfo("de"), "paramDesc1", @"Kopiere zu Objekten" },
            };

            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE MEASUREMENT_PARAMETERS COPY_PASTE", Resources.Description);

            // Empty default for the source; the script handles a missing source by prompting for a
            // selection.
            CommandInfo
                .CreateParam(Resources.GetParamDescription(0), EParameterDirection.PD_IN, EParameterType.PT_STRING).StringDefaultValue = "";
            // Empty default for the targets, which the script likewise handles by prompting.
            CommandInfo
                .CreateParam(Resources.GetParamDescription(1), EParameterDirection.PD_IN, EParameterType.PT_STRING_ARRAY).StringDefaultValue = "";
            // The menu path is the shared command menu prefix followed by the localized "menuLoc"
            // text.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);

        }
    }
}
