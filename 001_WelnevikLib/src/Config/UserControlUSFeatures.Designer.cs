namespace Welnevik.Lib.Config
{
    partial class UserControlUSFeatures
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("test1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("test0_1");
            this.buttonConnectionTest = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewProfils = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.listViewFeatures = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnectionTest
            // 
            this.buttonConnectionTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnectionTest.Location = new System.Drawing.Point(3, 372);
            this.buttonConnectionTest.Name = "buttonConnectionTest";
            this.buttonConnectionTest.Size = new System.Drawing.Size(693, 23);
            this.buttonConnectionTest.TabIndex = 2;
            this.buttonConnectionTest.Text = "Update featuresettings";
            this.buttonConnectionTest.UseVisualStyleBackColor = true;
            this.buttonConnectionTest.Click += new System.EventHandler(this.buttonConnectionTest_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buttonConnectionTest);
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 400);
            this.panel1.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewProfils);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewFeatures);
            this.splitContainer1.Size = new System.Drawing.Size(692, 363);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.TabIndex = 0;
            // 
            // listViewProfils
            // 
            this.listViewProfils.CheckBoxes = true;
            this.listViewProfils.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewProfils.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProfils.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewItem1.StateImageIndex = 0;
            this.listViewProfils.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listViewProfils.Location = new System.Drawing.Point(0, 0);
            this.listViewProfils.MultiSelect = false;
            this.listViewProfils.Name = "listViewProfils";
            this.listViewProfils.ShowGroups = false;
            this.listViewProfils.Size = new System.Drawing.Size(230, 363);
            this.listViewProfils.TabIndex = 0;
            this.listViewProfils.UseCompatibleStateImageBehavior = false;
            this.listViewProfils.View = System.Windows.Forms.View.Details;
            this.listViewProfils.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewProfils_ItemCheck);
            this.listViewProfils.SelectedIndexChanged += new System.EventHandler(this.listViewProfils_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Profil";
            this.columnHeader2.Width = 226;
            // 
            // listViewFeatures
            // 
            this.listViewFeatures.CheckBoxes = true;
            this.listViewFeatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem2.StateImageIndex = 0;
            this.listViewFeatures.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem2});
            this.listViewFeatures.Location = new System.Drawing.Point(0, 0);
            this.listViewFeatures.MultiSelect = false;
            this.listViewFeatures.Name = "listViewFeatures";
            this.listViewFeatures.Size = new System.Drawing.Size(458, 363);
            this.listViewFeatures.TabIndex = 0;
            this.listViewFeatures.UseCompatibleStateImageBehavior = false;
            this.listViewFeatures.View = System.Windows.Forms.View.Details;
            this.listViewFeatures.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewFeatures_ItemCheck);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Feature";
            this.columnHeader1.Width = 454;
            // 
            // UserControlUSFeatures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "UserControlUSFeatures";
            this.Size = new System.Drawing.Size(700, 400);
            this.Load += new System.EventHandler(this.UserControlUSFeatures_Load);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonConnectionTest;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listViewProfils;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView listViewFeatures;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
