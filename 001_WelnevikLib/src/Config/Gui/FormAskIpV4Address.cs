/*
 * Dialog that lets a user pick an IPv4 address as four numeric fields, each limited to 0–255 and
 * echoed as two hex digits in the label beneath it. A caller sets Value and InfoText before
 * showing the form, and the Load handler copies them into the controls. The OK handler builds a
 * new IPAddress from the fields into Value and sets DialogResult to OK, while Cancel returns
 * DialogResult.Cancel and leaves Value untouched.
 */
namespace Welnevik.Lib.Config.Gui
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Ask one time for a ipV4 address.
    /// </summary>
    public class FormAskIpV4Address : Form
    {
        /// <summary>
        /// Shows InfoText above the fields; its designer placeholder text is replaced on every
        /// load.
        /// </summary>
        private Label labelInfoText;
        /// <summary>
        /// One spinner per octet, in order; InitializeComponent caps each at 255, so the byte casts
        /// on OK cannot overflow.
        /// </summary>
        private NumericUpDown numericUpDownPart1;
        private NumericUpDown numericUpDownPart2;
        private NumericUpDown numericUpDownPart3;
        private NumericUpDown numericUpDownPart4;
        /// <summary>
        /// Grey labels under the spinners that show each octet in hex.
        /// </summary>
        private Label labelPart1;
        private Label labelPart2;
        private Label labelPart3;
        private Label labelPart4;
        private Button buttonOk;
        private Button buttonCancel;

        /// <summary>
        /// Designer components.
        /// </summary>
        private IContainer components = null;

        public FormAskIpV4Address()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the info text.
        /// </summary>
        public string InfoText { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public IPAddress Value { get; set; }

        /// <summary>
        /// Ok button clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Octets go into the array in address order, first field first; fields 192, 168, 1, 20
            // give 192.168.1.20.
            byte[] addr = new byte[4];
            addr[0] = (byte)this.numericUpDownPart1.Value;
            addr[1] = (byte)this.numericUpDownPart2.Value;
            addr[2] = (byte)this.numericUpDownPart3.Value;
            addr[3] = (byte)this.numericUpDownPart4.Value;

            this.Value = new IPAddress(addr);

            // Setting DialogResult closes a form shown with ShowDialog and reports OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Form loaded.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void Form_AskIpV4Address_Load(object sender, EventArgs e)
        {
            // Only an IPv4 address fills the fields; a null Value or an IPv6 Value leaves them at
            // their defaults.
            if (this.Value != null && this.Value.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                byte[] addr = this.Value.GetAddressBytes();
                // Assigning a spinner's Value raises its ValueChanged handler, which refreshes the
                // hex label under it.
                this.numericUpDownPart1.Value = addr[0];
                this.numericUpDownPart2.Value = addr[1];
                this.numericUpDownPart3.Value = addr[2];
                this.numericUpDownPart4.Value = addr[3];
            }

            // A blank or whitespace-only InfoText clears the label so the designer placeholder is
            // not shown.
            if (string.IsNullOrWhiteSpace(this.InfoText))
            {
                this.labelInfoText.Text = "";
            }
            else
            {
                this.labelInfoText.Text = this.InfoText;
            }
        }

        /// <summary>
        /// Part 1 changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void numericUpDownPart1_ValueChanged(object sender, EventArgs e)
        {
            // The decimal is cast to int and formatted as two uppercase hex digits, so 10 shows
            // "0A" and 255 shows "FF".
            this.labelPart1.Text = ((int)this.numericUpDownPart1.Value).ToString("X2");
        }

        /// <summary>
        /// Part 2 changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void numericUpDownPart2_ValueChanged(object sender, EventArgs e)
        {
            this.labelPart2.Text = ((int)this.numericUpDownPart2.Value).ToString("X2");
        }

        /// <summary>
        /// Part 3 changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void numericUpDownPart3_ValueChanged(object sender, EventArgs e)
        {
            this.labelPart3.Text = ((int)this.numericUpDownPart3.Value).ToString("X2");
        }

        /// <summary>
        /// Part 4 changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void numericUpDownPart4_ValueChanged(object sender, EventArgs e)
        {
            this.labelPart4.Text = ((int)this.numericUpDownPart4.Value).ToString("X2");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose takes care of the child
            // controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer initialization.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInfoText = new Label();
            this.numericUpDownPart1 = new NumericUpDown();
            this.numericUpDownPart2 = new NumericUpDown();
            this.numericUpDownPart3 = new NumericUpDown();
            this.numericUpDownPart4 = new NumericUpDown();
            this.labelPart1 = new Label();
            this.labelPart2 = new Label();
            this.labelPart3 = new Label();
            this.labelPart4 = new Label();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            ((ISupportInitialize)(this.numericUpDownPart1)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownPart2)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownPart3)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownPart4)).BeginInit();
            this.SuspendLayout();
            //
            // labelInfoText
            //
            this.labelInfoText.Location = new System.Drawing.Point(12, 9);
            this.labelInfoText.Name = "labelInfoText";
            this.labelInfoText.Size = new System.Drawing.Size(350, 60);
            this.labelInfoText.TabIndex = 0;
            this.labelInfoText.Text = "Info Text ...........................................\r\n...... OK";
            //
            // numericUpDownPart1
            //
            this.numericUpDownPart1.Location = new System.Drawing.Point(12, 72);
            this.numericUpDownPart1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownPart1.Name = "numericUpDownPart1";
            this.numericUpDownPart1.Size = new System.Drawing.Size(83, 22);
            this.numericUpDownPart1.TabIndex = 1;
            this.numericUpDownPart1.ValueChanged += new EventHandler(this.numericUpDownPart1_ValueChanged);
            //
            // numericUpDownPart2
            //
            this.numericUpDownPart2.Location = new System.Drawing.Point(101, 72);
            this.numericUpDownPart2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownPart2.Name = "numericUpDownPart2";
            this.numericUpDownPart2.Size = new System.Drawing.Size(83, 22);
            this.numericUpDownPart2.TabIndex = 2;
            this.numericUpDownPart2.ValueChanged += new EventHandler(this.numericUpDownPart2_ValueChanged);
            //
            // numericUpDownPart3
            //
            this.numericUpDownPart3.Location = new System.Drawing.Point(190, 72);
            this.numericUpDownPart3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownPart3.Name = "numericUpDownPart3";
            this.numericUpDownPart3.Size = new System.Drawing.Size(83, 22);
            this.numericUpDownPart3.TabIndex = 3;
            this.numericUpDownPart3.ValueChanged += new EventHandler(this.numericUpDownPart3_ValueChanged);
            //
            // numericUpDownPart4
            //
            this.numericUpDownPart4.Location = new System.Drawing.Point(279, 72);
            this.numericUpDownPart4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownPart4.Name = "numericUpDownPart4";
            this.numericUpDownPart4.Size = new System.Drawing.Size(83, 22);
            this.numericUpDownPart4.TabIndex = 4;
            this.numericUpDownPart4.ValueChanged += new EventHandler(this.numericUpDownPart4_ValueChanged);
            //
            // labelPart1
            //
            this.labelPart1.AutoSize = true;
            this.labelPart1.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelPart1.Location = new System.Drawing.Point(27, 97);
            this.labelPart1.Name = "labelPart1";
            this.labelPart1.Size = new System.Drawing.Size(16, 17);
            this.labelPart1.TabIndex = 5;
            this.labelPart1.Text = "0";
            //
            // labelPart2
            //
            this.labelPart2.AutoSize = true;
            this.labelPart2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelPart2.Location = new System.Drawing.Point(116, 97);
            this.labelPart2.Name = "labelPart2";
            this.labelPart2.Size = new System.Drawing.Size(16, 17);
            this.labelPart2.TabIndex = 6;
            this.labelPart2.Text = "0";
            //
            // labelPart3
            //
            this.labelPart3.AutoSize = true;
            this.labelPart3.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelPart3.Location = new System.Drawing.Point(205, 97);
            this.labelPart3.Name = "labelPart3";
            this.labelPart3.Size = new System.Drawing.Size(16, 17);
            this.labelPart3.TabIndex = 7;
            this.labelPart3.Text = "0";
            //
            // labelPart4
            //
            this.labelPart4.AutoSize = true;
            this.labelPart4.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelPart4.Location = new System.Drawing.Point(293, 97);
            this.labelPart4.Name = "labelPart4";
            this.labelPart4.Size = new System.Drawing.Size(16, 17);
            this.labelPart4.TabIndex = 8;
            this.labelPart4.Text = "0";
            //
            // buttonOk
            //
            this.buttonOk.Location = new System.Drawing.Point(206, 152);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 29);
            this.buttonOk.TabIndex = 9;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(287, 152);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 29);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // FormAskIpV4Address
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 193);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelPart4);
            this.Controls.Add(this.labelPart3);
            this.Controls.Add(this.labelPart2);
            this.Controls.Add(this.labelPart1);
            this.Controls.Add(this.numericUpDownPart4);
            this.Controls.Add(this.numericUpDownPart3);
            this.Controls.Add(this.numericUpDownPart2);
            this.Controls.Add(this.numericUpDownPart1);
            this.Controls.Add(this.labelInfoText);
            this.Name = "FormAskIpV4Address";
            this.Text = "Ip V4 address";
            this.Load += new EventHandler(this.Form_AskIpV4Address_Load);
            ((ISupportInitialize)(this.numericUpDownPart1)).EndInit();
            ((ISupportInitialize)(this.numericUpDownPart2)).EndInit();
            ((ISupportInitialize)(this.numericUpDownPart3)).EndInit();
            ((ISupportInitialize)(this.numericUpDownPart4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
