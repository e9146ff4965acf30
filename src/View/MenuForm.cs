/*
 * A modal dialog that edits one diagram block: where to put it (before, in place of or after the
 * clicked block), which structure type, and the command or condition text. Every choice is written
 * into the shared MenuModel as soon as the user makes it, so the model always mirrors the dialog.
 * When the dialog closes, the caller reads Modified and Inserted together with the model to decide
 * what to do. If-else blocks also get a slider for the ratio of the true and false branches. For
 * loops have their condition checked against a pattern when OK is pressed.
 */
using Structogram.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Structogram.View
{
    public class MenuForm : Form
    {
        private MenuModel model;
        /// <summary>
        /// The two flags together encode the outcome. OK sets both to true, Mégse sets both to
        /// false, and Törlés sets modified to true and inserted to false.
        /// </summary>
        private bool modified;
        private bool inserted;
        private StructogramButton button;
        private UserSettings settings;
        private TextBox command;
        private TrackBar trackBar;
        private TableLayoutPanel trackBarPanel;
        private ComboBox comboBox;
        private ToolTip toolTip;
        private Label commandLabel;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Taken from settings.ForHelp and shown as a tooltip on the command box, but only while
        /// the type is For.
        /// </summary>
        private string hintText = "";

        public MenuForm(MenuModel model, StructogramButton b, UserSettings settings)
        {
            this.model = model;
            this.settings = settings;
            this.modified = false;
            // Each time the dialog opens, the position starts from the stored default.
            // InitializeComponent checks the radio button that matches the same default.
            this.model.Position = model.DefaultPosition;
            this.button = b;
            this.model.Type = this.button.ButtonType;
            InitializeComponent();
            this.hintText = this.settings.ForHelp;
            // This must run after InitializeComponent because the load and selection handlers call
            // toolTip.
            this.CreateToolTip();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // The box is still empty here, so this clears any command left in the shared model by
            // an earlier dialog.
            this.model.Command = this.command.Text;
            // A programmatic SelectedItem change does not raise SelectionChangeCommitted, so the
            // label and slider setup below repeats what ComboBoxSelection would do.
            this.comboBox.SelectedItem = Enums.GetDescription(this.button.ButtonType);
            if (this.model.Type.Equals(Enums.Types.If_Else))
            {
                this.WidthDivider();
                // This overrides the slider's starting value of 50. The stored ratio must lie
                // within 0..100, or TrackBar.Value throws.
                this.trackBar.Value = (int)this.button.TrueFalseRatio;
            }
            else
            {
                this.RemoveWidthDivider();
            }

            if (this.model.Type.Equals(Enums.Types.For))
            {
                this.toolTip.SetToolTip(this.command, hintText);
            }

            if (this.model.Type.Equals(Enums.Types.Sequence))
            {
                this.commandLabel.Text = "Utasítás:";
            }
            else
            {
                this.commandLabel.Text = "Feltétel:";
            }

            // In Replace mode the box starts with the block's current text, so editing begins from
            // the existing command.
            if (this.model.Position.Equals(Enums.Positions.Replace))
            {
                this.command.Text = this.button.Text;
                this.model.Command = this.command.Text;
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // The handler tells the three buttons apart by their captions, so a caption changed in
            // InitializeComponent must also be changed here.
            string text = (sender as Button).Text;
            if (text.Equals("OK"))
            {
                // The message names the field by its label minus the trailing colon, so
                // "Feltétel:" becomes "Feltétel".
                if (this.model.Command == null || this.model.Command.Equals(""))
                {
                    MessageBox.Show("A(z) \"" + this.commandLabel.Text.Substring(0, this.commandLabel.Text.Length - 1) + "\" mező kitöltése kötelező!");
                }
                else
                {
                    if (this.model.Type.Equals(Enums.Types.If_Else))
                    {
                        this.model.TrueFalseRatio = this.trackBar.Value;
                    }

                    if (this.model.Type.Equals(Enums.Types.For))
                    {
                        // For an invalid For condition, answering No accepts the text anyway.
                        // Answering Yes leaves the dialog open for editing.
                        if(CheckForCondition())
                        {
                            this.inserted = true;
                            this.modified = true;
                            this.Close();
                        }
                        else
                        {
                            DialogResult dr = MessageBox.Show("A számlálós ciklus feltétele nem megfelelő!\n Ki akarja javítani?", "", MessageBoxButtons.YesNo);
                            if (dr == DialogResult.No)
                            {
                                this.inserted = true;
                                this.modified = true;
                                this.Close();
                            }
                        }
                    }
                    else
                    {
                        this.inserted = true;
                        this.modified = true;
                        this.Close();
                    }
                }
            }
            else if (text.Equals("Mégse"))
            {
                // The model is reset to Replace, Sequence and a null command so that a cancelled
                // dialog leaves a neutral state behind.
                this.modified = false;
                this.inserted = false;
                this.model.Position = Enums.Positions.Replace;
                this.model.Type = Enums.Types.Sequence;
                this.model.Command = null;
                this.Close();
            }
            else if (text.Equals("Törlés"))
            {
                // This sets the same reset as Mégse, but modified is true, which tells the caller
                // to remove the block.
                this.modified = true;
                this.inserted = false;
                this.model.Position = Enums.Positions.Replace;
                this.model.Type = Enums.Types.Sequence;
                this.model.Command = null;
                this.Close();
            }
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Radio buttons are matched by their caption, which is the position's description.
            // CheckedChanged fires for both the button that turns off and the one that turns on.
            // The Checked test handles only the newly selected one.
            if (rb.Checked && rb.Text.Equals(Enums.GetDescription(Enums.Positions.Before)))
            {
                // The text is cleared only while it still equals the block's own text, so a
                // command the user typed survives the switch.
                if (this.command != null && this.button.Text.Equals(this.command.Text))
                {
                    this.command.Text = "";
                    this.model.Command = "";
                }
                this.model.Position = Enums.Positions.Before;
            }
            else if (rb.Checked && rb.Text.Equals(Enums.GetDescription(Enums.Positions.Replace)))
            {
                // Choosing Replace always restores the block's current text and overwrites
                // whatever was typed.
                this.model.Position = Enums.Positions.Replace;
                this.command.Text = this.button.Text;
                this.model.Command = this.button.Text;
            }
            else if (rb.Checked && rb.Text.Equals(Enums.GetDescription(Enums.Positions.After)))
            {
                if (this.command != null && this.button.Text.Equals(this.command.Text))
                {
                    this.command.Text = "";
                    this.model.Command = "";
                }
                this.model.Position = Enums.Positions.After;
            }
        }

        private void ComboBoxSelection(object sender, EventArgs e)
        {
            ComboBox box = sender as ComboBox;
            object item = box.SelectedItem;
            // An entry with empty text falls back to Sequence and leaves the label unchanged.
            if (item.ToString().Equals(""))
            {
                this.toolTip.RemoveAll();
                this.RemoveWidthDivider();
                this.model.Type = Enums.Types.Sequence;
            }
            else if (item.ToString().Equals(Enums.GetDescription(Enums.Types.Sequence)))
            {
                this.commandLabel.Text = "Utasítás:";
                this.toolTip.RemoveAll();
                this.RemoveWidthDivider();
                this.model.Type = Enums.Types.Sequence;
            }
            else if (item.ToString().Equals(Enums.GetDescription(Enums.Types.If_Else)))
            {
                this.commandLabel.Text = "Feltétel:";
                this.toolTip.RemoveAll();
                this.WidthDivider();
                this.model.Type = Enums.Types.If_Else;
            }
            else if (item.ToString().Equals(Enums.GetDescription(Enums.Types.While)))
            {
                this.commandLabel.Text = "Feltétel:";
                this.toolTip.RemoveAll();
                this.RemoveWidthDivider();
                this.model.Type = Enums.Types.While;
            }
            else if (item.ToString().Equals(Enums.GetDescription(Enums.Types.For)))
            {
                this.commandLabel.Text = "Feltétel:";
                this.RemoveWidthDivider();
                this.model.Type = Enums.Types.For;
                // For is the only type that keeps a tooltip. Every other branch removes all
                // tooltips.
                this.toolTip.SetToolTip(this.command, hintText);
            }
            else if (item.ToString().Equals(Enums.GetDescription(Enums.Types.Do_While)))
            {
                this.commandLabel.Text = "Feltétel:";
                this.toolTip.RemoveAll();
                this.RemoveWidthDivider();
                this.model.Type = Enums.Types.Do_While;
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            // Every keystroke is copied into the model, so the OK check reads model.Command and
            // not the box.
            this.model.Command = box.Text;
        }

        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        public bool Inserted
        {
            get
            {
                return this.inserted;
            }
        }

        private void DefaultPositionClick(object sender, EventArgs e)
        {
            // The next MenuForm that uses the same model opens with this position checked and
            // selected.
            this.model.DefaultPosition = this.model.Position;
        }

        /// <summary>
        /// A condition is accepted if it has the form identifier = start..end, optionally followed
        /// by a signed integer step in parentheses. The start and end are each an identifier or a
        /// number. For example, "i = 1..n (2)" and "i=1..10" both pass, while "i = 1" fails.
        /// Neither pattern is anchored, so the form may appear anywhere inside the text.
        /// </summary>
        private bool CheckForCondition()
        {
            string input = this.command.Text;
            string identifierPattern = "[a-zA-Z_][a-zA-Z_0-9]*";
            string pattern = identifierPattern + "\\s*=\\s*(" + identifierPattern + "|\\d+)\\.\\.(" + identifierPattern + "|\\d+)\\s*\\([-+]?\\d+\\)";
            string pattern2 = identifierPattern + "\\s*=\\s*(" + identifierPattern + "|\\d+)\\.\\.(" + identifierPattern + "|\\d+)";

            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(input);

            Regex reg2 = new Regex(pattern2, RegexOptions.IgnoreCase);
            Match m2 = reg2.Match(input);

            if(!m.Success && !m2.Success)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Disposing components also disposes the tooltip, which belongs to that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Combo items follow the enum's declaration order and show the descriptions. Radio buttons
        /// are stacked 20 px apart from y = 20: for three positions the y values are 20, 40 and 60.
        /// The default button is checked before its handler is attached, so no CheckedChanged event
        /// fires during setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label position = new Label();
            position.Text = "Pozíció:";
            position.Location = new Point(30, 10);
            Label type = new Label();
            type.Text = "Típus:";
            this.commandLabel = new Label();
            this.commandLabel.Text = "Utasítás:";

            this.comboBox = new ComboBox();
            this.comboBox.DisplayMember = "Text";
            this.comboBox.ValueMember = "Value";
            Enums.Types[] types = (Enums.Types[])Enum.GetValues(typeof(Enums.Types));
            for (int i = 0; i < types.Length; i++)
            {
                this.comboBox.Items.Insert(i, Enums.GetDescription(types[i]));
            }
            this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            GroupBox groupBox = new GroupBox();
            groupBox.AutoSize = true;
            Point point = new Point(10, 10);
            System.Drawing.Size size = new System.Drawing.Size(100, 20);
            Enums.Positions[] positions = (Enums.Positions[])Enum.GetValues(typeof(Enums.Positions));
            for (int i = 0; i < positions.Length; i++)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.Text = Enums.GetDescription(positions[i]);
                radioButton.Location = new Point(point.X, point.Y + i * size.Height + 10);
                radioButton.Size = size;
                if (Enums.GetDescription(positions[i]).Equals(Enums.GetDescription(this.model.DefaultPosition)))
                {
                    radioButton.Checked = true;
                }
                radioButton.CheckedChanged += new System.EventHandler(RadioButton_CheckedChanged);
                groupBox.Controls.Add(radioButton);
            }
            groupBox.Location = new Point(20, 5);
            groupBox.Text = "Pozíció:";
            var defaultPosition = new Button() { Text = "Kijelölt pozíció beállítása\nalapértelmezettként" };
            defaultPosition.TextAlign = ContentAlignment.MiddleCenter;
            defaultPosition.Location = new Point(120, 25);
            defaultPosition.AutoSize = true;
            defaultPosition.Click += new EventHandler(DefaultPositionClick);
            groupBox.Controls.Add(defaultPosition);

            type.Location = new Point(30, 125);
            this.commandLabel.Location = new Point(30, 200);
            this.comboBox.SelectionChangeCommitted += new System.EventHandler(ComboBoxSelection);
            this.comboBox.Location = new Point(30, 150);

            this.command = new TextBox();
            this.command.Location = new Point(30, 230);
            this.command.Size = new Size(200, 50);
            this.command.Multiline = false;
            this.command.TextChanged += new System.EventHandler(TextBox_TextChanged);

            Button ok = new Button();
            ok.Text = "OK";
            ok.Click += new System.EventHandler(Button_Click);
            ok.Location = new Point(20, 300);

            Button cancel = new Button();
            cancel.Text = "Mégse";
            cancel.Click += new System.EventHandler(Button_Click);
            cancel.Location = new Point(100, 300);

            Button delete = new Button();
            delete.Text = "Törlés";
            delete.Click += new System.EventHandler(Button_Click);
            delete.Location = new Point(180, 300);

            this.Controls.Add(groupBox);
            this.Controls.Add(type);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.commandLabel);
            this.Controls.Add(this.command);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.Controls.Add(delete);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 400);
            this.Load += new System.EventHandler(this.Form_Load);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "MenuForm";
            this.Text = "Menü";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds a new panel and slider on each call, in place of the previous one; trackBar then
        /// points to the latest one, which OK reads. The range is 0..100 with a tick every 10 and
        /// starts at 50.
        /// </summary>
        public void WidthDivider()
        {
            this.RemoveWidthDivider();
            this.trackBarPanel = new TableLayoutPanel();
            this.trackBarPanel.ColumnCount = 1;
            this.trackBarPanel.Location = new Point(160, 130);
            this.trackBarPanel.AutoSize = true;
            Label label = new Label();
            label.Text = "Igaz/hamis ágak aránya:";
            label.AutoSize = true;
            this.trackBarPanel.Width = 200;
            this.trackBarPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.trackBarPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.trackBar = new TrackBar();
            this.trackBar.Maximum = 100;
            this.trackBar.TickFrequency = 10;
            this.trackBar.TickStyle = TickStyle.BottomRight;
            this.trackBar.Value = 50;
            this.trackBarPanel.Controls.Add(label);
            this.trackBarPanel.Controls.Add(this.trackBar);
            this.Controls.Add(this.trackBarPanel);
        }

        public void RemoveWidthDivider()
        {
            // The panel is only detached from the form and not disposed.
            this.Controls.Remove(this.trackBarPanel);
        }

        public void CreateToolTip()
        {
            // The tool tip belongs to components, so it is disposed with the form.
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            // The value is in milliseconds, so a long hint stays visible for 30 seconds.
            this.toolTip.AutoPopDelay = 30000;
        }
    }
}
