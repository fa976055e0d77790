/*
 * Builds a script command that gathers the names of the selected tree view objects across many
 * object categories into one string array and returns it through its single output argument.
 * InitInternal registers the description texts and the command signature, while
 * PrepareMacroContent produces the script text that is actually run. The script queries the
 * categories one after another and folds each non-empty result into a shared accumulator array.
 * Alignments are handled group by group because they are fetched per group index. Only the final
 * line of the script depends on the caller: the output variable's name is spliced in there.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The command's shape is stated in two places, once in CommandInfo and once in the script
    /// header, both as one output string array. Keep them in agreement with the use of args[0] in
    /// PrepareMacroContent whenever the signature changes.
    /// </summary>
    public class SYBETROParsedCmdTREEVIEW_OBJECT_NAME_SELECTED_GET : BuildtimeCommand
    {
        /// <summary>
        /// Sets up the resource table and the command metadata. Only the invariant culture is
        /// registered, so these English strings are all the text the command carries whatever
        /// culture the user runs. GetParamDescription(0) asks for the text of the first parameter,
        /// which is the only one this command declares.
        /// </summary>
        protected override void InitInternal()
        {		
            // Each collection-initializer entry is a culture, key and text triple. One text is
            // given for the command and one for its single argument, and they match the
            // Description and Arg desc written into the script header.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Returns all selected objects" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Object names" }
            };

            // The command name here must stay in step with the Name in the script header below,
            // minus its SYBETRO prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW OBJECT NAME SELECTED GET", Resources.Description);
            // Declares the single argument as an output string array. Its direction and type match
            // dir="OUT" and type="STRING_ARR" in the script header, and PrepareMacroContent reads
            // args[0] as this output when it writes the final SET line.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.DD_OUT, EParameterType.DT_STRING_ARR);
        }

        /// <summary>
        /// Rebuilds the script from scratch on every call and stores it in _macroContent, replacing
        /// any previous script. Only the last SET line depends on args, which must hold at least
        /// one element, or args[0] throws before anything is returned. Lines end in \r\n. The
        /// header block repeats the name, the description and the single OUT STRING_ARR argument
        /// that InitInternal declared. After it, DECLARE creates allObjectsArr as the accumulator
        /// and tmpObjectsArr as the scratch array that each category query writes into.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Each category block runs that category's NAME SELECTED GET into tmpObjectsArr and
            // acts only when IF $tmpObjectsArr holds. The first such result seeds allObjectsArr
            // with SET, and later ones are added with MACRO ARRAY ELEMENTS INSERT AT_INDEX. For
            // example, with two selected references and one selected primitive, the reference
            // block sets the accumulator and the primitive block inserts into it, giving three
            // names. The FEATURE query adds two "On" arguments after the output array. Alignments
            // are read per group: the index starts at 0 and is incremented before use, so a group
            // count of 3 queries groups 1, 2 and 3, and a count of 0 skips the loop.
            _macroContent =
                "\r\n" +
                "############################# DISCLAIMER ################################\r\n" +
                "#\r\n" +
                "# Copyright 2021 PELREBEX-3D AG\r\n" +
                "#\r\n" +
                "# Redistribution and use in source and binary forms, with or without modification, \r\n" +
                "# are permitted provided that the following conditions are met:\r\n" +
                "#\r\n" +
                "# 1. Redistributions of source code must retain the above copyright notice, \r\n" +
                "#    this list of conditions and the following disclaimer.\r\n" +
                "#\r\n" +
                "# 2. Redistributions in binary form must reproduce the above copyright notice, \r\n" +
                "#    this list of conditions and the following disclaimer in the documentation \r\n" +
                "#    and/or other materials provided with the distribution.\r\n" +
                "#\r\n" +
                "# THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS \"AS IS\" AND ANY EXPRESS \r\n" +
                "# OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY \r\n" +
                "# AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT HOLDER \r\n" +
                "# OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR \r\n" +
                "# CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR \r\n" +
                "# SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON \r\n" +
                "# ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING \r\n" +
                "# NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, \r\n" +
                "# EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.\r\n" +
                "#\r\n" +
                "############################# SYBETRO Header ##################################\r\n" +
                "# <MsclCommandInfo>\r\n" +
                "#\t<Name>TREEVIEW OBJECT NAME SELECTED GET</Name>\r\n" +
                "#\t<Description>Returns all selected objects</Description>\r\n" +
                "#\t<Arguments>\r\n" +
                "#       <Arg desc=\"Object names\" dir=\"OUT\" type=\"STRING_ARR\" />\r\n" +
                "#    </Arguments>\r\n" +
                "# </MsclCommandInfo>\r\n" +
                "##############################################################################\r\n\r\n\r\n" +
                "DECLARE allObjectsArr\r\n" +
                "DECLARE tmpObjectsArr\r\n\r\n" +
                "# This block is repeated after every Type - otherwise there will be 0 elements in the array\r\n" +
                "# I dont like copy paste but it has the fastest execution in that case\r\n" +
                "#IF $tmpObjectsArr\r\n" +
                "#IF $allObjectsArr\r\n" +
                "#MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                "#ELSE\r\n" +
                "#SET allObjectsArr $tmpObjectsArr\r\n" +
                "#ENDIF\r\n" +
                "#ENDIF\r\n\r\n" +
                "TREEVIEW REFERENCE NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                    "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                    "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW DATA NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                    "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                    "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                    "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                    "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "# Alignments are a little bit special...\r\n" +
                "DECLARE alignmentGroupCount\r\n" +
                "TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( alignmentGroupCount )\r\n" +
                "DECLARE alignmentGroupIdx 0\r\n" +
                "WHILE $alignmentGroupIdx < $alignmentGroupCount\r\n" +
                "    ++alignmentGroupIdx\r\n" +
                "    TREEVIEW DATA_ALIGNMENT NAME SELECTED GET ( $alignmentGroupIdx, tmpObjectsArr )\r\n" +
                "    IF $tmpObjectsArr\r\n" +
                "        IF $allObjectsArr\r\n" +
                "            MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                "        ELSE\r\n" +
                "            SET allObjectsArr $tmpObjectsArr\r\n" +
                "        ENDIF\r\n" +
                "    ENDIF\r\n" +
                "ENDWHILE\r\n\r\n" +
                "TREEVIEW DATA_COLOR_MAP NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW FEATURE NAME SELECTED GET ( tmpObjectsArr, \"On\", \"On\" )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW PRIMITIVE NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW CROSS_SECTION NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW COMPARISON_POINT NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW GAUGE NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW INTERACTIVE_MEASUREMENT NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW REFERENCE_TARGET NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW COORDINATE_SYSTEM NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW REPORT_ITEM NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "TREEVIEW FORMATTED_REPORT NAME SELECTED GET ( tmpObjectsArr )\r\n" +
                "IF $tmpObjectsArr\r\n" +
                    "    IF $allObjectsArr\r\n" +
                        "        MACRO ARRAY ELEMENTS INSERT AT_INDEX ( allObjectsArr, $tmpObjectsArr )\r\n" +
                    "    ELSE\r\n" +
                        "        SET allObjectsArr $tmpObjectsArr\r\n" +
                    "    ENDIF\r\n" +
                "ENDIF\r\n\r\n" +
                "SET " + args[0].MsclVal.Name + " $allObjectsArr ";
            // The final script line, built just above, copies allObjectsArr into the caller's
            // variable named by args[0].MsclVal.Name, which is how the names reach the output
            // argument. If no category had a selection, allObjectsArr was never set after DECLARE
            // and is copied as it stands. The queries and merges run in the order they are
            // written, so the resulting array follows that category order.
            return Command.Custom(_macroContent, false);
        }

    }
}
