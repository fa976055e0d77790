/*
 * Runs the tolerance norm selection dialog and returns the user's choice. A single input array
 * seeds the dialog. The first three outputs are filled only when the dialog closes with a true
 * result, but the chosen action is always reported, so callers should check the action before
 * relying on the other outputs.
 */
using System.Collections.Generic;
using System.Linq;
using SYBETRO.Forms;
using SYBETRO.Tools;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROToleranceSelector : SYBETROCmdV2
    {
        private StringArrayParam InitialTolerance = new StringArrayParam("Initial tolerance", EParameterDirection.eParameterDirection_in, "");

        private StringParam SelectedToleranceValues = new StringParam("Selected tolerance values", EParameterDirection.eParameterDirection_out);
        private StringArrayParam SelectedTolerancePath = new StringArrayParam("Selected tolerance path", EParameterDirection.eParameterDirection_out);
        private StringParam AvailableControls = new StringParam("Available controls for given tolerance values", EParameterDirection.eParameterDirection_out);

        private StringParam OutputAction = new StringParam("Selected action", EParameterDirection.eParameterDirection_out);

        public CmdSYBETROToleranceSelector()
            : base("SYBETRO INPUT TOLERANCE", "Tolerance norm selection dialog.")
        {
            // The possible action values come from the ToleranceNormView.EAction enumeration,
            // which matches the string written at the end of OnExecute.
            OutputAction.PossibleValues = SYBETROTools.ToPossibleValuesString<ToleranceNormView.EAction>();
            AddParameters(new IParam[] { InitialTolerance, SelectedToleranceValues,
                SelectedTolerancePath, AvailableControls, OutputAction });
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            //Initial Values
            string initialTolerance = null;
            List<string> initialControl = null;
            if (InitialTolerance.Variable.IsValueProper())
            {
                // The array holds the tolerance first and the controls after it. Input Tol, C1, C2
                // gives tolerance Tol and controls C1, C2. Input that is not proper leaves both
                // null.
                initialTolerance = InitialTolerance.Variable.Value.FirstOrDefault();
                initialControl = InitialTolerance.Variable.Value.Skip(1).ToList();
            }

            //Open dialog
            var toleranceNormView = new ToleranceNormView(initialTolerance, initialControl, null);
            var showDialog = toleranceNormView.ShowDialog();

            //Return values
            if (showDialog == true)
            {
                // ShowDialog returns a nullable bool, so a false or null result skips these
                // assignments and leaves the three outputs unset.
                SelectedToleranceValues.Variable.Value = toleranceNormView.SelectedToleranceValues.Text;
                SelectedTolerancePath.Variable.Value = toleranceNormView.SelectedPath;
                AvailableControls.Variable.Value = toleranceNormView.SelectedControls;
            }

            OutputAction.Variable.Value = toleranceNormView.DialogAction.ToString();

            return ECommandReturnCodes.eCommandReturnCodes_success;
        }
    }
}
