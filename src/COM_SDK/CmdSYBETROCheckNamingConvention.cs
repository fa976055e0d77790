/*
 * Reads every object of the measurement document and, for each selected one, builds a name whose
 * left/right marker (L or R) matches the sign of its nominal Y positioning, then applies all
 * renames inside one logged transaction. A trailing mirror suffix is removed from the name first.
 * Objects whose measure strategy contains "invdirection" get the marker as a final letter instead
 * of one found by pattern. Two selected objects that would take each other's names are renamed
 * through a temporary GUID name. Any other rename onto a name that already exists is dropped and
 * logged. The object export type and the tree view and window refresh are changed for the run and
 * reset afterwards.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IMPluginLib;
using SYBETRO.PW;
using SYBETRO.PW.PWObjects;
using SYBETRO.PW.Operations;
using SYBETRO.PW.CustomProperties;
using MsclEngine.COM;
using SyvoZo;
using SYBETRO.Tools;
using MsclEngine;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.LoggingSystem.DLog;
using Properties = SYBETRO.Properties;
#endregion

namespace SyvoZo.COM_SDK

{
    public class CmdSYBETROCheckNamingConvention : SYBETROCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected override void InitInternal()
        {
            base.CommandInfo = new CComCmdInfo("SYBETRO CHECK NAMING_CONVENTION", "Checks naming convention for selected objects and changes it if needed");
        }

        /// <summary>
        /// With a regex, the L/R in group 2 becomes R for positive Y or L for negative Y, and
        /// groups 1 and 3 are kept, so "Hole_L12" with positive Y gives "Hole_R12". Without a
        /// regex, only a standalone uppercase L or R is swapped, so "Pin L 3" with negative Y stays
        /// "Pin L 3" and "Pin R 3" becomes "Pin L 3". When neither Y check holds, the name is
        /// returned unchanged.
        /// </summary>
        private string GetLeftRightName(Regex regex, IPwObject obj, string replacementName)
        {
            if (regex == null)
            {
                if (Positionings.HasGtZero(obj.GetNominalYPositioning()))
                {
                    return Regex.Replace(replacementName, @"\bL\b", "R");
                }

                if (Positionings.HasLtZero(obj.GetNominalYPositioning()))
                {
                    return Regex.Replace(replacementName, @"\bR\b", "L");
                }
            }
            else
            {
                if (Positionings.HasGtZero(obj.GetNominalYPositioning()))
                {
                    return regex.Replace(replacementName, "$1R$3");
                }

                if (Positionings.HasLtZero(obj.GetNominalYPositioning()))
                {
                    return regex.Replace(replacementName, "$1L$3");
                }
            }


            return replacementName;
        }

        /// <summary>
        /// Makes the name end in R for positive Y or L for negative Y. A final opposite letter is
        /// replaced and a missing one is appended: with positive Y, "BoltL" gives "BoltR" and
        /// "Bolt" gives "BoltR". The check ignores case, so "boltr" is kept as it is.
        /// </summary>
        private string GetLeftRightNameEvlelix(IPwObject obj, string replacementName)
        {
            if (Positionings.HasGtZero(obj.GetNominalYPositioning()))
            {
                if (replacementName.EndsWith("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    return replacementName;
                }

                if (replacementName.EndsWith("L", StringComparison.InvariantCultureIgnoreCase))
                {
                    return replacementName.Remove(replacementName.Length - 1) + "R";
                }

                return replacementName + "R";
            }

            if (Positionings.HasLtZero(obj.GetNominalYPositioning()))
            {
                if (replacementName.EndsWith("L", StringComparison.InvariantCultureIgnoreCase))
                {
                    return replacementName;
                }

                if (replacementName.EndsWith("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    return replacementName.Remove(replacementName.Length - 1) + "L";
                }

                return replacementName + "L";
            }


            return replacementName;
        }

        //Execute plugin command
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Saved so that the finally block restores it on every exit, including the early
            // return and exceptions.
            CPolyWorksBase.EExportType originalObjectExportType = CPolyWorksBase.ObjectsExportType;
            try
            {
                CPWMeasure documentSYBETRO = new CPWMeasure();

                CPolyWorksBase.ObjectsExportType = CPolyWorksBase.EExportType.DcsObjectNames;

                CD3DClass result = documentSYBETRO.RecoverObjects(ERecoverObjects.AllObjects, null);

                // Order matters because the first matching pattern wins. The first pattern looks
                // for a marker after an underscore, the second for a marker as the first
                // character, and the third for a marker as the second character.
                Regex[] regexCollection =
                {
                    new Regex("(^.*?_)([LRlr])(.*)"),
                    new Regex("(^)([LRlr])(.*)"),
                    new Regex("(^.)([LRlr])(.*)")
                };

                // With nothing selected, an error box is shown but the command still reports
                // success.
                if (result.PwObjects.Count(o => o.IsSelected) == 0)
                {
                    SYBETROTools.ShowErrMsg(Properties.Res.CmdSYBETROCheckNamingConvention_ExecuteInternal_No_object_selected, "SYBETRO++ Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return ECommandReturnCodes.eSuccess;
                }

                List<RenameOrder> renameList = new List<RenameOrder>();

                foreach (var obj in result.PwObjects)
                {
                    if (obj.IsSelected)
                    {
                        string originalName = obj.Name;
                        string replacementName = obj.Name;

                        // Both suffixes are checked in turn and compared without regard to case. A
                        // stripped name differs from the original, so it is renamed even when its
                        // marker is already correct.
                        foreach (string infoEnd in new[] { " - gespiegelt", " - mirror" })
                        {
                            if (replacementName.EndsWith(infoEnd, StringComparison.InvariantCultureIgnoreCase))
                            {
                                replacementName = replacementName.Remove(replacementName.LastIndexOf(infoEnd, StringComparison.InvariantCultureIgnoreCase));
                            }
                        }


                        // A missing property yields null and counts as not inverted.
                        bool invDirection = obj.GetCPVal(ObjectCustomProperties.MeasureStrategy)?.ToLower().Contains("invdirection") ?? false;
                        if (!invDirection)
                        {
                            bool status = false;

                            // check if name matches any regex, if match then replace the L or R if neccessary
                            foreach (Regex currRegex in regexCollection)
                            {
                                if (currRegex.IsMatch(replacementName))
                                {
                                    replacementName = GetLeftRightName(currRegex, obj, replacementName);
                                    status = true;
                                    break;
                                }
                            }

                            // if replacementname do not match any regex pattern, only an L or R standing alone is a marker to replace as fallback
                            if (!status)
                            {
                                replacementName = GetLeftRightName(null, obj, replacementName);
                            }
                        }
                        else if (invDirection)
                        {
                            replacementName = GetLeftRightNameEvlelix(obj, replacementName);
                        }


                        // The comparison ignores case, so a change of case alone creates no
                        // rename. For example, "hole_l" with negative Y becomes "hole_L" and is
                        // left alone.
                        if (replacementName != null && !replacementName.Equals(originalName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            renameList.Add(new RenameOrder(originalName, replacementName));
                        }
                        else if (replacementName == null)
                        {
                            Log.Warn($"Could not rename object with empty name, its original name is \"{originalName}\"", nameof(ExecuteInternal));
                        }
                    }
                }


                // Refresh is switched off before the renames and switched back on after them,
                // using the same command object.
                Command rootCommandArg = new Command();
                rootCommandArg.Append(ICMD.TREEVIEW.REFRESH.Create("Off"));
                rootCommandArg.Append(ICMD.WINDOW.REFRESH.Create("Off", "Off", "Off"));
                rootCommandArg.Execute();

                using (new LogTransaction("Check names", CPolyWorksBase.MainWindow, true))
                {
                    // The loop runs backwards from the count taken at its start, so temporary
                    // orders appended during the loop are never visited. RenameOk marks entries
                    // already handled, such as a swap partner fixed earlier.
                    for (int index = renameList.Count - 1; index >= 0; index--)
                    {
                        RenameOrder currentRename = renameList[index];
                        if (currentRename != null && !currentRename.RenameOk)
                        {
                            IPwObject oldCollides = result.GetObject(currentRename.NewName);
                            // The swap partner is a selected object's order that renames the
                            // target object back to this object's name.
                            RenameOrder swapRename = renameList.FirstOrDefault(o => o?.NewName.Equals(currentRename.ObjectName, StringComparison.InvariantCultureIgnoreCase) == true &&
                                                                                    o.ObjectName.Equals(currentRename.NewName, StringComparison.InvariantCultureIgnoreCase) == true);

                            // new name already exists -> swap names
                            if (oldCollides != null && oldCollides.IsSelected && swapRename != null)
                            {
                                // For orders A→B and B→A, the B→A order is handled first. It
                                // becomes B→temporary, A→B gets weight 1, and a new temporary→A
                                // order gets weight 2.
                                string tempName = Guid.NewGuid().ToString();
                                RenameOrder newRename = new RenameOrder(tempName, currentRename.NewName);

                                renameList.Add(newRename);

                                currentRename.NewName = tempName;

                                swapRename.SortWeight = 1;
                                swapRename.RenameOk = true;

                                newRename.SortWeight = 2;
                                newRename.RenameOk = true;
                            }
                            else if (oldCollides != null)
                            {
                                // The entry is set to null instead of being removed, which keeps
                                // the indices of the remaining entries valid during the backward
                                // loop. The nulls are removed after the loop.
                                renameList[index] = null;
                                Log.Error($"Could not rename object \"{currentRename.ObjectName}\" to new name \"{currentRename.NewName}\", because object of the same name already exists.", nameof(ExecuteInternal));
                            }

                            currentRename.RenameOk = true;
                        }
                    }

                    renameList.RemoveAll(e => e == null);
                    // Weights 1 and 2 make the swap partner's rename run before the move from the
                    // temporary name to its final name.
                    renameList.Sort((e1, e2) => e1.SortWeight.CompareTo(e2.SortWeight));
                    renameList.ForEach(o => { o.Do(); });
                }

                rootCommandArg.Append(ICMD.TREEVIEW.REFRESH.Create("On"));
                rootCommandArg.Append(ICMD.WINDOW.REFRESH.Create("On", "On", "On"));
                rootCommandArg.Execute();

                return ECommandReturnCodes.eSuccess;
            }
            catch (Exception exception)
            {
                Log.Error(exception, nameof(ExecuteInternal));
            }
            finally
            {
                CPolyWorksBase.ObjectsExportType = originalObjectExportType;
            }

            // This line is reached only after an exception has been logged.
            return ECommandReturnCodes.eFail;
        }
    }
}
