using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BrideVan.SolutionManager {
    /// <summary>
    /// Lets the designer open forms derived from this class by describing it to the designer as a
    /// plain Form.
    /// </summary>
    [TypeDescriptionProviderAttribute(typeof(AbstractControlDescriptionProvider<BaseModelessForm, System.Windows.Forms.Form>))]
    public class BaseModelessForm : Form 
    {
        private Form parentForm;
        private Controller controller;
        private string url;

        /// <summary>
        /// Leaves parentForm and controller null, so Show and OnFormClosing will throw on an
        /// instance built with this constructor.
        /// </summary>
        public BaseModelessForm() {
        }

        public BaseModelessForm(System.Windows.Forms.Form parentForm, Controller controller, string url) 
        {
            this.parentForm = parentForm;
            this.Owner = parentForm;
            // Throws if parentForm is null, because its MdiParent is read here.
            this.MdiParent = parentForm.MdiParent;
            this.controller = controller;
            this.url = url;
        }

        internal Controller Controller
        {
            get { return controller; }
        }

        internal string URL
        {
            get { return url; }
        }

        public new void Show()
        {
            Show(FormStartPosition.CenterParent);
        }

        /// <summary>
        /// Disables the owner and sets modal mode before showing, so the owner behaves as if
        /// blocked while this window stays modeless.
        /// </summary>
        public void Show(FormStartPosition startPosition)
        {
            this.parentForm.Enabled = false;
            this.Controller.ModalMode = true;    
            switch (startPosition)
            {
                case FormStartPosition.CenterParent:
                    CenterFormToParent();
                    break;
                case FormStartPosition.CenterScreen:
                    CenterFormToScreen();
                    break;
                case FormStartPosition.WindowsDefaultBounds:
                    this.StartPosition =  FormStartPosition.WindowsDefaultBounds;
                    break;
                case FormStartPosition.WindowsDefaultLocation:
                    this.StartPosition = FormStartPosition.WindowsDefaultLocation;
                    break;
                // Manual keeps whatever Location the caller already set.
                case FormStartPosition.Manual:
                    break;
            }

            base.Show();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Re-enables the owner and ends modal mode only when no handler cancelled the close;
            // a cancelled close leaves the owner disabled.
            if (!e.Cancel)
            {
                this.parentForm.Enabled = true;
                this.Controller.ModalMode = false;
                this.parentForm.Focus();
            }
         }

        private void CenterFormToScreen()
        {
            this.StartPosition = FormStartPosition.Manual;
            // Centres on the screen that holds the owner, not the primary screen.
            Rectangle ScreenBounds = System.Windows.Forms.Screen.GetBounds(this.parentForm);
            this.Location = new Point(ScreenBounds.Location.X + (ScreenBounds.Width - this.Width) / 2, ScreenBounds.Location.Y + (ScreenBounds.Height - this.Height) / 2);
        }

        private void CenterFormToParent()
        {
            this.StartPosition = FormStartPosition.Manual;

            Point ScreenLocation = new Point();
            if (parentForm.FormBorderStyle == FormBorderStyle.None)
            {
                ScreenLocation = parentForm.PointToScreen(Point.Empty);
            }
            else
            {
                // Parent form is maximized or resizable, use border width and caption height to determine top left corner of the client rectangle.
                 Rectangle rectangle = this.RectangleToScreen(parentForm.ClientRectangle);

                 // Get the title bar height.
                 int titleHeightOffset = rectangle.Top;

                 // Get the left and right border offset.
                 int leftRightBorderOffset = rectangle.Left;

                 // Create a new point that will allow for both the left/right offset and the top offset amount.
                 Point offset = new Point(-leftRightBorderOffset, -titleHeightOffset);

                 // Adjust Parent form start point using the maximized width, title height, and left right border offset from the parent window.
                 ScreenLocation = parentForm.PointToScreen(offset);
            }

            // Uses the owner's full width and height, so an owner 800 wide with this form 300 wide
            // puts it 250 to the right of ScreenLocation.
            this.Location = new Point(ScreenLocation.X + (parentForm.Width - this.Width) / 2, ScreenLocation.Y + (parentForm.Height - this.Height) / 2);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // BaseModelessForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BaseModelessForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
   }
}
