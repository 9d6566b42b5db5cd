/*
 * Shows four rows (brand, location, department, language), each with a drop-down list filled from
 * the shared config's common lists, preselected with the session's current value, and a picture
 * box showing that value's icon. The constructor fills every row first and only then sets _init.
 * Because of that, the change events raised by its own SelectedItem assignments neither write back
 * to the session nor count as user changes. After construction, each handler stores the new choice
 * in the session, redraws its icon through LoadImage, disposes the old bitmap and raises
 * UpdateNecessary.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Class for the Main style
    /// </summary>
    public class UserControlUSBase : UserControl, IUpdateNecessary
    {
        /// <summary>
        /// Becomes true after the user changes any of the four selections once construction is
        /// done; nothing in this class sets it back to false afterwards.
        /// </summary>
        public bool UpdateNecessary => _updateNecessary;

        [NonSerialized] protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod()
            .DeclaringType);

        /// <summary>
        /// The selection handlers write the user's choices straight into this object's Session.
        /// </summary>
        private WelnevikConfig _config = WelnevikConfig.GetInstanceInternal();
        private bool _updateNecessary = false;
        /// <summary>
        /// Gate for the change handlers; stays false until every row has been filled.
        /// </summary>
        private bool _init = false;

        public UserControlUSBase()
        {
            // Must run before the try block because it creates the combo boxes and hooks their
            // SelectedValueChanged events, so the assignments below already raise those events.
            InitializeComponent();
            // If any step throws, the later rows stay empty and _init stays false, so the handlers
            // never act and no choice is ever written back.
            try
            {
                comboBoxBrand.Items.AddRange(_config.Common.Brands.Brands);
                comboBoxBrand.SelectedItem = _config.Session.Brand;
                // The bitmap is sized to the picture box's client area, so it fits inside the
                // FixedSingle border.
                pictureBoxBrand.Image = LoadImage(_config.Session.Brand.Image, pictureBoxBrand.ClientSize.Width,
                    pictureBoxBrand.ClientSize.Height);

                comboBoxLocation.Items.AddRange(_config.Common.Locations.LocationArray);
                comboBoxLocation.SelectedItem = _config.Session.Location;
                pictureBoxLocation.Image = LoadImage(_config.Session.Location.Image, pictureBoxLocation.ClientSize.Width,
                    pictureBoxLocation.ClientSize.Height);

                comboBoxDepartment.Items.AddRange(_config.Common.Departments.DepartmentArray);
                comboBoxDepartment.SelectedItem = _config.Session.Department;
                pictureBoxDepartment.Image = LoadImage(_config.Session.Department.Image,
                    pictureBoxDepartment.ClientSize.Width, pictureBoxDepartment.ClientSize.Height);

                comboBoxLanguage.Items.AddRange(_config.Common.Languages.Languages);
                comboBoxLanguage.SelectedItem = _config.Session.Language;
                pictureBoxLanguage.Image = LoadImage(_config.Session.Language.Image,
                    pictureBoxLanguage.ClientSize.Width, pictureBoxLanguage.ClientSize.Height);

                // Set only after all four rows are filled, so only a fully built control reacts to
                // selections.
                _init = true;
                _updateNecessary = false;
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the control is still created and
                // shown.
                _log.WarnFormat("Exception (UserControlUSBase): {0}", e.Message);
                _log.WarnFormat("Stacktrace: {0}", e.StackTrace);
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns and must dispose. If GetIconFullPath resolves
        /// to an existing file, it fills a Gainsboro background and draws the icon at its own size;
        /// otherwise it returns a plain AliceBlue tile.
        /// </summary>
        private Image LoadImage(string fileName, int targetWidth = 64, int targetHeight = 64)
        {
            Image image = new Bitmap(targetWidth, targetHeight);
            Graphics g = Graphics.FromImage(image);
            string fullName = _config.GetIconFullPath(fileName);
            if (File.Exists(fullName))
            {
                g.FillRectangle(Brushes.Gainsboro, 0, 0, targetWidth, targetHeight);

                Image icon = Image.FromFile(fullName);
                // The offset depends only on the target's width minus height, not on the icon's
                // size. For example, an 80x64 target gives diff 16, so the icon is drawn at x=8,
                // y=0; a 64x80 target gives y=8.
                var diff = targetWidth - targetHeight;
                if (diff > 0)
                {
                    g.DrawImage(icon, diff / 2, 0);
                }
                else if (diff < 0)
                {
                    g.DrawImage(icon, 0, diff * -1 / 2);
                }
                else
                {
                    g.DrawImage(icon, 0, 0);
                }

                // Image.FromFile keeps the file open until the image is disposed, so disposing
                // right after drawing releases it.
                icon.Dispose();
                icon = null;
            }
            else
            {
                g.FillRectangle(Brushes.AliceBlue, 0, 0, targetWidth, targetHeight);
            }

            // Only the Graphics object is released; the bitmap it drew on stays valid and is
            // returned.
            g.Flush();
            g.Dispose();

            return image;
        }

        private void comboBoxBrand_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_init)
            {
                _config.Session.Brand = (CommonBrand) comboBoxBrand.SelectedItem;
                // The old image is kept aside, the new one is assigned, and only then is the old
                // one disposed, so the picture box never holds a disposed image.
                Image image = pictureBoxBrand.Image;
                pictureBoxBrand.Image = LoadImage(_config.Session.Brand.Image, pictureBoxBrand.ClientSize.Width,
                    pictureBoxBrand.ClientSize.Height);
                image.Dispose();
                _updateNecessary = true;
            }
        }

        /// <summary>
        /// Same steps as the brand handler, applied to the location row.
        /// </summary>
        private void comboBoxLocation_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_init)
            {
                _config.Session.Location = (CommonLocation) comboBoxLocation.SelectedItem;
                Image image = pictureBoxLocation.Image;
                pictureBoxLocation.Image = LoadImage(_config.Session.Location.Image, pictureBoxLocation.ClientSize.Width,
                    pictureBoxLocation.ClientSize.Height);
                image.Dispose();
                _updateNecessary = true;
            }
        }

        /// <summary>
        /// This handler name is referenced in InitializeComponent's event wiring, so renaming it
        /// means updating that wiring as well.
        /// </summary>
        private void comboBoxdepartment_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_init)
            {
                _config.Session.Department = (CommonDepartment) comboBoxDepartment.SelectedItem;
                Image image = pictureBoxDepartment.Image;
                pictureBoxDepartment.Image = LoadImage(_config.Session.Department.Image,
                    pictureBoxDepartment.ClientSize.Width, pictureBoxDepartment.ClientSize.Height);
                image.Dispose();
                _updateNecessary = true;
            }
        }

        /// <summary>
        /// Same steps as the brand handler, applied to the language row.
        /// </summary>
        private void comboBoxLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_init)
            {
                _config.Session.Language = (CommonLanguage) comboBoxLanguage.SelectedItem;
                Image image = pictureBoxLanguage.Image;
                pictureBoxLanguage.Image = LoadImage(_config.Session.Language.Image,
                    pictureBoxLanguage.ClientSize.Width, pictureBoxLanguage.ClientSize.Height);
                image.Dispose();
                _updateNecessary = true;
            }
        }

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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox pictureBoxBrand;
        private Label labelBrand;
        private ComboBox comboBoxBrand;
        private ComboBox comboBoxLocation;
        private Label labelLocation;
        private PictureBox pictureBoxLocation;
        private ComboBox comboBoxDepartment;
        private Label labelDepartment;
        private PictureBox pictureBoxDepartment;
        private ComboBox comboBoxLanguage;
        private Label labelLanguage;
        private PictureBox pictureBoxLanguage;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxBrand = new System.Windows.Forms.PictureBox();
            this.labelBrand = new System.Windows.Forms.Label();
            this.comboBoxBrand = new System.Windows.Forms.ComboBox();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.pictureBoxLocation = new System.Windows.Forms.PictureBox();
            this.comboBoxDepartment = new System.Windows.Forms.ComboBox();
            this.labelDepartment = new System.Windows.Forms.Label();
            this.pictureBoxDepartment = new System.Windows.Forms.PictureBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.pictureBoxLanguage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxBrand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxBrand
            // 
            this.pictureBoxBrand.BackColor = System.Drawing.Color.White;
            this.pictureBoxBrand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxBrand.Location = new System.Drawing.Point(18, 19);
            this.pictureBoxBrand.Name = "pictureBoxBrand";
            this.pictureBoxBrand.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxBrand.TabIndex = 1;
            this.pictureBoxBrand.TabStop = false;
            // 
            // labelBrand
            // 
            this.labelBrand.Location = new System.Drawing.Point(88, 19);
            this.labelBrand.Name = "labelBrand";
            this.labelBrand.Size = new System.Drawing.Size(288, 15);
            this.labelBrand.TabIndex = 2;
            this.labelBrand.Text = "Brand";
            // 
            // comboBoxBrand
            // 
            this.comboBoxBrand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBrand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrand.FormattingEnabled = true;
            this.comboBoxBrand.Location = new System.Drawing.Point(88, 41);
            this.comboBoxBrand.Name = "comboBoxBrand";
            this.comboBoxBrand.Size = new System.Drawing.Size(493, 21);
            this.comboBoxBrand.TabIndex = 3;
            this.comboBoxBrand.SelectedValueChanged += new System.EventHandler(this.comboBoxBrand_SelectedValueChanged);
            // 
            // comboBoxLocation
            // 
            this.comboBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocation.FormattingEnabled = true;
            this.comboBoxLocation.Location = new System.Drawing.Point(88, 111);
            this.comboBoxLocation.Name = "comboBoxLocation";
            this.comboBoxLocation.Size = new System.Drawing.Size(493, 21);
            this.comboBoxLocation.TabIndex = 6;
            this.comboBoxLocation.SelectedValueChanged += new System.EventHandler(this.comboBoxLocation_SelectedValueChanged);
            // 
            // labelLocation
            // 
            this.labelLocation.Location = new System.Drawing.Point(88, 89);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(288, 15);
            this.labelLocation.TabIndex = 5;
            this.labelLocation.Text = "Current location";
            // 
            // pictureBoxLocation
            // 
            this.pictureBoxLocation.BackColor = System.Drawing.Color.White;
            this.pictureBoxLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLocation.Location = new System.Drawing.Point(18, 89);
            this.pictureBoxLocation.Name = "pictureBoxLocation";
            this.pictureBoxLocation.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxLocation.TabIndex = 4;
            this.pictureBoxLocation.TabStop = false;
            // 
            // comboBoxDepartment
            // 
            this.comboBoxDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDepartment.FormattingEnabled = true;
            this.comboBoxDepartment.Location = new System.Drawing.Point(88, 181);
            this.comboBoxDepartment.Name = "comboBoxDepartment";
            this.comboBoxDepartment.Size = new System.Drawing.Size(493, 21);
            this.comboBoxDepartment.TabIndex = 9;
            this.comboBoxDepartment.SelectedValueChanged += new System.EventHandler(this.comboBoxdepartment_SelectedValueChanged);
            // 
            // labelDepartment
            // 
            this.labelDepartment.Location = new System.Drawing.Point(88, 159);
            this.labelDepartment.Name = "labelDepartment";
            this.labelDepartment.Size = new System.Drawing.Size(288, 15);
            this.labelDepartment.TabIndex = 8;
            this.labelDepartment.Text = "Department";
            // 
            // pictureBoxDepartment
            // 
            this.pictureBoxDepartment.BackColor = System.Drawing.Color.White;
            this.pictureBoxDepartment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxDepartment.Location = new System.Drawing.Point(18, 159);
            this.pictureBoxDepartment.Name = "pictureBoxDepartment";
            this.pictureBoxDepartment.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxDepartment.TabIndex = 7;
            this.pictureBoxDepartment.TabStop = false;
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(88, 251);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(493, 21);
            this.comboBoxLanguage.TabIndex = 12;
            this.comboBoxLanguage.SelectedValueChanged += new System.EventHandler(this.comboBoxLanguage_SelectedValueChanged);
            // 
            // labelLanguage
            // 
            this.labelLanguage.Location = new System.Drawing.Point(88, 229);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(288, 15);
            this.labelLanguage.TabIndex = 11;
            this.labelLanguage.Text = "Language";
            // 
            // pictureBoxLanguage
            // 
            this.pictureBoxLanguage.BackColor = System.Drawing.Color.White;
            this.pictureBoxLanguage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLanguage.Location = new System.Drawing.Point(18, 229);
            this.pictureBoxLanguage.Name = "pictureBoxLanguage";
            this.pictureBoxLanguage.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxLanguage.TabIndex = 10;
            this.pictureBoxLanguage.TabStop = false;
            // 
            // UserControlUSBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.pictureBoxLanguage);
            this.Controls.Add(this.comboBoxDepartment);
            this.Controls.Add(this.labelDepartment);
            this.Controls.Add(this.pictureBoxDepartment);
            this.Controls.Add(this.comboBoxLocation);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.pictureBoxLocation);
            this.Controls.Add(this.comboBoxBrand);
            this.Controls.Add(this.labelBrand);
            this.Controls.Add(this.pictureBoxBrand);
            this.DoubleBuffered = true;
            this.Name = "UserControlUSBase";
            this.Size = new System.Drawing.Size(590, 388);
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxBrand)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBoxLanguage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
