using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.SolutionManager
{
    /// <summary>
    /// The modal wait box shown while a background worker talks to CRM. The caller shows it with
    /// ShowDialog and hides it when the worker completes, which ends ShowDialog; it can be shown
    /// again.
    /// </summary>
    internal class DownloadProgress : Form
    {
        private Label lblDescription;
        private ProgressBar progressBar;

        public DownloadProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text shown above the progress bar.
        /// </summary>
        internal string Description
        {
            get { return this.lblDescription.Text; }
            set { this.lblDescription.Text = value; }
        }

        /// <summary>
        /// Hiding a modal form ends ShowDialog in the .NET Framework; Mono keeps the modal loop
        /// running with the box hidden, so the hide ends it here.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!this.Visible && this.Modal)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.lblDescription = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();

            //lblDescription
            this.lblDescription.Location = new Point(12, 12);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(356, 20);

            //progressBar
            this.progressBar.Location = new Point(12, 38);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(356, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;

            //DownloadProgress
            this.BackColor = Color.White;
            this.ClientSize = new Size(380, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.progressBar);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DownloadProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Please wait";
            this.ResumeLayout(false);
        }
    }
}
