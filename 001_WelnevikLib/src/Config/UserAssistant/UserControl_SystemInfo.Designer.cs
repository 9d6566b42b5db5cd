namespace Welnevik.Lib.Config.UserAssistant
{
    partial class UserControl_SystemInfo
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelUiLogin = new System.Windows.Forms.Label();
            this.labelUiName = new System.Windows.Forms.Label();
            this.labelHwManufacture = new System.Windows.Forms.Label();
            this.labelHwType = new System.Windows.Forms.Label();
            this.labelHwVideocard = new System.Windows.Forms.Label();
            this.labelHwMemory = new System.Windows.Forms.Label();
            this.labelHwCores = new System.Windows.Forms.Label();
            this.labelHwIps = new System.Windows.Forms.Label();
            this.labelSwOs = new System.Windows.Forms.Label();
            this.labelSwDotNET = new System.Windows.Forms.Label();
            this.labelSwNx = new System.Windows.Forms.Label();
            this.labelSwWord = new System.Windows.Forms.Label();
            this.labelSwExcel = new System.Windows.Forms.Label();
            this.labelSwPowerpoint = new System.Windows.Forms.Label();
            this.labelSwOutlook = new System.Windows.Forms.Label();
            this.labelSwDameware = new System.Windows.Forms.Label();
            this.labelSwMicrostation = new System.Windows.Forms.Label();
            this.labelSwOTif = new System.Windows.Forms.Label();
            this.labelSwOPdf = new System.Windows.Forms.Label();
            this.labelSwSapNwbc = new System.Windows.Forms.Label();
            this.labelSwSapVEViewer = new System.Windows.Forms.Label();
            this.labelSwSapGui = new System.Windows.Forms.Label();
            this.labelSwDefBrowser = new System.Windows.Forms.Label();
            this.labelSwE3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(17, 16);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "User information";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(17, 121);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "Hardware";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(17, 348);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "Software";
            // 
            // labelUiLogin
            // 
            this.labelUiLogin.AutoSize = true;
            this.labelUiLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUiLogin.Location = new System.Drawing.Point(36, 43);
            this.labelUiLogin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelUiLogin.Name = "labelUiLogin";
            this.labelUiLogin.Size = new System.Drawing.Size(47, 17);
            this.labelUiLogin.TabIndex = 3;
            this.labelUiLogin.Text = "Login:";
            // 
            // labelUiName
            // 
            this.labelUiName.AutoSize = true;
            this.labelUiName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUiName.Location = new System.Drawing.Point(36, 70);
            this.labelUiName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelUiName.Name = "labelUiName";
            this.labelUiName.Size = new System.Drawing.Size(49, 17);
            this.labelUiName.TabIndex = 4;
            this.labelUiName.Text = "Name:";
            // 
            // labelHwManufacture
            // 
            this.labelHwManufacture.AutoSize = true;
            this.labelHwManufacture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwManufacture.Location = new System.Drawing.Point(36, 151);
            this.labelHwManufacture.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwManufacture.Name = "labelHwManufacture";
            this.labelHwManufacture.Size = new System.Drawing.Size(91, 17);
            this.labelHwManufacture.TabIndex = 5;
            this.labelHwManufacture.Text = "Manufacture:";
            // 
            // labelHwType
            // 
            this.labelHwType.AutoSize = true;
            this.labelHwType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwType.Location = new System.Drawing.Point(36, 180);
            this.labelHwType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwType.Name = "labelHwType";
            this.labelHwType.Size = new System.Drawing.Size(44, 17);
            this.labelHwType.TabIndex = 6;
            this.labelHwType.Text = "Type:";
            // 
            // labelHwVideocard
            // 
            this.labelHwVideocard.AutoSize = true;
            this.labelHwVideocard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwVideocard.Location = new System.Drawing.Point(36, 208);
            this.labelHwVideocard.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwVideocard.Name = "labelHwVideocard";
            this.labelHwVideocard.Size = new System.Drawing.Size(76, 17);
            this.labelHwVideocard.TabIndex = 7;
            this.labelHwVideocard.Text = "Videocard:";
            // 
            // labelHwMemory
            // 
            this.labelHwMemory.AutoSize = true;
            this.labelHwMemory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwMemory.Location = new System.Drawing.Point(36, 236);
            this.labelHwMemory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwMemory.Name = "labelHwMemory";
            this.labelHwMemory.Size = new System.Drawing.Size(62, 17);
            this.labelHwMemory.TabIndex = 8;
            this.labelHwMemory.Text = "Memory:";
            // 
            // labelHwCores
            // 
            this.labelHwCores.AutoSize = true;
            this.labelHwCores.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwCores.Location = new System.Drawing.Point(36, 265);
            this.labelHwCores.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwCores.Name = "labelHwCores";
            this.labelHwCores.Size = new System.Drawing.Size(49, 17);
            this.labelHwCores.TabIndex = 9;
            this.labelHwCores.Text = "Cores:";
            // 
            // labelHwIps
            // 
            this.labelHwIps.AutoSize = true;
            this.labelHwIps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHwIps.Location = new System.Drawing.Point(36, 293);
            this.labelHwIps.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHwIps.Name = "labelHwIps";
            this.labelHwIps.Size = new System.Drawing.Size(24, 17);
            this.labelHwIps.TabIndex = 10;
            this.labelHwIps.Text = "IP:";
            // 
            // labelSwOs
            // 
            this.labelSwOs.AutoSize = true;
            this.labelSwOs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwOs.Location = new System.Drawing.Point(36, 382);
            this.labelSwOs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwOs.Name = "labelSwOs";
            this.labelSwOs.Size = new System.Drawing.Size(30, 17);
            this.labelSwOs.TabIndex = 11;
            this.labelSwOs.Text = "Os:";
            // 
            // labelSwDotNET
            // 
            this.labelSwDotNET.AutoSize = true;
            this.labelSwDotNET.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwDotNET.Location = new System.Drawing.Point(36, 410);
            this.labelSwDotNET.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwDotNET.Name = "labelSwDotNET";
            this.labelSwDotNET.Size = new System.Drawing.Size(56, 17);
            this.labelSwDotNET.TabIndex = 12;
            this.labelSwDotNET.Text = "DotNet:";
            // 
            // labelSwNx
            // 
            this.labelSwNx.AutoSize = true;
            this.labelSwNx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwNx.Location = new System.Drawing.Point(36, 438);
            this.labelSwNx.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwNx.Name = "labelSwNx";
            this.labelSwNx.Size = new System.Drawing.Size(31, 17);
            this.labelSwNx.TabIndex = 13;
            this.labelSwNx.Text = "NX:";
            // 
            // labelSwWord
            // 
            this.labelSwWord.AutoSize = true;
            this.labelSwWord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwWord.Location = new System.Drawing.Point(36, 466);
            this.labelSwWord.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwWord.Name = "labelSwWord";
            this.labelSwWord.Size = new System.Drawing.Size(46, 17);
            this.labelSwWord.TabIndex = 14;
            this.labelSwWord.Text = "Word:";
            // 
            // labelSwExcel
            // 
            this.labelSwExcel.AutoSize = true;
            this.labelSwExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwExcel.Location = new System.Drawing.Point(36, 495);
            this.labelSwExcel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwExcel.Name = "labelSwExcel";
            this.labelSwExcel.Size = new System.Drawing.Size(45, 17);
            this.labelSwExcel.TabIndex = 15;
            this.labelSwExcel.Text = "Excel:";
            // 
            // labelSwPowerpoint
            // 
            this.labelSwPowerpoint.AutoSize = true;
            this.labelSwPowerpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwPowerpoint.Location = new System.Drawing.Point(36, 523);
            this.labelSwPowerpoint.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwPowerpoint.Name = "labelSwPowerpoint";
            this.labelSwPowerpoint.Size = new System.Drawing.Size(82, 17);
            this.labelSwPowerpoint.TabIndex = 16;
            this.labelSwPowerpoint.Text = "Powerpoint:";
            // 
            // labelSwOutlook
            // 
            this.labelSwOutlook.AutoSize = true;
            this.labelSwOutlook.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwOutlook.Location = new System.Drawing.Point(36, 551);
            this.labelSwOutlook.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwOutlook.Name = "labelSwOutlook";
            this.labelSwOutlook.Size = new System.Drawing.Size(61, 17);
            this.labelSwOutlook.TabIndex = 17;
            this.labelSwOutlook.Text = "Outlook:";
            // 
            // labelSwDameware
            // 
            this.labelSwDameware.AutoSize = true;
            this.labelSwDameware.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwDameware.Location = new System.Drawing.Point(36, 580);
            this.labelSwDameware.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwDameware.Name = "labelSwDameware";
            this.labelSwDameware.Size = new System.Drawing.Size(79, 17);
            this.labelSwDameware.TabIndex = 18;
            this.labelSwDameware.Text = "Dameware:";
            // 
            // labelSwMicrostation
            // 
            this.labelSwMicrostation.AutoSize = true;
            this.labelSwMicrostation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwMicrostation.Location = new System.Drawing.Point(36, 608);
            this.labelSwMicrostation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwMicrostation.Name = "labelSwMicrostation";
            this.labelSwMicrostation.Size = new System.Drawing.Size(88, 17);
            this.labelSwMicrostation.TabIndex = 19;
            this.labelSwMicrostation.Text = "Microstation:";
            // 
            // labelSwOTif
            // 
            this.labelSwOTif.AutoSize = true;
            this.labelSwOTif.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwOTif.Location = new System.Drawing.Point(393, 580);
            this.labelSwOTif.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwOTif.Name = "labelSwOTif";
            this.labelSwOTif.Size = new System.Drawing.Size(45, 17);
            this.labelSwOTif.TabIndex = 25;
            this.labelSwOTif.Text = "*.TIF :";
            // 
            // labelSwOPdf
            // 
            this.labelSwOPdf.AutoSize = true;
            this.labelSwOPdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwOPdf.Location = new System.Drawing.Point(393, 551);
            this.labelSwOPdf.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwOPdf.Name = "labelSwOPdf";
            this.labelSwOPdf.Size = new System.Drawing.Size(52, 17);
            this.labelSwOPdf.TabIndex = 24;
            this.labelSwOPdf.Text = "*.PDF :";
            // 
            // labelSwSapNwbc
            // 
            this.labelSwSapNwbc.AutoSize = true;
            this.labelSwSapNwbc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwSapNwbc.Location = new System.Drawing.Point(393, 523);
            this.labelSwSapNwbc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwSapNwbc.Name = "labelSwSapNwbc";
            this.labelSwSapNwbc.Size = new System.Drawing.Size(84, 17);
            this.labelSwSapNwbc.TabIndex = 23;
            this.labelSwSapNwbc.Text = "SAP NWBC:";
            // 
            // labelSwSapVEViewer
            // 
            this.labelSwSapVEViewer.AutoSize = true;
            this.labelSwSapVEViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwSapVEViewer.Location = new System.Drawing.Point(393, 495);
            this.labelSwSapVEViewer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwSapVEViewer.Name = "labelSwSapVEViewer";
            this.labelSwSapVEViewer.Size = new System.Drawing.Size(107, 17);
            this.labelSwSapVEViewer.TabIndex = 22;
            this.labelSwSapVEViewer.Text = "SAP VE Viewer:";
            // 
            // labelSwSapGui
            // 
            this.labelSwSapGui.AutoSize = true;
            this.labelSwSapGui.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwSapGui.Location = new System.Drawing.Point(393, 466);
            this.labelSwSapGui.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwSapGui.Name = "labelSwSapGui";
            this.labelSwSapGui.Size = new System.Drawing.Size(67, 17);
            this.labelSwSapGui.TabIndex = 21;
            this.labelSwSapGui.Text = "SAP GUI:";
            // 
            // labelSwDefBrowser
            // 
            this.labelSwDefBrowser.AutoSize = true;
            this.labelSwDefBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwDefBrowser.Location = new System.Drawing.Point(393, 438);
            this.labelSwDefBrowser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwDefBrowser.Name = "labelSwDefBrowser";
            this.labelSwDefBrowser.Size = new System.Drawing.Size(108, 17);
            this.labelSwDefBrowser.TabIndex = 20;
            this.labelSwDefBrowser.Text = "DefaultBrowser:";
            // 
            // labelSwE3
            // 
            this.labelSwE3.AutoSize = true;
            this.labelSwE3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwE3.Location = new System.Drawing.Point(36, 636);
            this.labelSwE3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSwE3.Name = "labelSwE3";
            this.labelSwE3.Size = new System.Drawing.Size(29, 17);
            this.labelSwE3.TabIndex = 26;
            this.labelSwE3.Text = "E3:";
            // 
            // UserControl_SystemInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.labelSwE3);
            this.Controls.Add(this.labelSwOTif);
            this.Controls.Add(this.labelSwOPdf);
            this.Controls.Add(this.labelSwSapNwbc);
            this.Controls.Add(this.labelSwSapVEViewer);
            this.Controls.Add(this.labelSwSapGui);
            this.Controls.Add(this.labelSwDefBrowser);
            this.Controls.Add(this.labelSwMicrostation);
            this.Controls.Add(this.labelSwDameware);
            this.Controls.Add(this.labelSwOutlook);
            this.Controls.Add(this.labelSwPowerpoint);
            this.Controls.Add(this.labelSwExcel);
            this.Controls.Add(this.labelSwWord);
            this.Controls.Add(this.labelSwNx);
            this.Controls.Add(this.labelSwDotNET);
            this.Controls.Add(this.labelSwOs);
            this.Controls.Add(this.labelHwIps);
            this.Controls.Add(this.labelHwCores);
            this.Controls.Add(this.labelHwMemory);
            this.Controls.Add(this.labelHwVideocard);
            this.Controls.Add(this.labelHwType);
            this.Controls.Add(this.labelHwManufacture);
            this.Controls.Add(this.labelUiName);
            this.Controls.Add(this.labelUiLogin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "UserControl_SystemInfo";
            this.Size = new System.Drawing.Size(777, 710);
            this.Load += new System.EventHandler(this.UserControl_SystemInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelUiLogin;
        private System.Windows.Forms.Label labelUiName;
        private System.Windows.Forms.Label labelHwManufacture;
        private System.Windows.Forms.Label labelHwType;
        private System.Windows.Forms.Label labelHwVideocard;
        private System.Windows.Forms.Label labelHwMemory;
        private System.Windows.Forms.Label labelHwCores;
        private System.Windows.Forms.Label labelHwIps;
        private System.Windows.Forms.Label labelSwOs;
        private System.Windows.Forms.Label labelSwDotNET;
        private System.Windows.Forms.Label labelSwNx;
        private System.Windows.Forms.Label labelSwWord;
        private System.Windows.Forms.Label labelSwExcel;
        private System.Windows.Forms.Label labelSwPowerpoint;
        private System.Windows.Forms.Label labelSwOutlook;
        private System.Windows.Forms.Label labelSwDameware;
        private System.Windows.Forms.Label labelSwMicrostation;
        private System.Windows.Forms.Label labelSwOTif;
        private System.Windows.Forms.Label labelSwOPdf;
        private System.Windows.Forms.Label labelSwSapNwbc;
        private System.Windows.Forms.Label labelSwSapVEViewer;
        private System.Windows.Forms.Label labelSwSapGui;
        private System.Windows.Forms.Label labelSwDefBrowser;
        private System.Windows.Forms.Label labelSwE3;
    }
}
