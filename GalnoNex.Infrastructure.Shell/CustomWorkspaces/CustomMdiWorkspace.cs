using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;

namespace GalnoNex.Infrastructure.Shell.CustomWorkspaces
{
    public class CustomMdiWorkspace : CustomWindowWorkspace
    {
        /// <summary>
        /// The _parent form
        /// </summary>
        private Form parentMdiForm;
 
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomMdiWorkspace"/> class.
        /// </summary>
        /// <param name="parentForm"></param>
        public CustomMdiWorkspace(Form parentForm)
        {
            // save the form reference
            parentMdiForm = parentForm;

            // Set it to be a MDI container
            parentMdiForm.IsMdiContainer = true;
        }

        /// <summary>
        /// Gets the parent MDI form.
        /// </summary>
        /// <value>The parent MDI form.</value>
        public Form ParentMdiForm
        {
            get
            {
                return parentMdiForm;
            }
        }

        /// <summary>
        /// Called when [show].
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            // get or create the form
            Form form = GetOrCreateForm(smartPart);

            // make it an MDI child
            form.MdiParent = parentMdiForm;

            // Set the properties that were passed in
            SetWindowProperties(form, smartPartInfo);

            // Set form to manual positioning
            if (!(smartPartInfo.Location.X != 0 || smartPartInfo.Location.Y != 0))
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = smartPartInfo.Location;
            }

            form.Show();
            form.BringToFront();
        }
    }
}
