using Structogram.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Structogram.View
{
    /// <summary>
    /// Settings dialog. Choices are held in the temp fields and written to settings only by OK;
    /// Cancel leaves settings untouched. Changed tells the caller which button was used.
    /// </summary>
    public class SettingsForm : Form
    {
        private Font tempFont;
        private Color tempBackground;
        private Color tempHighlight;
        private Color tempFontColor;
        private UserSettings settings;
        private bool changed = false;

        private ColorDialog colorDialog1;
        private Button fontButton;
        private FontDialog fontDialog1;
        private Label label1;
        private PictureBox pictureBox1;
        private Label label2;
        private PictureBox pictureBox2;
        private Button button1;
        private Button button2;
        private ColorDialog colorDialog2;
        private Label label3;
        private CheckBox checkBox1;
        private System.ComponentModel.IContainer components = null;

        public SettingsForm(UserSettings settings)
        {
            this.settings = settings;
            this.InitializeComponent();
            this.tempFont = settings.FontType;
            this.tempFontColor = settings.FontColor;
            this.tempBackground = settings.BackgroundColor;
            this.tempHighlight = settings.HighlightColor;
            this.pictureBox1.BackColor = this.tempBackground;
            this.pictureBox2.BackColor = this.tempHighlight;
            // Checking the box raises CheckedChanged, which paints it green "ON". Leaving it
            // unchecked raises no event, so the red "OFF" look is set here by hand.
            if(settings.Hint)
            {
                this.checkBox1.Checked = true;
            }
            else
            {
                this.checkBox1.BackColor = Color.Red;
                this.checkBox1.Text = "OFF";
            }
        }

        private void FontButton_Click(object sender, EventArgs e)
        {
            // Lets the font dialog also pick the font colour; it opens on the current temporary
            // choices.
            this.fontDialog1.ShowColor = true;
            this.fontDialog1.Font = this.tempFont;
            this.fontDialog1.Color = this.tempFontColor;
            // Any result other than Cancel is taken as accepted.
            if (this.fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                this.tempFont = this.fontDialog1.Font;
                this.tempFontColor = this.fontDialog1.Color;
            }
        }

        private void PictureBox1_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.tempBackground = this.colorDialog1.Color;
                this.pictureBox1.BackColor = tempBackground;
            }
        }

        private void PictureBox2_Click(object sender, EventArgs e)
        {
            if (this.colorDialog2.ShowDialog() == DialogResult.OK)
            {
                this.tempHighlight = this.colorDialog2.Color;
                this.pictureBox2.BackColor = tempHighlight;
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            this.settings.FontType = this.tempFont;
            this.settings.BackgroundColor = this.tempBackground;
            this.settings.HighlightColor = this.tempHighlight;
            // The hint flag is read straight from the check box, not from a temporary field.
            this.settings.Hint = this.checkBox1.Checked;
            this.settings.FontColor = this.tempFontColor;
            this.changed = true;
            this.Close();
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            this.changed = false;
            this.Close();
        }

        private void CheckBox1_CheckedChanged(object sender, EventArgs e)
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
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontButton = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.colorDialog2 = new System.Windows.Forms.ColorDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Háttérszín:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(139, 25);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 17);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.PictureBox1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Kijelölés színe:";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new System.Drawing.Point(139, 78);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 17);
            this.pictureBox2.TabIndex = 9;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.PictureBox2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(34, 205);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(167, 205);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "Mégse";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 163);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Súgó:";
            // 
            // checkBox1
            // 
            this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox1.AutoSize = true;
            this.checkBox1.FlatAppearance.BorderSize = 0;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox1.Location = new System.Drawing.Point(139, 158);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(71, 23);
            this.checkBox1.TabIndex = 13;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fontButton);
            this.Name = "SettingsForm";
            this.Text = "Beállítások";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
