namespace BrideVan.TNSDataLoader
{
    partial class TNSEntity_Add
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TNSEntity_Add));
            this.listCRMEntities = new System.Windows.Forms.ListView();
            this.Entity = new System.Windows.Forms.ColumnHeader();
            this.imgListEntity = new System.Windows.Forms.ImageList(this.components);
            this.listCRMFields = new System.Windows.Forms.ListView();
            this.Field = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listCRMEntities
            // 
            this.listCRMEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Entity});
            this.listCRMEntities.HideSelection = false;
            this.listCRMEntities.LabelWrap = false;
            this.listCRMEntities.Location = new System.Drawing.Point(12, 12);
            this.listCRMEntities.MultiSelect = false;
            this.listCRMEntities.Name = "listCRMEntities";
            this.listCRMEntities.Size = new System.Drawing.Size(411, 368);
            this.listCRMEntities.SmallImageList = this.imgListEntity;
            this.listCRMEntities.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listCRMEntities.TabIndex = 0;
            this.listCRMEntities.UseCompatibleStateImageBehavior = false;
            this.listCRMEntities.View = System.Windows.Forms.View.Details;
            this.listCRMEntities.SelectedIndexChanged += new System.EventHandler(this.listCRMEntities_SelectedIndexChanged);
            // 
            // Entity
            // 
            this.Entity.Text = "CRM Entity";
            this.Entity.Width = 406;
            // 
            // imgListEntity
            // 
            this.imgListEntity.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListEntity.ImageStream")));
            this.imgListEntity.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListEntity.Images.SetKeyName(0, "field");
            this.imgListEntity.Images.SetKeyName(1, "entity");
            // 
            // listCRMFields
            // 
            this.listCRMFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Field});
            this.listCRMFields.HideSelection = false;
            this.listCRMFields.LabelWrap = false;
            this.listCRMFields.Location = new System.Drawing.Point(429, 12);
            this.listCRMFields.MultiSelect = false;
            this.listCRMFields.Name = "listCRMFields";
            this.listCRMFields.Size = new System.Drawing.Size(411, 368);
            this.listCRMFields.SmallImageList = this.imgListEntity;
            this.listCRMFields.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listCRMFields.TabIndex = 1;
            this.listCRMFields.UseCompatibleStateImageBehavior = false;
            this.listCRMFields.View = System.Windows.Forms.View.Details;
            // 
            // Field
            // 
            this.Field.Text = "CRM Field";
            this.Field.Width = 405;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(741, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(635, 391);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 24);
            this.button1.TabIndex = 2;
            this.button1.Text = "Add...";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // TNSEntity_Add
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(861, 427);
            this.Controls.Add(this.listCRMFields);
            this.Controls.Add(this.listCRMEntities);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TNSEntity_Add";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Entity Field";
            this.Load += new System.EventHandler(this.TNSEntity_Add_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListView listCRMEntities;
        private System.Windows.Forms.ListView listCRMFields;
        private System.Windows.Forms.ColumnHeader Entity;
        private System.Windows.Forms.ColumnHeader Field;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ImageList imgListEntity;
    }
}
