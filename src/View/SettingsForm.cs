/*
 * A settings dialog that edits font, font colour, background, highlight colour and the hint
 * switch. Until OK is pressed, all edits are held in temporary fields, which start from the given
 * UserSettings. OK copies them into that same object and sets Changed. Mégse, or closing the
 * window, leaves the object untouched and Changed false.
 */
using Structogram.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Structogram.View
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// These hold pending edits. They are written to settings only in OkButton_Click.
        /// </summary>
        private Font tempFont;
        private Color tempBackground;
        private Color tempHighlight;
        private Color tempFontColor;
        private UserSettings settings;
        private bool changed = false;

        private ColorDialog backgroundColorDialog;
        private Button fontButton;
        private FontDialog fontDialog;
        private Label backgroundLabel;
        private PictureBox backgroundColorBox;
        private Label highlightLabel;
        private PictureBox highlightColorBox;
        private Button okButton;
        private Button cancelButton;
        private ColorDialog highlightColorDialog;
        private Label hintLabel;
        private CheckBox hintCheckBox;
        private System.ComponentModel.IContainer components = null;

        public SettingsForm(UserSettings settings)
        {
            this.settings = settings;
            this.InitializeComponent();
            this.tempFont = settings.FontType;
            this.tempFontColor = settings.FontColor;
            this.tempBackground = settings.BackgroundColor;
            this.tempHighlight = settings.HighlightColor;
            this.backgroundColorBox.BackColor = this.tempBackground;
            this.highlightColorBox.BackColor = this.tempHighlight;
            // Setting Checked to true raises CheckedChanged, which applies the green ON look. When
            // the hint is off, no event fires because the box already starts unchecked, so the OFF
            // look is applied here by hand.
            if(settings.Hint)
            {
                this.hintCheckBox.Checked = true;
            }
            else
            {
                this.hintCheckBox.BackColor = Color.Red;
                this.hintCheckBox.Text = "OFF";
            }
        }

        private void FontButton_Click(object sender, EventArgs e)
        {
            // The dialog opens on the pending font and colour. Its colour choice is shown only
            // because ShowColor is on.
            this.fontDialog.ShowColor = true;
            this.fontDialog.Font = this.tempFont;
            this.fontDialog.Color = this.tempFontColor;
            // Any result other than Cancel is taken as acceptance.
            if (this.fontDialog.ShowDialog() != DialogResult.Cancel)
            {
                this.tempFont = this.fontDialog.Font;
                this.tempFontColor = this.fontDialog.Color;
            }
        }

        private void BackgroundColorBox_Click(object sender, EventArgs e)
        {
            if (this.backgroundColorDialog.ShowDialog() == DialogResult.OK)
            {
                this.tempBackground = this.backgroundColorDialog.Color;
                this.backgroundColorBox.BackColor = tempBackground;
            }
        }

        private void HighlightColorBox_Click(object sender, EventArgs e)
        {
            if (this.highlightColorDialog.ShowDialog() == DialogResult.OK)
            {
                this.tempHighlight = this.highlightColorDialog.Color;
                this.highlightColorBox.BackColor = tempHighlight;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            this.settings.FontType = this.tempFont;
            this.settings.BackgroundColor = this.tempBackground;
            this.settings.HighlightColor = this.tempHighlight;
            // The hint state is read straight from the check box because it has no temporary
            // field.
            this.settings.Hint = this.hintCheckBox.Checked;
            this.settings.FontColor = this.tempFontColor;
            // Changed tells the caller that the settings object was updated.
            this.changed = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.changed = false;
            this.Close();
        }

        /// <summary>
        /// The check box is drawn as a button, so the colour and caption are what show its state.
        /// </summary>
        private void HintCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if(box.Checked)
            {
                box.BackColor = Color.Green;
                box.Text = "ON";
            }
            else
            {
                box.BackColor = Color.Red;
                box.Text = "OFF";
            }
            

        }

        public bool Changed
        {
            get
            {
                return this.changed;
            }
        }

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
            this.backgroundColorDialog = new System.Windows.Forms.ColorDialog();
            this.fontButton = new System.Windows.Forms.Button();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.backgroundColorBox = new System.Windows.Forms.PictureBox();
            this.highlightLabel = new System.Windows.Forms.Label();
            this.highlightColorBox = new System.Windows.Forms.PictureBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.highlightColorDialog = new System.Windows.Forms.ColorDialog();
            this.hintLabel = new System.Windows.Forms.Label();
            this.hintCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundColorBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightColorBox)).BeginInit();
            this.SuspendLayout();
            // 
            // fontButton
            // 
            this.fontButton.Location = new System.Drawing.Point(12, 123);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(75, 23);
            this.fontButton.TabIndex = 4;
            this.fontButton.Text = "Betűtípus";
            this.fontButton.UseVisualStyleBackColor = true;
            this.fontButton.Click += new System.EventHandler(this.FontButton_Click);
            // 
            // backgroundLabel
            // 
            this.backgroundLabel.AutoSize = true;
            this.backgroundLabel.Location = new System.Drawing.Point(12, 29);
            this.backgroundLabel.Name = "backgroundLabel";
            this.backgroundLabel.Size = new System.Drawing.Size(59, 13);
            this.backgroundLabel.TabIndex = 5;
            this.backgroundLabel.Text = "Háttérszín:";
            // 
            // backgroundColorBox
            // 
            this.backgroundColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backgroundColorBox.Location = new System.Drawing.Point(139, 25);
            this.backgroundColorBox.Name = "backgroundColorBox";
            this.backgroundColorBox.Size = new System.Drawing.Size(16, 17);
            this.backgroundColorBox.TabIndex = 6;
            this.backgroundColorBox.TabStop = false;
            this.backgroundColorBox.Click += new System.EventHandler(this.BackgroundColorBox_Click);
            // 
            // highlightLabel
            // 
            this.highlightLabel.AutoSize = true;
            this.highlightLabel.Location = new System.Drawing.Point(15, 78);
            this.highlightLabel.Name = "highlightLabel";
            this.highlightLabel.Size = new System.Drawing.Size(77, 13);
            this.highlightLabel.TabIndex = 7;
            this.highlightLabel.Text = "Kijelölés színe:";
            // 
            // highlightColorBox
            // 
            this.highlightColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.highlightColorBox.Location = new System.Drawing.Point(139, 78);
            this.highlightColorBox.Name = "highlightColorBox";
            this.highlightColorBox.Size = new System.Drawing.Size(16, 17);
            this.highlightColorBox.TabIndex = 9;
            this.highlightColorBox.TabStop = false;
            this.highlightColorBox.Click += new System.EventHandler(this.HighlightColorBox_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(34, 205);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(167, 205);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Mégse";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // hintLabel
            // 
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(18, 163);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(35, 13);
            this.hintLabel.TabIndex = 12;
            this.hintLabel.Text = "Súgó:";
            // 
            // hintCheckBox
            // 
            this.hintCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.hintCheckBox.AutoSize = true;
            this.hintCheckBox.FlatAppearance.BorderSize = 0;
            this.hintCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hintCheckBox.Location = new System.Drawing.Point(139, 158);
            this.hintCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.hintCheckBox.Name = "hintCheckBox";
            this.hintCheckBox.Size = new System.Drawing.Size(71, 23);
            this.hintCheckBox.TabIndex = 13;
            this.hintCheckBox.Text = "checkBox1";
            this.hintCheckBox.UseVisualStyleBackColor = true;
            this.hintCheckBox.CheckedChanged += new System.EventHandler(this.HintCheckBox_CheckedChanged);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.hintCheckBox);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.highlightColorBox);
            this.Controls.Add(this.highlightLabel);
            this.Controls.Add(this.backgroundColorBox);
            this.Controls.Add(this.backgroundLabel);
            this.Controls.Add(this.fontButton);
            this.Name = "SettingsForm";
            this.Text = "Beállítások";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundColorBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightColorBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
