// Stand-in for the search dialogs of the I++ inspection-plan service: a list of the service's plans
// (IppConnection), to pick one (import) or several (inspections of a piece and plan).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SYBETRO.IppDms
{
    public static class SearchInspectionPlan
    {
        /// <summary>The plan the user picks; null when cancelled.</summary>
        public static InspectionPlan ShowImport() => PlanListForm.Pick("Import inspection plan", IppConnection.AllPlans(), false)?.FirstOrDefault();
    }

    public static class SearchInspection
    {
        /// <summary>The plans of the piece (PartID) and plan (RefNumber), empty meaning any, that the user picks; null when cancelled.</summary>
        public static IList<InspectionPlan> ShowInterop(string piece, string plan) =>
            PlanListForm.Pick("Import inspections", IppConnection.AllPlans().Where(p => (piece == "" || p.Inspection.PartID == piece) && (plan == "" || p.Inspection.RefNumber == plan)).ToList(), true);
    }

    public class PlanListForm : Form
    {
        public ListBox Plans { get; } = new ListBox { Dock = DockStyle.Fill };

        public static IList<InspectionPlan> Pick(string title, List<InspectionPlan> plans, bool several)
        {
            using (var form = new PlanListForm { Text = title })
            {
                form.Plans.SelectionMode = several ? SelectionMode.MultiExtended : SelectionMode.One;
                form.Plans.Items.AddRange(plans.ToArray());
                return form.ShowDialog() == DialogResult.OK ? form.Plans.SelectedItems.Cast<InspectionPlan>().ToList() : null;
            }
        }

        private PlanListForm()
        {
            ClientSize = new Size(400, 250);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
            buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            Controls.Add(Plans);
            Controls.Add(buttons);
        }
    }
}
