using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// The modal wait box shown while a worker runs. The worker's completion calls Hide, which
    /// ends ShowDialog; the same instance can be shown again afterwards.
    /// </summary>
    public class Progress : Form
    {
        public string Description
        {
            get { return lblDescription.Text; }
            set { lblDescription.Text = value; }
        }

        public Progress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A Hide that ends ShowDialog also sets the dialog result, so the dialog ends as a closed
        /// one and the windows it disabled are enabled again (Mono leaves them disabled after a
        /// plain Hide). Each showing starts without a result, as Mono keeps the last one.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                DialogResult = DialogResult.None;
            }
            else if (Modal && DialogResult == DialogResult.None)
            {
                DialogResult = DialogResult.OK;
            }
        }

        #region Designer
        private Label lblDescription;
        private ProgressBar progressBar;

        private void InitializeComponent()
        {
            this.lblDescription = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.ForeColor = Color.FromArgb(0, 94, 184);
            this.lblDescription.Location = new Point(12, 12);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(296, 20);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Please wait...";
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 38);
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(296, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.ClientSize = new Size(320, 68);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblDescription);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Constants.APPLICATION_NAME;
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
