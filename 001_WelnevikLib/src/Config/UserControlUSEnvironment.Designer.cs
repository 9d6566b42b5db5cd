namespace Welnevik.Lib.Config
{
    partial class UserControlUSEnvironment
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
            this.panelBackground = new System.Windows.Forms.Panel();
            this.splitContainerEnvironment1 = new System.Windows.Forms.SplitContainer();
            this.labelVariable = new System.Windows.Forms.Label();
            this.listViewVariablenames = new System.Windows.Forms.ListView();
            this.labelSelectedVariable = new System.Windows.Forms.Label();
            this.panelSettingsfile = new System.Windows.Forms.Panel();
            this.buttonSettingsfile = new System.Windows.Forms.Button();
            this.buttonSearchSettingsfile = new System.Windows.Forms.Button();
            this.textBoxSettingsfile = new System.Windows.Forms.TextBox();
            this.labelSettingsFile = new System.Windows.Forms.Label();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.buttonSfDeleteEntry = new System.Windows.Forms.Button();
            this.textBoxSettingsfileValue = new System.Windows.Forms.TextBox();
            this.textBoxDefaultValue = new System.Windows.Forms.TextBox();
            this.buttonApplyToSettingsFile = new System.Windows.Forms.Button();
            this.radioButtonSettingsfile = new System.Windows.Forms.RadioButton();
            this.radioButtonValueDefault = new System.Windows.Forms.RadioButton();
            this.radioButtonValueNew = new System.Windows.Forms.RadioButton();
            this.textBoxEnvironmentValue = new System.Windows.Forms.TextBox();
            this.labelProperties = new System.Windows.Forms.Label();
            this.panelBackground.SuspendLayout();
            this.splitContainerEnvironment1.Panel1.SuspendLayout();
            this.splitContainerEnvironment1.Panel2.SuspendLayout();
            this.splitContainerEnvironment1.SuspendLayout();
            this.panelSettingsfile.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBackground
            // 
            this.panelBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBackground.BackColor = System.Drawing.SystemColors.Window;
            this.panelBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBackground.Controls.Add(this.splitContainerEnvironment1);
            this.panelBackground.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(700, 400);
            this.panelBackground.TabIndex = 1;
            // 
            // splitContainerEnvironment1
            // 
            this.splitContainerEnvironment1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerEnvironment1.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerEnvironment1.Location = new System.Drawing.Point(3, 3);
            this.splitContainerEnvironment1.Name = "splitContainerEnvironment1";
            // 
            // splitContainerEnvironment1.Panel1
            // 
            this.splitContainerEnvironment1.Panel1.Controls.Add(this.labelVariable);
            this.splitContainerEnvironment1.Panel1.Controls.Add(this.listViewVariablenames);
            this.splitContainerEnvironment1.Panel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // splitContainerEnvironment1.Panel2
            // 
            this.splitContainerEnvironment1.Panel2.Controls.Add(this.panelSettingsfile);
            this.splitContainerEnvironment1.Panel2.Controls.Add(this.labelSelectedVariable);
            this.splitContainerEnvironment1.Panel2.Controls.Add(this.labelProperties);
            this.splitContainerEnvironment1.Panel2.Controls.Add(this.panelSettings);
            this.splitContainerEnvironment1.Size = new System.Drawing.Size(692, 392);
            this.splitContainerEnvironment1.SplitterDistance = 156;
            this.splitContainerEnvironment1.TabIndex = 0;
            // 
            // labelVariable
            // 
            this.labelVariable.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelVariable.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVariable.Location = new System.Drawing.Point(0, 0);
            this.labelVariable.Name = "labelVariable";
            this.labelVariable.Size = new System.Drawing.Size(156, 13);
            this.labelVariable.TabIndex = 1;
            this.labelVariable.Text = "Variable:";
            // 
            // listViewVariablenames
            // 
            this.listViewVariablenames.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listViewVariablenames.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewVariablenames.Location = new System.Drawing.Point(0, 21);
            this.listViewVariablenames.MultiSelect = false;
            this.listViewVariablenames.Name = "listViewVariablenames";
            this.listViewVariablenames.Size = new System.Drawing.Size(156, 371);
            this.listViewVariablenames.TabIndex = 0;
            this.listViewVariablenames.UseCompatibleStateImageBehavior = false;
            this.listViewVariablenames.View = System.Windows.Forms.View.List;
            this.listViewVariablenames.SelectedIndexChanged += new System.EventHandler(this.listViewVariablenames_SelectedIndexChanged);
            // 
            // labelSelectedVariable
            // 
            this.labelSelectedVariable.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectedVariable.Location = new System.Drawing.Point(1, 23);
            this.labelSelectedVariable.Name = "labelSelectedVariable";
            this.labelSelectedVariable.Size = new System.Drawing.Size(532, 21);
            this.labelSelectedVariable.TabIndex = 13;
            this.labelSelectedVariable.Text = "propertyname";
            // 
            // panelSettingsfile
            // 
            this.panelSettingsfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSettingsfile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSettingsfile.Controls.Add(this.buttonSettingsfile);
            this.panelSettingsfile.Controls.Add(this.buttonSearchSettingsfile);
            this.panelSettingsfile.Controls.Add(this.textBoxSettingsfile);
            this.panelSettingsfile.Controls.Add(this.labelSettingsFile);
            this.panelSettingsfile.Enabled = false;
            this.panelSettingsfile.Location = new System.Drawing.Point(0, 340);
            this.panelSettingsfile.Name = "panelSettingsfile";
            this.panelSettingsfile.Size = new System.Drawing.Size(532, 52);
            this.panelSettingsfile.TabIndex = 12;
            // 
            // buttonSettingsfile
            // 
            this.buttonSettingsfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSettingsfile.Location = new System.Drawing.Point(480, 23);
            this.buttonSettingsfile.Name = "buttonSettingsfile";
            this.buttonSettingsfile.Size = new System.Drawing.Size(44, 20);
            this.buttonSettingsfile.TabIndex = 13;
            this.buttonSettingsfile.Text = "clear";
            this.buttonSettingsfile.UseVisualStyleBackColor = true;
            this.buttonSettingsfile.Click += new System.EventHandler(this.buttonSettingsfileClear_Click);
            // 
            // buttonSearchSettingsfile
            // 
            this.buttonSearchSettingsfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearchSettingsfile.Location = new System.Drawing.Point(447, 23);
            this.buttonSearchSettingsfile.Name = "buttonSearchSettingsfile";
            this.buttonSearchSettingsfile.Size = new System.Drawing.Size(27, 20);
            this.buttonSearchSettingsfile.TabIndex = 12;
            this.buttonSearchSettingsfile.Text = "...";
            this.buttonSearchSettingsfile.UseVisualStyleBackColor = true;
            this.buttonSearchSettingsfile.Click += new System.EventHandler(this.buttonSearchSettingsfile_Click);
            // 
            // textBoxSettingsfile
            // 
            this.textBoxSettingsfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSettingsfile.Enabled = false;
            this.textBoxSettingsfile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSettingsfile.Location = new System.Drawing.Point(3, 23);
            this.textBoxSettingsfile.Name = "textBoxSettingsfile";
            this.textBoxSettingsfile.ReadOnly = true;
            this.textBoxSettingsfile.Size = new System.Drawing.Size(438, 20);
            this.textBoxSettingsfile.TabIndex = 11;
            // 
            // labelSettingsFile
            // 
            this.labelSettingsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSettingsFile.Location = new System.Drawing.Point(0, 6);
            this.labelSettingsFile.Name = "labelSettingsFile";
            this.labelSettingsFile.Size = new System.Drawing.Size(527, 14);
            this.labelSettingsFile.TabIndex = 0;
            this.labelSettingsFile.Text = "Use settings file";
            // 
            // panelSettings
            // 
            this.panelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSettings.BackColor = System.Drawing.SystemColors.Window;
            this.panelSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSettings.Controls.Add(this.buttonSfDeleteEntry);
            this.panelSettings.Controls.Add(this.textBoxSettingsfileValue);
            this.panelSettings.Controls.Add(this.textBoxDefaultValue);
            this.panelSettings.Controls.Add(this.buttonApplyToSettingsFile);
            this.panelSettings.Controls.Add(this.radioButtonSettingsfile);
            this.panelSettings.Controls.Add(this.radioButtonValueDefault);
            this.panelSettings.Controls.Add(this.radioButtonValueNew);
            this.panelSettings.Controls.Add(this.textBoxEnvironmentValue);
            this.panelSettings.Location = new System.Drawing.Point(0, 47);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(532, 285);
            this.panelSettings.TabIndex = 11;
            // 
            // buttonSfDeleteEntry
            // 
            this.buttonSfDeleteEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSfDeleteEntry.Location = new System.Drawing.Point(447, 172);
            this.buttonSfDeleteEntry.Name = "buttonSfDeleteEntry";
            this.buttonSfDeleteEntry.Size = new System.Drawing.Size(80, 20);
            this.buttonSfDeleteEntry.TabIndex = 14;
            this.buttonSfDeleteEntry.Text = "delete entry";
            this.buttonSfDeleteEntry.UseVisualStyleBackColor = true;
            this.buttonSfDeleteEntry.Click += new System.EventHandler(this.buttonSfDeleteEntry_Click);
            // 
            // textBoxSettingsfileValue
            // 
            this.textBoxSettingsfileValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSettingsfileValue.Enabled = false;
            this.textBoxSettingsfileValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSettingsfileValue.Location = new System.Drawing.Point(21, 172);
            this.textBoxSettingsfileValue.Name = "textBoxSettingsfileValue";
            this.textBoxSettingsfileValue.ReadOnly = true;
            this.textBoxSettingsfileValue.Size = new System.Drawing.Size(420, 20);
            this.textBoxSettingsfileValue.TabIndex = 10;
            // 
            // textBoxDefaultValue
            // 
            this.textBoxDefaultValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDefaultValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDefaultValue.Location = new System.Drawing.Point(21, 32);
            this.textBoxDefaultValue.Name = "textBoxDefaultValue";
            this.textBoxDefaultValue.ReadOnly = true;
            this.textBoxDefaultValue.Size = new System.Drawing.Size(506, 20);
            this.textBoxDefaultValue.TabIndex = 7;
            // 
            // buttonApplyToSettingsFile
            // 
            this.buttonApplyToSettingsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApplyToSettingsFile.Enabled = false;
            this.buttonApplyToSettingsFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApplyToSettingsFile.Location = new System.Drawing.Point(21, 117);
            this.buttonApplyToSettingsFile.Name = "buttonApplyToSettingsFile";
            this.buttonApplyToSettingsFile.Size = new System.Drawing.Size(506, 20);
            this.buttonApplyToSettingsFile.TabIndex = 8;
            this.buttonApplyToSettingsFile.Text = "save to settings file";
            this.buttonApplyToSettingsFile.UseVisualStyleBackColor = true;
            this.buttonApplyToSettingsFile.Click += new System.EventHandler(this.buttonApplyToSettingsFile_Click);
            // 
            // radioButtonSettingsfile
            // 
            this.radioButtonSettingsfile.AutoSize = true;
            this.radioButtonSettingsfile.Enabled = false;
            this.radioButtonSettingsfile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSettingsfile.Location = new System.Drawing.Point(3, 148);
            this.radioButtonSettingsfile.Name = "radioButtonSettingsfile";
            this.radioButtonSettingsfile.Size = new System.Drawing.Size(105, 18);
            this.radioButtonSettingsfile.TabIndex = 6;
            this.radioButtonSettingsfile.Text = "from settings file";
            this.radioButtonSettingsfile.UseVisualStyleBackColor = true;
            this.radioButtonSettingsfile.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
            // 
            // radioButtonValueDefault
            // 
            this.radioButtonValueDefault.AutoSize = true;
            this.radioButtonValueDefault.Checked = true;
            this.radioButtonValueDefault.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonValueDefault.Location = new System.Drawing.Point(3, 9);
            this.radioButtonValueDefault.Name = "radioButtonValueDefault";
            this.radioButtonValueDefault.Size = new System.Drawing.Size(58, 18);
            this.radioButtonValueDefault.TabIndex = 4;
            this.radioButtonValueDefault.TabStop = true;
            this.radioButtonValueDefault.Text = "default";
            this.radioButtonValueDefault.UseVisualStyleBackColor = true;
            this.radioButtonValueDefault.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
            // 
            // radioButtonValueNew
            // 
            this.radioButtonValueNew.AutoSize = true;
            this.radioButtonValueNew.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonValueNew.Location = new System.Drawing.Point(3, 66);
            this.radioButtonValueNew.Name = "radioButtonValueNew";
            this.radioButtonValueNew.Size = new System.Drawing.Size(51, 18);
            this.radioButtonValueNew.TabIndex = 5;
            this.radioButtonValueNew.Text = "value";
            this.radioButtonValueNew.UseVisualStyleBackColor = true;
            this.radioButtonValueNew.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
            // 
            // textBoxEnvironmentValue
            // 
            this.textBoxEnvironmentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEnvironmentValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEnvironmentValue.Location = new System.Drawing.Point(21, 91);
            this.textBoxEnvironmentValue.Name = "textBoxEnvironmentValue";
            this.textBoxEnvironmentValue.Size = new System.Drawing.Size(506, 20);
            this.textBoxEnvironmentValue.TabIndex = 3;
            this.textBoxEnvironmentValue.Click += new System.EventHandler(this.textBoxEnvironmentValue_Click);
            this.textBoxEnvironmentValue.TextChanged += new System.EventHandler(this.textBoxEnvironmentValue_TextChanged);
            this.textBoxEnvironmentValue.Leave += new System.EventHandler(this.textBoxEnvironmentValue_Leave);
            // 
            // labelProperties
            // 
            this.labelProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProperties.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProperties.Location = new System.Drawing.Point(0, 0);
            this.labelProperties.Name = "labelProperties";
            this.labelProperties.Size = new System.Drawing.Size(532, 13);
            this.labelProperties.TabIndex = 10;
            this.labelProperties.Text = "Propertie:";
            // 
            // UserControlUSEnvironment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBackground);
            this.Name = "UserControlUSEnvironment";
            this.Size = new System.Drawing.Size(700, 400);
            this.panelBackground.ResumeLayout(false);
            this.splitContainerEnvironment1.Panel1.ResumeLayout(false);
            this.splitContainerEnvironment1.Panel2.ResumeLayout(false);
            this.splitContainerEnvironment1.ResumeLayout(false);
            this.panelSettingsfile.ResumeLayout(false);
            this.panelSettingsfile.PerformLayout();
            this.panelSettings.ResumeLayout(false);
            this.panelSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelBackground;
        private System.Windows.Forms.SplitContainer splitContainerEnvironment1;
        private System.Windows.Forms.Label labelVariable;
        private System.Windows.Forms.ListView listViewVariablenames;
        private System.Windows.Forms.Panel panelSettings;
        private System.Windows.Forms.RadioButton radioButtonSettingsfile;
        private System.Windows.Forms.RadioButton radioButtonValueNew;
        private System.Windows.Forms.RadioButton radioButtonValueDefault;
        private System.Windows.Forms.TextBox textBoxEnvironmentValue;
        private System.Windows.Forms.Button buttonApplyToSettingsFile;
        private System.Windows.Forms.Label labelProperties;
        private System.Windows.Forms.TextBox textBoxDefaultValue;
        private System.Windows.Forms.TextBox textBoxSettingsfileValue;
        private System.Windows.Forms.Panel panelSettingsfile;
        private System.Windows.Forms.Button buttonSearchSettingsfile;
        private System.Windows.Forms.TextBox textBoxSettingsfile;
        private System.Windows.Forms.Label labelSettingsFile;
        private System.Windows.Forms.Button buttonSettingsfile;
        private System.Windows.Forms.Button buttonSfDeleteEntry;
        private System.Windows.Forms.Label labelSelectedVariable;
    }
}
