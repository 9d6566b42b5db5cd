namespace Welnevik.NX
{
    partial class TestGui
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestGui));
            this.button_OK = new System.Windows.Forms.Button();
            this.listBox_Log = new System.Windows.Forms.ListBox();
            this.button_NXProperty = new System.Windows.Forms.Button();
            this.button_OpenNXInterface = new System.Windows.Forms.Button();
            this.button_CloseNXInterface = new System.Windows.Forms.Button();
            this.checkBox_AlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(530, 378);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 26);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "&OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // listBox_Log
            // 
            this.listBox_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_Log.FormattingEnabled = true;
            this.listBox_Log.Location = new System.Drawing.Point(300, 12);
            this.listBox_Log.Name = "listBox_Log";
            this.listBox_Log.Size = new System.Drawing.Size(320, 355);
            this.listBox_Log.TabIndex = 1;
            // 
            // button_NXProperty
            // 
            this.button_NXProperty.Enabled = false;
            this.button_NXProperty.Location = new System.Drawing.Point(12, 60);
            this.button_NXProperty.Name = "button_NXProperty";
            this.button_NXProperty.Size = new System.Drawing.Size(282, 23);
            this.button_NXProperty.TabIndex = 2;
            this.button_NXProperty.Text = "NXProperty";
            this.button_NXProperty.UseVisualStyleBackColor = true;
            this.button_NXProperty.Click += new System.EventHandler(this.button_NXProperty_Click);
            // 
            // button_OpenNXInterface
            // 
            this.button_OpenNXInterface.Location = new System.Drawing.Point(12, 12);
            this.button_OpenNXInterface.Name = "button_OpenNXInterface";
            this.button_OpenNXInterface.Size = new System.Drawing.Size(282, 23);
            this.button_OpenNXInterface.TabIndex = 4;
            this.button_OpenNXInterface.Text = "Open NX Interface";
            this.button_OpenNXInterface.UseVisualStyleBackColor = true;
            this.button_OpenNXInterface.Click += new System.EventHandler(this.button_OpenNXInterface_Click);
            // 
            // button_CloseNXInterface
            // 
            this.button_CloseNXInterface.Location = new System.Drawing.Point(12, 344);
            this.button_CloseNXInterface.Name = "button_CloseNXInterface";
            this.button_CloseNXInterface.Size = new System.Drawing.Size(282, 23);
            this.button_CloseNXInterface.TabIndex = 5;
            this.button_CloseNXInterface.Text = "Close NX Interface";
            this.button_CloseNXInterface.UseVisualStyleBackColor = true;
            this.button_CloseNXInterface.Click += new System.EventHandler(this.button_CloseNXInterface_Click);
            // 
            // checkBox_AlwaysOnTop
            // 
            this.checkBox_AlwaysOnTop.AutoSize = true;
            this.checkBox_AlwaysOnTop.Checked = true;
            this.checkBox_AlwaysOnTop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlwaysOnTop.Location = new System.Drawing.Point(12, 387);
            this.checkBox_AlwaysOnTop.Name = "checkBox_AlwaysOnTop";
            this.checkBox_AlwaysOnTop.Size = new System.Drawing.Size(92, 17);
            this.checkBox_AlwaysOnTop.TabIndex = 6;
            this.checkBox_AlwaysOnTop.Text = "Always on top";
            this.checkBox_AlwaysOnTop.UseVisualStyleBackColor = true;
            this.checkBox_AlwaysOnTop.CheckedChanged += new System.EventHandler(this.checkBox_AlwaysOnTop_CheckedChanged);
            // 
            // TestGui
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 416);
            this.Controls.Add(this.checkBox_AlwaysOnTop);
            this.Controls.Add(this.button_CloseNXInterface);
            this.Controls.Add(this.button_OpenNXInterface);
            this.Controls.Add(this.button_NXProperty);
            this.Controls.Add(this.listBox_Log);
            this.Controls.Add(this.button_OK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TestGui";
            this.Text = "NX Interface";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.ListBox listBox_Log;
        private System.Windows.Forms.Button button_NXProperty;
        private System.Windows.Forms.Button button_OpenNXInterface;
        private System.Windows.Forms.Button button_CloseNXInterface;
        private System.Windows.Forms.CheckBox checkBox_AlwaysOnTop;
    }
}
