/*
 * Wraps a single DateTimePicker shown as day/month/year with 24-hour time. Value reads and writes
 * the picker directly, so a date outside its MinDate to MaxDate range throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CRMDatePicker
{
    /// <summary>
    /// A date and time picker for CRM date-time values.
    /// </summary>
    public class QGDatePickerControl : UserControl
    {
        public DateTime Value
        {
            get { return dtpValue.Value; }
            set { dtpValue.Value = value; }
        }

        public QGDatePickerControl()
        {
            InitializeComponent();
        }

        #region Designer
        private DateTimePicker dtpValue;

        private void InitializeComponent()
        {
            this.dtpValue = new DateTimePicker();
            this.SuspendLayout();
            // 
            // dtpValue
            // 
            this.dtpValue.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtpValue.Format = DateTimePickerFormat.Custom;
            this.dtpValue.Location = new Point(0, 3);
            this.dtpValue.Name = "dtpValue";
            this.dtpValue.Size = new Size(217, 21);
            this.dtpValue.TabIndex = 0;
            // 
            // QGDatePickerControl
            // 
            this.Controls.Add(this.dtpValue);
            this.Name = "QGDatePickerControl";
            this.Size = new Size(217, 27);
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
