namespace Welnevik.Lib.Config.Gui
{
    partial class UserControlCSIpRange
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
            this.labelEnd = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.maskedTextBoxStart1 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxStart2 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxStart3 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxStart4 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxEnd4 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxEnd3 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxEnd2 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBoxEnd1 = new System.Windows.Forms.MaskedTextBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonCheckIPRange = new System.Windows.Forms.Button();
            this.labelWhiteList = new System.Windows.Forms.Label();
            this.checkBoxUseAllowedList = new System.Windows.Forms.CheckBox();
            this.checkedListBoxWhiteList = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxBlackList = new System.Windows.Forms.CheckedListBox();
            this.checkBoxUseBlackList = new System.Windows.Forms.CheckBox();
            this.labelBlackList = new System.Windows.Forms.Label();
            this.buttonCheckIP = new System.Windows.Forms.Button();
            this.labelIpSubmask = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelEnd
            // 
            this.labelEnd.AutoSize = true;
            this.labelEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEnd.Location = new System.Drawing.Point(28, 54);
            this.labelEnd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Size = new System.Drawing.Size(33, 17);
            this.labelEnd.TabIndex = 14;
            this.labelEnd.Text = "End";
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStart.Location = new System.Drawing.Point(28, 22);
            this.labelStart.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(38, 17);
            this.labelStart.TabIndex = 12;
            this.labelStart.Text = "Start";
            // 
            // maskedTextBoxStart1
            // 
            this.maskedTextBoxStart1.Location = new System.Drawing.Point(167, 18);
            this.maskedTextBoxStart1.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxStart1.Mask = "099";
            this.maskedTextBoxStart1.Name = "maskedTextBoxStart1";
            this.maskedTextBoxStart1.ReadOnly = true;
            this.maskedTextBoxStart1.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxStart1.TabIndex = 16;
            this.maskedTextBoxStart1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxStart1.Leave += new System.EventHandler(this.maskedTextBoxStart_Leave);
            // 
            // maskedTextBoxStart2
            // 
            this.maskedTextBoxStart2.Location = new System.Drawing.Point(232, 18);
            this.maskedTextBoxStart2.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxStart2.Mask = "099";
            this.maskedTextBoxStart2.Name = "maskedTextBoxStart2";
            this.maskedTextBoxStart2.ReadOnly = true;
            this.maskedTextBoxStart2.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxStart2.TabIndex = 18;
            this.maskedTextBoxStart2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxStart2.Leave += new System.EventHandler(this.maskedTextBoxStart_Leave);
            // 
            // maskedTextBoxStart3
            // 
            this.maskedTextBoxStart3.Location = new System.Drawing.Point(297, 18);
            this.maskedTextBoxStart3.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxStart3.Mask = "099";
            this.maskedTextBoxStart3.Name = "maskedTextBoxStart3";
            this.maskedTextBoxStart3.ReadOnly = true;
            this.maskedTextBoxStart3.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxStart3.TabIndex = 19;
            this.maskedTextBoxStart3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxStart3.Leave += new System.EventHandler(this.maskedTextBoxStart_Leave);
            // 
            // maskedTextBoxStart4
            // 
            this.maskedTextBoxStart4.Location = new System.Drawing.Point(363, 18);
            this.maskedTextBoxStart4.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxStart4.Mask = "099";
            this.maskedTextBoxStart4.Name = "maskedTextBoxStart4";
            this.maskedTextBoxStart4.ReadOnly = true;
            this.maskedTextBoxStart4.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxStart4.TabIndex = 20;
            this.maskedTextBoxStart4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxStart4.Leave += new System.EventHandler(this.maskedTextBoxStart_Leave);
            // 
            // maskedTextBoxEnd4
            // 
            this.maskedTextBoxEnd4.Location = new System.Drawing.Point(363, 50);
            this.maskedTextBoxEnd4.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxEnd4.Mask = "099";
            this.maskedTextBoxEnd4.Name = "maskedTextBoxEnd4";
            this.maskedTextBoxEnd4.ReadOnly = true;
            this.maskedTextBoxEnd4.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxEnd4.TabIndex = 24;
            this.maskedTextBoxEnd4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxEnd4.Leave += new System.EventHandler(this.maskedTextBoxEnd_Leave);
            // 
            // maskedTextBoxEnd3
            // 
            this.maskedTextBoxEnd3.Location = new System.Drawing.Point(297, 50);
            this.maskedTextBoxEnd3.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxEnd3.Mask = "099";
            this.maskedTextBoxEnd3.Name = "maskedTextBoxEnd3";
            this.maskedTextBoxEnd3.ReadOnly = true;
            this.maskedTextBoxEnd3.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxEnd3.TabIndex = 23;
            this.maskedTextBoxEnd3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxEnd3.Leave += new System.EventHandler(this.maskedTextBoxEnd_Leave);
            // 
            // maskedTextBoxEnd2
            // 
            this.maskedTextBoxEnd2.Location = new System.Drawing.Point(232, 50);
            this.maskedTextBoxEnd2.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxEnd2.Mask = "099";
            this.maskedTextBoxEnd2.Name = "maskedTextBoxEnd2";
            this.maskedTextBoxEnd2.ReadOnly = true;
            this.maskedTextBoxEnd2.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxEnd2.TabIndex = 22;
            this.maskedTextBoxEnd2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxEnd2.Leave += new System.EventHandler(this.maskedTextBoxEnd_Leave);
            // 
            // maskedTextBoxEnd1
            // 
            this.maskedTextBoxEnd1.Location = new System.Drawing.Point(167, 50);
            this.maskedTextBoxEnd1.Margin = new System.Windows.Forms.Padding(4);
            this.maskedTextBoxEnd1.Mask = "099";
            this.maskedTextBoxEnd1.Name = "maskedTextBoxEnd1";
            this.maskedTextBoxEnd1.ReadOnly = true;
            this.maskedTextBoxEnd1.Size = new System.Drawing.Size(56, 22);
            this.maskedTextBoxEnd1.TabIndex = 21;
            this.maskedTextBoxEnd1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maskedTextBoxEnd1.Leave += new System.EventHandler(this.maskedTextBoxEnd_Leave);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Location = new System.Drawing.Point(32, 417);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(4);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(464, 28);
            this.buttonDelete.TabIndex = 25;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Visible = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveDown.Location = new System.Drawing.Point(255, 459);
            this.buttonMoveDown.Margin = new System.Windows.Forms.Padding(4);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(241, 28);
            this.buttonMoveDown.TabIndex = 27;
            this.buttonMoveDown.Text = "move down";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Visible = false;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoveUp.Location = new System.Drawing.Point(32, 459);
            this.buttonMoveUp.Margin = new System.Windows.Forms.Padding(4);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(214, 28);
            this.buttonMoveUp.TabIndex = 26;
            this.buttonMoveUp.Text = "move up";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Visible = false;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonCheckIPRange
            // 
            this.buttonCheckIPRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckIPRange.Location = new System.Drawing.Point(32, 385);
            this.buttonCheckIPRange.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCheckIPRange.Name = "buttonCheckIPRange";
            this.buttonCheckIPRange.Size = new System.Drawing.Size(464, 28);
            this.buttonCheckIPRange.TabIndex = 28;
            this.buttonCheckIPRange.Text = "Check IP range";
            this.buttonCheckIPRange.UseVisualStyleBackColor = true;
            this.buttonCheckIPRange.Visible = false;
            this.buttonCheckIPRange.Click += new System.EventHandler(this.buttonCheckIPRange_Click);
            // 
            // labelWhiteList
            // 
            this.labelWhiteList.AutoSize = true;
            this.labelWhiteList.Location = new System.Drawing.Point(29, 82);
            this.labelWhiteList.Name = "labelWhiteList";
            this.labelWhiteList.Size = new System.Drawing.Size(66, 17);
            this.labelWhiteList.TabIndex = 29;
            this.labelWhiteList.Text = "WhiteList";
            // 
            // checkBoxUseAllowedList
            // 
            this.checkBoxUseAllowedList.AutoSize = true;
            this.checkBoxUseAllowedList.Enabled = false;
            this.checkBoxUseAllowedList.Location = new System.Drawing.Point(167, 82);
            this.checkBoxUseAllowedList.Name = "checkBoxUseAllowedList";
            this.checkBoxUseAllowedList.Size = new System.Drawing.Size(125, 21);
            this.checkBoxUseAllowedList.TabIndex = 30;
            this.checkBoxUseAllowedList.Text = "use allowed list";
            this.checkBoxUseAllowedList.UseVisualStyleBackColor = true;
            this.checkBoxUseAllowedList.CheckedChanged += new System.EventHandler(this.checkBoxUseAllowedList_CheckedChanged);
            // 
            // checkedListBoxWhiteList
            // 
            this.checkedListBoxWhiteList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxWhiteList.Enabled = false;
            this.checkedListBoxWhiteList.FormattingEnabled = true;
            this.checkedListBoxWhiteList.Location = new System.Drawing.Point(167, 105);
            this.checkedListBoxWhiteList.Name = "checkedListBoxWhiteList";
            this.checkedListBoxWhiteList.Size = new System.Drawing.Size(329, 123);
            this.checkedListBoxWhiteList.TabIndex = 31;
            this.checkedListBoxWhiteList.Leave += new System.EventHandler(this.checkedListBoxWhiteList_Leave);
            // 
            // checkedListBoxBlackList
            // 
            this.checkedListBoxBlackList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxBlackList.Enabled = false;
            this.checkedListBoxBlackList.FormattingEnabled = true;
            this.checkedListBoxBlackList.Location = new System.Drawing.Point(166, 258);
            this.checkedListBoxBlackList.Name = "checkedListBoxBlackList";
            this.checkedListBoxBlackList.Size = new System.Drawing.Size(329, 123);
            this.checkedListBoxBlackList.TabIndex = 34;
            this.checkedListBoxBlackList.Leave += new System.EventHandler(this.checkedListBoxBlackList_Leave);
            // 
            // checkBoxUseBlackList
            // 
            this.checkBoxUseBlackList.AutoSize = true;
            this.checkBoxUseBlackList.Enabled = false;
            this.checkBoxUseBlackList.Location = new System.Drawing.Point(166, 235);
            this.checkBoxUseBlackList.Name = "checkBoxUseBlackList";
            this.checkBoxUseBlackList.Size = new System.Drawing.Size(127, 21);
            this.checkBoxUseBlackList.TabIndex = 33;
            this.checkBoxUseBlackList.Text = "use blocked list";
            this.checkBoxUseBlackList.UseVisualStyleBackColor = true;
            this.checkBoxUseBlackList.CheckedChanged += new System.EventHandler(this.checkBoxUseBlackList_CheckedChanged);
            // 
            // labelBlackList
            // 
            this.labelBlackList.AutoSize = true;
            this.labelBlackList.Location = new System.Drawing.Point(28, 235);
            this.labelBlackList.Name = "labelBlackList";
            this.labelBlackList.Size = new System.Drawing.Size(64, 17);
            this.labelBlackList.TabIndex = 32;
            this.labelBlackList.Text = "BlackList";
            // 
            // buttonCheckIP
            // 
            this.buttonCheckIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckIP.Location = new System.Drawing.Point(425, 50);
            this.buttonCheckIP.Name = "buttonCheckIP";
            this.buttonCheckIP.Size = new System.Drawing.Size(70, 23);
            this.buttonCheckIP.TabIndex = 35;
            this.buttonCheckIP.Text = "Check IP";
            this.buttonCheckIP.UseVisualStyleBackColor = true;
            this.buttonCheckIP.Click += new System.EventHandler(this.buttonCheckIP_Click);
            // 
            // labelIpSubmask
            // 
            this.labelIpSubmask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelIpSubmask.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelIpSubmask.Location = new System.Drawing.Point(426, 22);
            this.labelIpSubmask.Name = "labelIpSubmask";
            this.labelIpSubmask.Size = new System.Drawing.Size(69, 18);
            this.labelIpSubmask.TabIndex = 36;
            this.labelIpSubmask.Text = "...";
            // 
            // UserControlCSIpRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelIpSubmask);
            this.Controls.Add(this.buttonCheckIP);
            this.Controls.Add(this.checkedListBoxBlackList);
            this.Controls.Add(this.checkBoxUseBlackList);
            this.Controls.Add(this.labelBlackList);
            this.Controls.Add(this.checkedListBoxWhiteList);
            this.Controls.Add(this.checkBoxUseAllowedList);
            this.Controls.Add(this.labelWhiteList);
            this.Controls.Add(this.buttonCheckIPRange);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.maskedTextBoxEnd4);
            this.Controls.Add(this.maskedTextBoxEnd3);
            this.Controls.Add(this.maskedTextBoxEnd2);
            this.Controls.Add(this.maskedTextBoxEnd1);
            this.Controls.Add(this.maskedTextBoxStart4);
            this.Controls.Add(this.maskedTextBoxStart3);
            this.Controls.Add(this.maskedTextBoxStart2);
            this.Controls.Add(this.maskedTextBoxStart1);
            this.Controls.Add(this.labelEnd);
            this.Controls.Add(this.labelStart);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UserControlCSIpRange";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelEnd;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxStart1;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxStart2;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxStart3;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxStart4;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxEnd4;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxEnd3;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxEnd2;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxEnd1;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonCheckIPRange;
        private System.Windows.Forms.Label labelWhiteList;
        private System.Windows.Forms.CheckBox checkBoxUseAllowedList;
        private System.Windows.Forms.CheckedListBox checkedListBoxWhiteList;
        private System.Windows.Forms.CheckedListBox checkedListBoxBlackList;
        private System.Windows.Forms.CheckBox checkBoxUseBlackList;
        private System.Windows.Forms.Label labelBlackList;
        private System.Windows.Forms.Button buttonCheckIP;
        private System.Windows.Forms.Label labelIpSubmask;
    }
}
