namespace Welnevik.Lib.Config.Gui
{
    partial class UserControlSession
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxSessionId = new System.Windows.Forms.TextBox();
            this.labelSessionId = new System.Windows.Forms.Label();
            this.textBoxTemp = new System.Windows.Forms.TextBox();
            this.labelTemp = new System.Windows.Forms.Label();
            this.textBoxLocalUserDoc = new System.Windows.Forms.TextBox();
            this.labelLocalUserDoc = new System.Windows.Forms.Label();
            this.textBoxWelnevikPath = new System.Windows.Forms.TextBox();
            this.labelWelnevikPath = new System.Windows.Forms.Label();
            this.labelUseLocation = new System.Windows.Forms.Label();
            this.comboBoxUseLocation = new System.Windows.Forms.ComboBox();
            this.labelUseBrand = new System.Windows.Forms.Label();
            this.comboBoxUseBrand = new System.Windows.Forms.ComboBox();
            this.labelUseDepartment = new System.Windows.Forms.Label();
            this.comboBoxUseDepartment = new System.Windows.Forms.ComboBox();
            this.labelUseLanguage = new System.Windows.Forms.Label();
            this.comboBoxUseLanguage = new System.Windows.Forms.ComboBox();
            this.checkBoxServerUpdateEveryTime = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBoxSessionId
            // 
            this.textBoxSessionId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSessionId.Location = new System.Drawing.Point(125, 15);
            this.textBoxSessionId.Name = "textBoxSessionId";
            this.textBoxSessionId.ReadOnly = true;
            this.textBoxSessionId.Size = new System.Drawing.Size(247, 20);
            this.textBoxSessionId.TabIndex = 25;
            // 
            // labelSessionId
            // 
            this.labelSessionId.AutoSize = true;
            this.labelSessionId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSessionId.Location = new System.Drawing.Point(21, 18);
            this.labelSessionId.Name = "labelSessionId";
            this.labelSessionId.Size = new System.Drawing.Size(53, 13);
            this.labelSessionId.TabIndex = 24;
            this.labelSessionId.Text = "SessionId";
            // 
            // textBoxTemp
            // 
            this.textBoxTemp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTemp.Location = new System.Drawing.Point(125, 41);
            this.textBoxTemp.Name = "textBoxTemp";
            this.textBoxTemp.ReadOnly = true;
            this.textBoxTemp.Size = new System.Drawing.Size(247, 20);
            this.textBoxTemp.TabIndex = 27;
            // 
            // labelTemp
            // 
            this.labelTemp.AutoSize = true;
            this.labelTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTemp.Location = new System.Drawing.Point(21, 44);
            this.labelTemp.Name = "labelTemp";
            this.labelTemp.Size = new System.Drawing.Size(34, 13);
            this.labelTemp.TabIndex = 26;
            this.labelTemp.Text = "Temp";
            // 
            // textBoxLocalUserDoc
            // 
            this.textBoxLocalUserDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocalUserDoc.Location = new System.Drawing.Point(125, 67);
            this.textBoxLocalUserDoc.Name = "textBoxLocalUserDoc";
            this.textBoxLocalUserDoc.ReadOnly = true;
            this.textBoxLocalUserDoc.Size = new System.Drawing.Size(247, 20);
            this.textBoxLocalUserDoc.TabIndex = 29;
            this.textBoxLocalUserDoc.Leave += new System.EventHandler(this.textBoxLocalUserDoc_Leave);
            // 
            // labelLocalUserDoc
            // 
            this.labelLocalUserDoc.AutoSize = true;
            this.labelLocalUserDoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLocalUserDoc.Location = new System.Drawing.Point(21, 70);
            this.labelLocalUserDoc.Name = "labelLocalUserDoc";
            this.labelLocalUserDoc.Size = new System.Drawing.Size(77, 13);
            this.labelLocalUserDoc.TabIndex = 28;
            this.labelLocalUserDoc.Text = "Local user doc";
            // 
            // textBoxWelnevikPath
            // 
            this.textBoxWelnevikPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWelnevikPath.Location = new System.Drawing.Point(125, 119);
            this.textBoxWelnevikPath.Name = "textBoxWelnevikPath";
            this.textBoxWelnevikPath.ReadOnly = true;
            this.textBoxWelnevikPath.Size = new System.Drawing.Size(247, 20);
            this.textBoxWelnevikPath.TabIndex = 33;
            // 
            // labelWelnevikPath
            // 
            this.labelWelnevikPath.AutoSize = true;
            this.labelWelnevikPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelnevikPath.Location = new System.Drawing.Point(21, 122);
            this.labelWelnevikPath.Name = "labelWelnevikPath";
            this.labelWelnevikPath.Size = new System.Drawing.Size(52, 13);
            this.labelWelnevikPath.TabIndex = 32;
            this.labelWelnevikPath.Text = "Welnevik path";
            // 
            // labelUseLocation
            // 
            this.labelUseLocation.AutoSize = true;
            this.labelUseLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUseLocation.Location = new System.Drawing.Point(21, 198);
            this.labelUseLocation.Name = "labelUseLocation";
            this.labelUseLocation.Size = new System.Drawing.Size(66, 13);
            this.labelUseLocation.TabIndex = 37;
            this.labelUseLocation.Text = "Use location";
            // 
            // comboBoxUseLocation
            // 
            this.comboBoxUseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxUseLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseLocation.Enabled = false;
            this.comboBoxUseLocation.FormattingEnabled = true;
            this.comboBoxUseLocation.Location = new System.Drawing.Point(125, 195);
            this.comboBoxUseLocation.Name = "comboBoxUseLocation";
            this.comboBoxUseLocation.Size = new System.Drawing.Size(247, 21);
            this.comboBoxUseLocation.TabIndex = 36;
            this.comboBoxUseLocation.Leave += new System.EventHandler(this.comboBoxUseLocation_Leave);
            // 
            // labelUseBrand
            // 
            this.labelUseBrand.AutoSize = true;
            this.labelUseBrand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUseBrand.Location = new System.Drawing.Point(21, 225);
            this.labelUseBrand.Name = "labelUseBrand";
            this.labelUseBrand.Size = new System.Drawing.Size(56, 13);
            this.labelUseBrand.TabIndex = 39;
            this.labelUseBrand.Text = "Use brand";
            // 
            // comboBoxUseBrand
            // 
            this.comboBoxUseBrand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxUseBrand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseBrand.Enabled = false;
            this.comboBoxUseBrand.FormattingEnabled = true;
            this.comboBoxUseBrand.Location = new System.Drawing.Point(125, 222);
            this.comboBoxUseBrand.Name = "comboBoxUseBrand";
            this.comboBoxUseBrand.Size = new System.Drawing.Size(247, 21);
            this.comboBoxUseBrand.TabIndex = 38;
            this.comboBoxUseBrand.Leave += new System.EventHandler(this.comboBoxUseBrand_Leave);
            // 
            // labelUseDepartment
            // 
            this.labelUseDepartment.AutoSize = true;
            this.labelUseDepartment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUseDepartment.Location = new System.Drawing.Point(21, 252);
            this.labelUseDepartment.Name = "labelUseDepartment";
            this.labelUseDepartment.Size = new System.Drawing.Size(82, 13);
            this.labelUseDepartment.TabIndex = 41;
            this.labelUseDepartment.Text = "Use department";
            // 
            // comboBoxUseDepartment
            // 
            this.comboBoxUseDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxUseDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseDepartment.Enabled = false;
            this.comboBoxUseDepartment.FormattingEnabled = true;
            this.comboBoxUseDepartment.Location = new System.Drawing.Point(125, 249);
            this.comboBoxUseDepartment.Name = "comboBoxUseDepartment";
            this.comboBoxUseDepartment.Size = new System.Drawing.Size(247, 21);
            this.comboBoxUseDepartment.TabIndex = 40;
            this.comboBoxUseDepartment.Leave += new System.EventHandler(this.comboBoxUseDepartment_Leave);
            // 
            // labelUseLanguage
            // 
            this.labelUseLanguage.AutoSize = true;
            this.labelUseLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUseLanguage.Location = new System.Drawing.Point(21, 279);
            this.labelUseLanguage.Name = "labelUseLanguage";
            this.labelUseLanguage.Size = new System.Drawing.Size(73, 13);
            this.labelUseLanguage.TabIndex = 43;
            this.labelUseLanguage.Text = "Use language";
            // 
            // comboBoxUseLanguage
            // 
            this.comboBoxUseLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxUseLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseLanguage.Enabled = false;
            this.comboBoxUseLanguage.FormattingEnabled = true;
            this.comboBoxUseLanguage.Location = new System.Drawing.Point(125, 276);
            this.comboBoxUseLanguage.Name = "comboBoxUseLanguage";
            this.comboBoxUseLanguage.Size = new System.Drawing.Size(247, 21);
            this.comboBoxUseLanguage.TabIndex = 42;
            this.comboBoxUseLanguage.Leave += new System.EventHandler(this.comboBoxUseLanguage_Leave);
            // 
            // checkBoxServerUpdateEveryTime
            // 
            this.checkBoxServerUpdateEveryTime.Enabled = false;
            this.checkBoxServerUpdateEveryTime.Location = new System.Drawing.Point(125, 349);
            this.checkBoxServerUpdateEveryTime.Name = "checkBoxServerUpdateEveryTime";
            this.checkBoxServerUpdateEveryTime.Size = new System.Drawing.Size(247, 17);
            this.checkBoxServerUpdateEveryTime.TabIndex = 47;
            this.checkBoxServerUpdateEveryTime.Text = "Serverupdate every time (feature rights)";
            this.checkBoxServerUpdateEveryTime.UseVisualStyleBackColor = true;
            this.checkBoxServerUpdateEveryTime.CheckedChanged += new System.EventHandler(this.checkBoxServerUpdateEveryTime_CheckedChanged);
            // 
            // UserControlSession
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxServerUpdateEveryTime);
            this.Controls.Add(this.labelUseLanguage);
            this.Controls.Add(this.comboBoxUseLanguage);
            this.Controls.Add(this.labelUseDepartment);
            this.Controls.Add(this.comboBoxUseDepartment);
            this.Controls.Add(this.labelUseBrand);
            this.Controls.Add(this.comboBoxUseBrand);
            this.Controls.Add(this.labelUseLocation);
            this.Controls.Add(this.comboBoxUseLocation);
            this.Controls.Add(this.textBoxWelnevikPath);
            this.Controls.Add(this.labelWelnevikPath);
            this.Controls.Add(this.textBoxLocalUserDoc);
            this.Controls.Add(this.labelLocalUserDoc);
            this.Controls.Add(this.textBoxTemp);
            this.Controls.Add(this.labelTemp);
            this.Controls.Add(this.textBoxSessionId);
            this.Controls.Add(this.labelSessionId);
            this.Name = "UserControlSession";
            this.Leave += new System.EventHandler(this.UserControlSession_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBoxSessionId;
        private System.Windows.Forms.Label labelSessionId;
        private System.Windows.Forms.TextBox textBoxTemp;
        private System.Windows.Forms.Label labelTemp;
        private System.Windows.Forms.TextBox textBoxLocalUserDoc;
        private System.Windows.Forms.Label labelLocalUserDoc;
        private System.Windows.Forms.TextBox textBoxWelnevikPath;
        private System.Windows.Forms.Label labelWelnevikPath;
        private System.Windows.Forms.Label labelUseLocation;
        private System.Windows.Forms.ComboBox comboBoxUseLocation;
        private System.Windows.Forms.Label labelUseBrand;
        private System.Windows.Forms.ComboBox comboBoxUseBrand;
        private System.Windows.Forms.Label labelUseDepartment;
        private System.Windows.Forms.ComboBox comboBoxUseDepartment;
        private System.Windows.Forms.Label labelUseLanguage;
        private System.Windows.Forms.ComboBox comboBoxUseLanguage;
        private System.Windows.Forms.CheckBox checkBoxServerUpdateEveryTime;
    }
}
