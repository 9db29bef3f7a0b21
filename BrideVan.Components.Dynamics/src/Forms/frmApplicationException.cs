/*
 * Shows an exception in a dialog. The constructor puts the exception's message in the header and
 * its full details in a read-only, unwrapped text box, which the copy button puts on the
 * clipboard. The close button is both AcceptButton and CancelButton, so Enter and Escape close the
 * dialog as well.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// The error dialog the exception handlers show: the exception's message, its full details
    /// and a button that copies those details to the clipboard.
    /// </summary>
    public class frmApplicationException : Form
    {
        private IContainer components;
        internal Panel      pnlHeader;
        internal Label      lblHeader;
        internal Label      lblMessage;
        private  Panel      pnlSeperator;
        internal TextBox    txtDetails;
        private  Panel      pnlFooter;
        internal Button     btnCopy;
        internal Button     btnClose;

        public frmApplicationException(Exception ex)
        {
            InitializeComponent();

            lblMessage.Text = ex.Message;
            // ToString adds the exception type, any inner exceptions and the stack trace to the
            // message, so the box shows more than the header does.
            txtDetails.Text = ex.ToString();
        }

        #region Events

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtDetails.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Events

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region InitializeComponent

        private void InitializeComponent()
        {
            pnlHeader = new Panel();
            lblHeader = new Label();
            lblMessage = new Label();
            pnlSeperator = new Panel();
            txtDetails = new TextBox();
            pnlFooter = new Panel();
            btnCopy = new Button();
            btnClose = new Button();
            pnlHeader.SuspendLayout();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = Color.White;
            pnlHeader.Controls.Add(lblMessage);
            pnlHeader.Controls.Add(lblHeader);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(534, 64);
            pnlHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblHeader.ForeColor = Color.SlateGray;
            lblHeader.Location = new Point(9, 6);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(300, 13);
            lblHeader.TabIndex = 0;
            lblHeader.Text = "This application experienced the following error";
            // 
            // lblMessage
            // 
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.AutoEllipsis = true;
            lblMessage.Location = new Point(9, 24);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(516, 36);
            lblMessage.TabIndex = 1;
            // 
            // pnlSeperator
            // 
            pnlSeperator.BackColor = SystemColors.ControlDark;
            pnlSeperator.Dock = DockStyle.Top;
            pnlSeperator.Location = new Point(0, 64);
            pnlSeperator.Name = "pnlSeperator";
            pnlSeperator.Size = new Size(534, 1);
            pnlSeperator.TabIndex = 1;
            // 
            // txtDetails
            // 
            txtDetails.BackColor = SystemColors.Window;
            txtDetails.BorderStyle = BorderStyle.None;
            txtDetails.Dock = DockStyle.Fill;
            txtDetails.Location = new Point(0, 65);
            txtDetails.Multiline = true;
            txtDetails.Name = "txtDetails";
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            txtDetails.Size = new Size(534, 263);
            txtDetails.TabIndex = 3;
            txtDetails.WordWrap = false;
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnCopy);
            pnlFooter.Controls.Add(btnClose);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 328);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(534, 33);
            pnlFooter.TabIndex = 2;
            // 
            // btnCopy
            // 
            btnCopy.Location = new Point(5, 4);
            btnCopy.Name = "btnCopy";
            btnCopy.Size = new Size(120, 24);
            btnCopy.TabIndex = 1;
            btnCopy.Text = "Co&py to Clipboard";
            btnCopy.UseVisualStyleBackColor = true;
            btnCopy.Click += btnCopy_Click;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(454, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 24);
            btnClose.TabIndex = 0;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // frmApplicationException
            // 
            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(534, 361);
            Controls.Add(txtDetails);
            Controls.Add(pnlSeperator);
            Controls.Add(pnlHeader);
            Controls.Add(pnlFooter);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MinimizeBox = false;
            MinimumSize = new Size(400, 300);
            Name = "frmApplicationException";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Application Error";
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlFooter.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion InitializeComponent
    }
}
