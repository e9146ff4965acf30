/*
 * Runs a Windows Forms editor for structograms. A start screen with new and load buttons gives way
 * to a menu strip and a split container whose left panel holds one StructogramButton per diagram
 * block. Edits change the StructogramModel tree or the layout state and then call PaintTree.
 * PaintTree disposes the block buttons and rebuilds them by walking the top-level chain, while
 * AddNewButton, AddSequence, AddIfElse and AddLoop recurse into branches and loop bodies, each
 * moving a running start point down by the rows a block uses. The id counter and the widthRatios
 * map are handed to FileIO on save and taken back on load, and the saved flag both tracks unsaved
 * edits and reports whether SaveStructogram completed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Structogram.Model;

namespace Structogram.View
{
    /// <summary>
    /// A program logikájáért felelős osztály. Itt van a fő struktogram rajzolősa, és programvezérlése (mentés, betöltés ...)
    /// </summary>
    public class StructogramForm : Form
    {
        /// <summary>
        /// These values are passed to StructogramButton as the button kind.
        /// </summary>
        public const int SEQUENCE = 0;
        public const int IFELSE = 1;
        public const int HEADER = 2;
        /// <summary>
        /// Root of the diagram. The root node has ID 0 and is skipped when drawing, and its Child
        /// chain holds the top-level blocks. LoadStructogram replaces the whole object.
        /// </summary>
        private StructogramModel tree;

        /// <summary>
        /// Origin passed to every PaintTree call. It is only ever set to (0, 0).
        /// </summary>
        private Tuple<float, float> start = new Tuple<float, float>(0, 0);
        
        private MenuModel menuModel;
        private MenuForm menuForm;
        private StructogramButton button;

        /// <summary>
        /// Width of the diagram column in pixels. PaintTree and Splitter_Moved keep it equal to
        /// SplitterDistance. It is reset to 300 for a new or loaded diagram, and a loaded file may
        /// supply its own value.
        /// </summary>
        private int width = 300;
        /// <summary>
        /// Node id counter: the next inserted node gets id + 1, after which id moves past every id
        /// that node takes. NewStructogram sets it to 3 after giving the first sequence ID 2, and a
        /// load sets it to Maxid + 1.
        /// </summary>
        private int id = 3;
        /// <summary>
        /// False after an edit or a new diagram. It becomes true only when SaveStructogram writes a
        /// file or a load succeeds, and the discard prompts use it to tell whether a save went
        /// through.
        /// </summary>
        private bool saved = true;
        /// <summary>
        /// Height of one row. The value 25 lasts only until the first PaintTree call, which
        /// recomputes it from the font.
        /// </summary>
        private int buttonHeight = 25;
        private string defaultFileName = "struktogram1";
        /// <summary>
        /// Maps an IfElse node ID to the share of the width, in percent, that its true branch gets.
        /// Entries are added when an IfElse is inserted, written on save, and replaced on load.
        /// </summary>
        private Dictionary<int, float> widthRatios = new Dictionary<int, float>();

        private System.ComponentModel.IContainer components = null;
        private Button newStructogramButton;
        private Button loadStructogramButton;
        private Button helpButton;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Button about;
        private SplitContainer splitContainer;
        private UserSettings settings;
        /// <summary>
        /// PaintTree recomputes this as buttonHeight + 20, so the header row is always 20 pixels
        /// taller than a block row.
        /// </summary>
        private int headerHeight = 39;
        private ContextMenu contextMenu;
        /// <summary>
        /// Fills the form and scrolls. It holds the split container once the editor is shown.
        /// </summary>
        private Panel panel = new Panel();
        /// <summary>
        /// Height of the row currently being laid out. AddSequence records the height it was given,
        /// before the top-level override, and PaintTree resets it to buttonHeight for each
        /// top-level node. AddNewButton moves down by this value after each block, so nested rows
        /// step by their stretched height.
        /// </summary>
        private float actualHeight;

        /// <summary>
        /// A struktogram küllső megjelenítésének és üzenebtadásának logikáját vezérlő osztály.
        /// </summary> 
        /// <param name="tree">Ez tartalmazza a fában tárolt elemek láncolaát.</param>
        /// <param name="menuModel"> Ez tartalmaza a menűn megjelenő adatokat.</param>
        /// <param name="settings">A felhasználó által végrehajtott beállításokat tartalmazza.</param>
        public StructogramForm(StructogramModel tree, MenuModel menuModel,UserSettings settings)
        {
            this.menuModel = menuModel;
            this.settings = settings;
            this.tree = tree;
            InitializeComponent();
            this.DoubleBuffered= true;
            FormClosing += StructogramForm_FormClosing;
            // The context menu is built here because CreateContextMenu reads tree.HasHeader, so
            // tree must already be assigned. The shared menu then exists before any button is
            // drawn.
            CreateContextMenu();
        }

        private void Left_Click()
        {
            // Highlights the clicked block while the modal MenuForm is open. MenuFormClosed
            // restores the colour.
            button.BackColor = settings.HighlightColor;
            menuForm = new MenuForm(menuModel, button, settings);
            // The handler is attached before ShowDialog, so it runs when the dialog closes. That
            // is before ShowDialog returns and before Dispose, so menuForm's flags can still be
            // read there.
            menuForm.FormClosed += MenuFormClosed;
            menuForm.ShowDialog();
            menuForm.Dispose();
        }


        void MenuFormClosed(object sender, EventArgs e)
        {
            // Runs after the modal MenuForm closes. It acts only when the dialog reports a change,
            // using the node ID stored in the clicked button's Tag and the values left in
            // menuModel.
            button.BackColor = settings.BackgroundColor;
            if (menuForm.Modified)
            {
                if (menuForm.Inserted)
                {
                    // The clicked node's ID comes from the button's Tag, and id + 1 is handed over
                    // as the new node's id.
                    tree.InsertNode((int)button.Tag, menuModel.Position, menuModel.Type, menuModel.Command, id + 1, tree);
                    // Moves id past all the ids the new node takes. For example, with id 3,
                    // inserting an IfElse passes 4 and leaves id at 6, so the next insert passes
                    // 7. A Sequence moves it by one and each loop kind by two.
                    switch (menuModel.Type)
                    {
                        case Enums.Types.Sequence:
                            id += 1;
                            break;
                        case Enums.Types.If_Else:
                            // The ratio is stored under the same value given to InsertNode.
                            // AddIfElse looks it up by node.ID, so the lookup matches when the
                            // inserted node carries that id.
                            widthRatios.Add(id + 1, menuModel.TrueFalseRatio);
                            id += 3;
                            break;
                        case Enums.Types.While:
                            id += 2;
                            break;
                        case Enums.Types.Do_While:
                            id += 2;
                            break;
                        case Enums.Types.For:
                            id += 2;
                            break;

                    }

                }
                else
                {
                    // Removes the node whose ID is in the clicked button's Tag.
                    tree.DeleteNode((int)button.Tag, tree);
                }
                // Repaints first, then marks the diagram unsaved.
                PaintTree(start);
                saved = false;
            }

           
        }


        /// <summary>
        /// Itt található parancsok, és ezen struktogramelemek létrehozása található
        /// </summary>
        private void OnSubmenuClick(object sender, EventArgs e)
        {
            ToolStripMenuItem b = sender as ToolStripMenuItem;
            // Dispatches on the clicked item's text, so each case string must equal the text given
            // to that item in SetupMenu.
            switch(b.Text)
            {
                case "Új struktogram":
                    // With unsaved changes the user is asked first. Yes saves and continues only
                    // if the save completed, No continues without saving, and Cancel does nothing.
                    if(!saved)
                        {

                            DialogResult result = MessageBox.Show("El akarja menteni a jelenlegi struktogramot mielőtt újat készít?", "", MessageBoxButtons.YesNoCancel);
                            if (result == DialogResult.Yes)
                            {
                                SaveStructogram();
                                // SaveStructogram sets saved only when its dialog returns OK, so
                                // cancelling the save dialog also cancels creating the new
                                // diagram.
                                if (saved)
                                {
                                    NewStructogram();
                                }
                            }
                            else if (result == DialogResult.No)
                            {
                                NewStructogram();
                            }
                        }
                        
                    else
                        {
                            NewStructogram();
                        }
                    break;
                case "Mentés":
                    SaveStructogram();
                    break;
                case "Exportálás JPG-ként":
                    SaveAsJpg();
                    break;
                case "Struktogram betöltése":
                    // Same three-way prompt as for a new diagram, ending in LoadStructogram
                    // instead.
                    if(!saved)
                    {
                            DialogResult result = MessageBox.Show("El akarja menteni a jelenlegi struktogramot mielőtt egy másikat megnyit?", "", MessageBoxButtons.YesNoCancel);
                            if(result == DialogResult.Yes)
                        {
                            SaveStructogram();
                            if(saved)
                            {
                                LoadStructogram();
                            }
                        }
                        else if(result == DialogResult.No)
                        {
                            LoadStructogram();
                        }
                    }
                    else
                    {
                        LoadStructogram();
                    }
                    break;
                case "Kódgenerálás":
                    CodeGeneration();
                    break;
                case "Beállítások":
                    OpenSettingsForm();
                    break;
            }
        }

        /// <summary>
        /// Új, üres struktogram létrehozása és a szerkesztő nézet felépítése
        /// </summary>
        public void NewStructogram()
        {
            try
            {
                // The root keeps ID 0 so PaintTree skips it. PaintTree treats ID 1 as the header,
                // so the first sequence gets ID 2.
                tree.ID = 0;
                tree.Label = "ROOT";
                this.id = 2;
                Sequence node = new Sequence(id);
                node.Label = "";
                tree.Child = node;
                // The next insert will pass id + 1 = 4.
                id = 3;
                // Ratios and width start over so nothing from the previous diagram is carried into
                // the new one.
                widthRatios = new Dictionary<int, float>();
                width = 300;
                // Creates a new split container, assigns it to the field and adds it to the panel.
                SetupContainer();
                // Invoke runs the delegate on the form's UI thread and waits for it. It removes
                // the start screen controls and any earlier editor.
                this.Invoke((MethodInvoker)(() =>
                {
                    this.Controls.Clear();
                    panel.Controls.Clear();
                    splitContainer.Panel1.Controls.Clear();
                }));

                // The menu strip is added after the clear so the clear does not remove it.
                SetupMenu();
                // A new diagram counts as unsaved, so leaving it triggers the save prompt even if
                // nothing was edited.
                this.saved = false;
                this.splitContainer.SplitterDistance = this.width;
                // The clear above also removed the container that SetupContainer had just added,
                // so it is added back here.
                panel.Controls.Add(splitContainer);
                this.Controls.Add(panel);
                // Rebuilds the shared context menu so its header item matches the fresh tree.
                CreateContextMenu();
                this.BackColor = Color.DarkGray;

                start = new Tuple<float, float>(0, 0); 
                PaintTree(start);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// A Struktogrtam mentésének végrehajtása, a menün történő kiválasztás a FileIO File fájlban található WriteTreeToFile metódus
        /// </summary>
        public void SaveStructogram()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = defaultFileName;
            saveFileDialog.Filter = "Text Files|*.txt";
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.Title = "Save a File";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileIO fileIO = new FileIO();
                // Writes the id counter, the ratio map and the splitter distance along with the
                // tree, so a later load can restore numbering, branch widths and column width.
                fileIO.WriteTreeToFile(tree, id, saveFileDialog.FileName, widthRatios, splitContainer.SplitterDistance);
                System.IO.FileInfo file = new System.IO.FileInfo(saveFileDialog.FileName);
                // Drops the last four characters (the extension) to get the next default name; for
                // example "diagram.txt" becomes "diagram".
                defaultFileName = file.Name.Substring(0,file.Name.Length-4);
                // Set only on OK, which is what the callers check after calling this method.
                saved = true;
            }
        }

        /// <summary>
        /// A Struktogram betöltése a szöveges fájlból a FileIO File fájban található ReadTreeFromFile metódus segítségével
        /// </summary>
        public void LoadStructogram()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Text Files (.txt)|*.txt";
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileIO fileIO = new FileIO();
                // Width is reset to 300 and passed by reference, so the file can replace it with
                // its stored splitter distance.
                width = 300;
                // Starts as the current map and is passed by reference. The map ReadTreeFromFile
                // leaves in it becomes widthRatios only if the load returns a tree.
                Dictionary<int, float> ratios = widthRatios;
                var result = fileIO.ReadTreeFromFile(openFileDialog.FileName, ref ratios, ref width);
                // A null result means the file could not be read as a tree. In that case the open
                // diagram is simply redrawn.
                if (result != null)
                {
                    // SafeFileName is the bare file name. Dropping four characters removes ".txt",
                    // as in SaveStructogram.
                    defaultFileName = openFileDialog.SafeFileName.Substring(0,openFileDialog.SafeFileName.Length - 4);
                    this.splitContainer.SplitterDistance = width;
                    tree = result;
                    // Maxid is the largest ID found in the file, so the next inserted node starts
                    // above it. A failed load keeps the open diagram's ids, ratios, width and name.
                    id = fileIO.Maxid+1;
                    widthRatios = ratios;
                    // Rebuilt before the repaint so the buttons get a header item that matches the
                    // loaded tree's header state.
                    CreateContextMenu();
                    PaintTree(start);
                    saved = true;
                }
                else
                {
                    PaintTree(start);
                }
            }
        }

        /// <summary>
        /// Bezáráskor elmenti a beállításokat, és mentetlen struktogram esetén rákérdez a mentésre.
        /// </summary> 
        private void StructogramForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written on every user close, before the prompt, even if the close is
            // then cancelled.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                FileIO.SaveSettings(settings);
                if (!saved)
                {
                    DialogResult result = MessageBox.Show("El akarja menteni a struktogramot kilépés előtt?", "", MessageBoxButtons.YesNoCancel);
                    // Yes saves and keeps the form open if the save dialog was cancelled. Cancel
                    // keeps it open, and No lets it close.
                    if (result == DialogResult.Yes)
                    {
                        SaveStructogram();
                        if (!saved)
                            {
                                e.Cancel = true;
                            }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // A close not started by the user is cancelled.
                e.Cancel = true;
            }
        }
        public void CodeGeneration()
        {
            // Writes generated code for the tree to a file the user picks. The default name is the
            // diagram name with "_kod" appended.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "C++ source file|*.cpp";
            saveFileDialog.FileName = defaultFileName + "_kod";
            saveFileDialog.DefaultExt = "cpp";
            saveFileDialog.Title = "Save a File";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The static map on Sequence starts empty for each export, so entries from an
                // earlier export are not carried into WriteCode.
                Sequence.variableType = new Dictionary<string, string>();
                FileIO fileIO = new FileIO();
                fileIO.WriteCode(tree, saveFileDialog.FileName);

            }
        }

        /// <summary>
        /// Eletrehozza a SettingsForm formot.
        /// </summary>
        public void OpenSettingsForm()
        {
            SettingsForm settingsForm = new SettingsForm(settings);
            settingsForm.FormClosed += SettingsFormClosed;
            // Modal dialog. SettingsFormClosed runs when it closes.
            settingsForm.ShowDialog();
        }

        private void SettingsFormClosed(Object sender, EventArgs e)
        {
            SettingsForm settingsForm = sender as SettingsForm;

            // Colours and fonts are applied only when buttons are created in SetupButton and
            // DrawHeader, so a repaint is needed for changed settings to show.
            if(settingsForm.Changed)
            {
                PaintTree(start); 
            }
        }

        /// <summary>
        /// Megfigyeli a lenyomott gombot, bal gomb esetén megnyitja a menüt.
        /// </summary>
        private void Button_Click(Object sender, MouseEventArgs e)
        {
            // Stores the clicked block for Left_Click and MenuFormClosed. A right click is handled
            // by the ContextMenu attached in SetupButton instead.
            button = sender as StructogramButton;

            if(e.Button == MouseButtons.Left)
            {
                Left_Click();
            }
        }
        /// <summary>
        /// Ez határozza meg a jobb gombbal lenyomott gomb érétkét. A körrtkörnyezeti menü létrehozásáéra is építz.
        /// </summary>
        private void Menu_Click(Object sender, EventArgs e)
        {
            MenuItem menuitem = sender as MenuItem;

            // Item texts here must equal those created in CreateContextMenu and DrawHeader. "Menü"
            // opens the dialog for the button stored by the last Button_Click.
            if(menuitem.Text.Equals("Menü") )
            {
                Left_Click();
            }
            else if(menuitem.Text.Equals("Fejléc hozzáadása") )
            {
                tree.AddHeader();
                // Rebuilt before PaintTree so the redrawn buttons get a menu whose header item has
                // switched to the removal text.
                CreateContextMenu();
                PaintTree(start);
                saved = false;
            }
            else if(menuitem.Text.Equals("Fejléc törlése") )
            {
                tree.RemoveHeader();
                // Rebuilt before repainting so the header item switches back to the add text.
                CreateContextMenu();
                PaintTree(start);
                saved = false;
            }
        }

        private void Header_Click(Object sender, MouseEventArgs e)
        {

            if(e.Button == MouseButtons.Left)
            {
                // Builds a small rename dialog at run time, prefilled with the root's Label, which
                // DrawHeader shows as the header text.
                Form form = new Form();
                Label label = new Label();
                TextBox textBox = new TextBox();
                Button okButton = new Button(); 
                Button cancelButton = new Button();

                form.Text = "Fejléc tartalma";
                textBox.Text = tree.Label;
                okButton.Text = "OK";
                cancelButton.Text = "Mégsem";
                // Each button closes the modal form with its DialogResult. AcceptButton and
                // CancelButton below bind them to Enter and Esc.
                okButton.DialogResult = DialogResult.OK;
                cancelButton.DialogResult = DialogResult.Cancel;

                ToolTip toolTip = new ToolTip();
                toolTip.AutoPopDelay = 30000;

                label.SetBounds(9, 20, 372, 13);
                textBox.SetBounds(12, 36, 372, 20);
                toolTip.SetToolTip(textBox, settings.HeaderHelp);
                okButton.SetBounds(228, 72, 75, 23);
                cancelButton.SetBounds(309, 72, 75, 23);


                label.AutoSize = true;
                textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
                okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

                form.ClientSize = new Size(396, 107);
                form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
                // Keeps the dialog at least 300 pixels wide, or wider if the label reaches
                // further.
                form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;

                DialogResult dialogResult = form.ShowDialog();
                if(dialogResult == DialogResult.OK)
                {
                    // Only OK changes the label. The header text is redrawn from tree.Label, so
                    // the new text shows after the repaint.
                    tree.Label = textBox.Text;
                    CreateContextMenu();
                    PaintTree(start);
                    saved = false;
                }
                // The dialog and its tooltip are disposed on both outcomes.
                toolTip.Dispose();
                form.Dispose();
            }
        }

        /// <summary>
        /// A kezdőoldalon, az "<b>Új Strutkogram</b>" elemre történő kattíntás hatására új struktogram jön létre. 
        /// </summary>
        private void NewStructogramButton_Click(object sender, EventArgs e)
        {
            NewStructogram();
        }

        /// <summary>
        /// A "Load Structogram" elemre történő kklikk hatására, egy ablak jelenik meg amely arra szólít fel, hogy
        /// válasszon struktogramot, amit szeretne megnyitni. 
        /// </summary> 
        private void LoadStructogramButton_Click(object sender, EventArgs e)
        {
            // Cleared first so that saved being true after LoadStructogram shows that a file was
            // actually loaded.
            saved = false;
            // The container must exist before LoadStructogram sets SplitterDistance and PaintTree
            // draws into Panel1.
            SetupContainer();
            LoadStructogram();
            if (saved)
            {
                // The start screen is replaced only after a successful load. Otherwise it stays as
                // it is.
                this.Invoke((MethodInvoker)(() =>
                {
                    this.Controls.Clear();
                }));
                SetupMenu();
                PaintTree(start);
                panel.Controls.Add(splitContainer);
                this.Controls.Add(panel);
                this.BackColor = Color.DarkGray;
                CreateContextMenu();
            }
            // Left true in either outcome, so a cancelled or failed load does not count as an
            // unsaved change.
            saved = true;
        }

        /// <summary>
        /// Súgó ablakának megnyitása, ha a felhasználó úgy döntött, hogy erre a menün található súgó gombra kattít. 
        /// </summary> 
        private void Help_Click(object sender, EventArgs e)
        {
            MessageBox.Show(settings.Help, "Súgó");
        }

        /// <summary>
        /// A struktogram exportálása JPG képként.
        /// </summary>
        public void SaveAsJpg()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Images (.jpg)|*.jpg";
            saveFileDialog.DefaultExt = "jpg";
            saveFileDialog.Title = "Save a File";
            saveFileDialog.ShowDialog();
            if (saveFileDialog.FileName != "")
            {
                // The image covers the diagram column, using the width kept in sync with the
                // splitter and Panel1's full height.
                Bitmap bitmap = new Bitmap(width,splitContainer.Panel1.Height);
                splitContainer.Panel1.DrawToBitmap(bitmap, new Rectangle(0, 0, width, splitContainer.Panel1.Height));
                // Mono's DrawToBitmap paints only the panel itself, so each block is drawn at its
                // own bounds as well.
                foreach (Control control in splitContainer.Panel1.Controls)
                {
                    control.DrawToBitmap(bitmap, control.Bounds);
                }
                // The bitmap is written as JPEG to the chosen path and then disposed.
                bitmap.Save(saveFileDialog.FileName,System.Drawing.Imaging.ImageFormat.Jpeg);
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Az elválasztó mozgatásakor a struktogram újrarajzolása az új szélességgel.
        /// </summary>
        private void Splitter_Moved(object sender, SplitterEventArgs e)
        {
            // The whole diagram is rebuilt at the new width, so every block and branch is resized
            // to match.
            width = splitContainer.SplitterDistance;
            PaintTree(start);
        }
        /// <summary>
        /// Ablakméretezéskor a tároló szélességének igazítása.
        /// </summary>
        private void StructogramForm_Resize(object sender, EventArgs e)
        {
            // The container is null on the start screen until SetupContainer first runs.
            if(splitContainer != null)
                splitContainer.Width = this.Width;
        }


        /// <summary>
        /// Felhasznált források kezelése
        /// </summary>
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
        /// Builds only the start screen. The editor controls are created later by SetupContainer
        /// and SetupMenu. Both images are loaded from paths relative to the working directory, and
        /// Image.FromFile throws if a file is missing.
        /// </summary>
        private void InitializeComponent()
        {
            this.newStructogramButton = new System.Windows.Forms.Button();
            this.loadStructogramButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.about = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // newStructogramButton
            // 
            this.newStructogramButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newStructogramButton.Location = new System.Drawing.Point(56, 42);
            this.newStructogramButton.Name = "newStructogramButton";
            this.newStructogramButton.Size = new System.Drawing.Size(172, 33);
            this.newStructogramButton.TabIndex = 0;
            this.newStructogramButton.Text = "Új Struktogram";
            this.newStructogramButton.UseVisualStyleBackColor = true;
            this.newStructogramButton.Click += new System.EventHandler(this.NewStructogramButton_Click);
            this.newStructogramButton.BackColor = System.Drawing.Color.NavajoWhite;
            this.newStructogramButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.newStructogramButton.FlatAppearance.BorderSize = 1;
            // 
            // loadStructogramButton
            // 
            this.loadStructogramButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadStructogramButton.Location = new System.Drawing.Point(56, 122);
            this.loadStructogramButton.Name = "loadStructogramButton";
            this.loadStructogramButton.Size = new System.Drawing.Size(190, 35);
            this.loadStructogramButton.TabIndex = 1;
            this.loadStructogramButton.Text = "Struktogram betöltése";
            this.loadStructogramButton.UseVisualStyleBackColor = true;
            this.loadStructogramButton.Click += new System.EventHandler(this.LoadStructogramButton_Click);
            this.loadStructogramButton.BackColor = System.Drawing.Color.NavajoWhite;
            this.loadStructogramButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loadStructogramButton.FlatAppearance.BorderSize = 2;
            // 
            // pictureBox1
            //
            Image im = Image.FromFile("Images/kezdokep.jpg");
            this.pictureBox1.Location = new System.Drawing.Point(450, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 400);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Image =im; 
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            //
            // pictureBox2
            //
            Image im2 = Image.FromFile("Images/kezdokep2.png"); 
            this.pictureBox2.Location = new System.Drawing.Point(300, 250);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(im2.Width, im2.Height);
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.BackgroundImage = im2;
            this.pictureBox2.BorderStyle = BorderStyle.FixedSingle;

            //
            // StructogramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Resize += new System.EventHandler(this.StructogramForm_Resize);
            this.Controls.Add(pictureBox2);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.newStructogramButton);
            this.Controls.Add(this.loadStructogramButton);
            this.DoubleBuffered = true;
            MaximizeBox = true;
            this.Name = "StructogramForm";
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Structogram";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void SetupContainer()
        {
            panel.Dock = DockStyle.Fill;
            // The scroll settings are changed while AutoScroll is off and then switched back on.
            panel.HorizontalScroll.Maximum = 0;
            panel.AutoScroll = false;
            panel.VerticalScroll.Visible = false;
            panel.AutoScroll = true;
            // Each call creates a new container and replaces the field, so later drawing goes into
            // the newest one.
            this.splitContainer = new SplitContainer();
            this.splitContainer.Orientation = Orientation.Vertical;
            this.splitContainer.Width = this.Width;
            this.splitContainer.SplitterDistance = this.width;
            // Placed 30 pixels down, leaving room for the menu strip docked at the top.
            this.splitContainer.Location = new Point(0, 30);
            this.splitContainer.BackColor = Color.DarkGray;
            // Moving the splitter resizes the diagram through Splitter_Moved.
            this.splitContainer.SplitterMoved += Splitter_Moved;
            this.splitContainer.Margin = new Padding(0);
            this.splitContainer.BorderStyle = BorderStyle.None;
            this.splitContainer.SplitterWidth = 2;
            panel.Controls.Add(splitContainer);
        }

        /// <summary>
        /// Egy szekvencia elem gombjának létrehozása. 
        /// </summary> 
        /// <param name="node">A kirajzolandó struktogram elem.</param> 
        /// <param name="inIf">Az elágazásokba ágyazás mélysége.</param> 
        /// <param name="height">Itt határozzuk meg a struktogram téglalapjainak magasságát.</param> 
        /// <param name="buttonWidth">Itt határozzuk meg a téglalapok szélességét.</param> 
        /// <param name="startPoint">Ez adja meg a koordinátákat, hogy a fa elemeit honnan rajzolja ki a struktogram.</param>
        public void AddSequence(StructogramModel node, int inIf, float height, float buttonWidth, Tuple<float, float> startPoint)
        {

            // Recorded before the top-level override below, so AddNewButton steps down by the
            // stretched height a branch passed in.
            this.actualHeight = height;

            // A depth of 0 means a top-level block, which always gets one row height. Inside
            // branches the caller's stretched height is kept.
            if (inIf == 0)
            {
                height = this.buttonHeight;
            }

            float width = buttonWidth;


            StructogramButton button = new StructogramButton(1, 1, 1, 1, SEQUENCE, Enums.Types.Sequence);
            SetupButton(button, width, height, true, startPoint);
            // The node's ID goes into Tag, where MenuFormClosed reads it back as an int.
            button.Tag = node.ID;
            button.Text = node.Label;
            if(settings.Hint)
            {
                CreateHint(button, node);
            }
        }

        /// <summary>
        /// Egy ciklus elem és a ciklusmag kirajzolása. 
        /// </summary>
        public void AddLoop(StructogramModel node, int inIf, float height, float buttonWidth, Tuple<float, float> startPoint)
        {

            // Draws a loop as three parts: the main block with the label, a non-clickable bar one
            // row height wide on the left, and the body shifted right by that bar width.
            if (inIf == 0)
            {
                height = this.buttonHeight;
            }

            float width = buttonWidth;

            StructogramButton button = null, main = null;
            int childDepth2 = 0;


            // For a DoWhile, the body goes on top and the main block below it, with the bar beside
            // the body.
            if (node.GetType() == typeof(DoWhile))
            {
                main = new StructogramButton(0, 1, 1, 1, SEQUENCE, Enums.Types.Do_While);

                button = new StructogramButton(1, 1, 0, 1, SEQUENCE, Enums.Types.Sequence);

                // The body is drawn first, at the loop's own y, so its depth can then be measured
                // to place the main block.
                AddNewButton(((Loop)node).Child2,inIf,height,buttonWidth - buttonHeight,new Tuple<float,float>(startPoint.Item1 + buttonHeight,startPoint.Item2));

                if (((Loop)node).Child2 != null)
                {
                    ((Loop)node).Child2.TreeDepth(((Loop)node).Child2, ref childDepth2);
                }

                // For example, with a height of 33 and a body two rows deep, the main block starts
                // 66 pixels lower and the bar is 33 by 66 pixels at the loop's origin.
                SetupButton(main, width, height, true, new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childDepth2 * height));
                SetupButton(button, buttonHeight, childDepth2 * height, false, new Tuple<float, float>(startPoint.Item1, startPoint.Item2));
            }
            else
            {

                if(node.GetType() == typeof(While))
                {
                    main = new StructogramButton(1, 1, 0, 1, SEQUENCE, Enums.Types.While);
                }
                else
                {
                    main = new StructogramButton(1, 1, 0, 1, SEQUENCE, Enums.Types.For);
                }

                // For While and For, the main block is on top, and the body and bar start one row
                // below it.
                SetupButton(main, width, height, true, startPoint);

                button = new StructogramButton(0, 1, 1, 1, SEQUENCE, Enums.Types.Sequence);

                AddNewButton(((Loop)node).Child2,inIf,height,buttonWidth - buttonHeight,new Tuple<float,float>(startPoint.Item1 + buttonHeight,startPoint.Item2 + height));

                if (((Loop)node).Child2 != null)
                {
                    ((Loop)node).Child2.TreeDepth(((Loop)node).Child2, ref childDepth2);
                }

                // The bar spans the body's rows, so its height is the body depth times the row
                // height.
                SetupButton(button, buttonHeight, childDepth2 * height, false, new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + height));

            }

            // Only the main block gets the label, ID and hint. The bar has none, and the body
            // blocks get their own through AddNewButton.
            main.Text = node.Label;
            main.Tag = node.ID;

            if(settings.Hint)
            {
                CreateHint(main, node);

            }

        }

        /// <summary>
        /// Egy elágazás elem és a két ágának kirajzolása. 
        /// </summary>
        public void AddIfElse(StructogramModel node, int inIf, float height, float buttonWidth, Tuple<float, float> startPoint)
        {
            if (inIf == 0)
            {
                height = this.buttonHeight;
            }

            float width = buttonWidth;

            // Children receive a depth above 0, so AddSequence and AddLoop keep the branch heights
            // passed to them instead of forcing one row.
            inIf += 1;

            StructogramButton button = new StructogramButton(1, 1, 1, 1, IFELSE, Enums.Types.If_Else);
            SetupButton(button, width, height, true, startPoint);
            button.Text = node.Label;
            button.Tag = node.ID;
            if(settings.Hint)
            {
                CreateHint(button, node);
            }
            int childTrueDepth = 0;
            int childFalseDepth = 0;

            node.TreeDepth(((IfElse)node).ChildTrue, ref childTrueDepth);

            node.TreeDepth(((IfElse)node).ChildFalse, ref childFalseDepth);

            float leftHeight = height;
            float rightHeight = height;

            // The shallower branch's rows are stretched so both branches end at the same bottom.
            // For example, a height of 30 with a true depth of 3 and a false depth of 1 gives
            // rightHeight = 3 * 30 / 1 = 90, so one false row matches three true rows.
            if (childTrueDepth > childFalseDepth)
            {
                rightHeight = (childTrueDepth * height) / childFalseDepth;
            }
            else if (childFalseDepth > childTrueDepth)
            {
                leftHeight = (childFalseDepth * height) / childTrueDepth;
            }
            // The true branch is drawn on the left and the false branch on the right.
            
            float ratio = 0;
            float leftWidth;
            // Finds this node's ratio. With no entry, ratio stays 0, which gives the true branch
            // zero width.
            foreach (var item in widthRatios)
            {
                if (item.Key == node.ID)
                {
                    ratio = item.Value;
                }
            }

            button.TrueFalseRatio = ratio;

            // The true branch takes ratio percent of the width and the false branch takes the
            // rest. With 300 and 60 that is 180 and 120, and the false branch starts at x + 180.
            leftWidth = buttonWidth * ratio / 100;


            AddNewButton(((IfElse)node).ChildTrue, inIf, leftHeight, leftWidth, new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + height));
            // The left width is truncated only for the false branch's width. For example, a width
            // of 301 at 60 percent gives a left width of 180.6, so the false branch is 121 wide
            // and starts at x + 180.6.
            AddNewButton(((IfElse)node).ChildFalse, inIf, rightHeight, buttonWidth - (int)(leftWidth), new Tuple<float, float>(startPoint.Item1 + leftWidth, startPoint.Item2 + height));

        }


        /// <summary>
        /// Ez végzi a gombok beállítását, méretét, helyzetét és karakter elrendezését.
        /// </summary>
        public void SetupButton(StructogramButton button, float width, float height, Boolean clickable, Tuple<float, float> startPoint)
        {

            button.Margin = new Padding(0);
            // Floats from the ratio and stretch arithmetic are rounded to whole pixels here.
            button.Height = (int)Math.Round(height);
            button.Width = (int)Math.Round(width);
            button.Padding = new Padding(0);
            button.BackColor = settings.BackgroundColor;
            button.Font = settings.FontType;
            button.ForeColor = settings.FontColor;
            button.Location = Point.Round(new PointF(startPoint.Item1, startPoint.Item2));
            // Added to the diagram panel, so the next PaintTree disposes it with the rest.
            this.splitContainer.Panel1.Controls.Add(button);

            // Only clickable buttons get the click handler and the shared context menu. Loop bars
            // are created with clickable set to false.
            if (clickable)
            {
                button.MouseClick += Button_Click;
                button.ContextMenu = contextMenu;
            }

        }

        /// <summary>
        /// Egy elemlánc gombjainak kirajzolása.<param name="node">A lánc első eleme.</param> 
        /// <param name="inIf">Az elágazásokba ágyazás mélysége.</param> <param name="height">A megjelenítendő téglalap magassága.</param> <param name="childWidth">A megjelenítendő téglalap szélessége.</param> <param name="startPoint">A struktogram téglalapjainek megrajzolására használt koordináták.</param> 
        /// </summary> 
        public void AddNewButton(StructogramModel node, int inIf, float height, float childWidth, Tuple<float, float> startPoint)
        {
            // Walks one chain through Child, drawing each block and moving the start point below
            // it. A node whose type matches none of the checks is passed over without drawing or
            // moving down.
            for (; node != null; node = node.Child)
            {

                if (node.GetType() == typeof(IfElse))
                {
                    AddIfElse(node, inIf, height, childWidth, startPoint);
                    int childTrueDepth = 0;
                    int childFalseDepth = 0;

                    node.TreeDepth(((IfElse)node).ChildTrue, ref childTrueDepth);

                    node.TreeDepth(((IfElse)node).ChildFalse, ref childFalseDepth);

                    if (childTrueDepth > childFalseDepth)
                    {
                        // Moves down past the deeper branch plus the condition row, using the row
                        // height last recorded by AddSequence.
                        startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childTrueDepth * actualHeight + actualHeight);
                    }
                    else
                    {
                        startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childFalseDepth * actualHeight + actualHeight);
                    }

                }
                else if (node.GetType() == typeof(Sequence))
                {
                    AddSequence(node, inIf, height, childWidth, startPoint);
                    startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + actualHeight);
                }
                else if (node.GetType().BaseType == typeof(Loop))
                {
                    AddLoop(node, inIf, height, childWidth, startPoint);
                    int childDepth = 0;

                    node.TreeDepth(((Loop)node).Child2, ref childDepth);

                    // Moves down by the body rows plus the condition row.
                    startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childDepth * actualHeight + actualHeight);
                }
            }

        }
        /// <summary>
        /// Paints the tree.
        /// </summary>
        public void PaintTree(Tuple<float, float> startPoint)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // A scratch bitmap supplies a Graphics object to measure the font before any
                // control exists.
                SizeF size = graphics.MeasureString("A", settings.FontType);
                // For example, if "A" measures 18 pixels high, rows are 33 and the header is 53.
                buttonHeight = (int)size.Height + 15;
                headerHeight = buttonHeight + 20;
            }

            // The container is sized to the tree's depth in rows, plus the header row when there
            // is one.
            int depth = 0;
            if(tree.HasHeader())
            {
                tree.TreeDepth(tree.Child, ref depth);
                this.splitContainer.Height = (depth) * buttonHeight + headerHeight;
            }
            else
            {
                tree.TreeDepth(tree.Child, ref depth);
                this.splitContainer.Height = (depth) * buttonHeight;
            }
            // Picks up the current splitter position so every block uses the column width.
            this.width = this.splitContainer.SplitterDistance;
            // The rebuild runs on the UI thread. Layout is suspended and the container hidden so
            // the many control changes do not redraw one by one.
            this.Invoke(
                (MethodInvoker)(() => {
                    this.SuspendLayout();
                    // The old buttons are disposed, not only removed, so their handles are freed.
                    while (this.splitContainer.Panel1.Controls.Count > 0) this.splitContainer.Panel1.Controls[0].Dispose();
                    this.splitContainer.Visible = false;

                    // Walks the top-level chain, drawing each block and moving the start point
                    // down by the rows it used.
                    for (StructogramModel node = tree; node != null; node = node.Child)
                    {
                        // Reset for each top-level node so nested stretch heights do not leak into
                        // the next one.
                        this.actualHeight = this.buttonHeight;
                        if (node.ID == 0)
                        {
                            node = node.Child;
                            //Skip ROOT, mert ezzel nem foglalkozunk
                        }
                        // A node with ID 1 is drawn as the centred header rather than as a block.
                        if (node.ID == 1)
                        {
                            //Extra gomb a legtetején, amit a ROOT-ból konvertáltunk
                            DrawHeader(startPoint);
                            startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + headerHeight);
                        }
                        else if (node.GetType() == typeof(Sequence))
                        {
                            AddSequence(node, 0, this.buttonHeight, this.width, startPoint);
                            startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + this.buttonHeight);
                        }
                        else if (node.GetType() == typeof(IfElse))
                        {
                            // Top-level calls pass a depth of 0 and the full column width.
                            AddIfElse(node, 0, buttonHeight, width, startPoint);
                            int childTrueDepth = 0;
                            int childFalseDepth = 0;

                            node.TreeDepth(((IfElse)node).ChildTrue, ref childTrueDepth);

                            node.TreeDepth(((IfElse)node).ChildFalse, ref childFalseDepth);

                            // Moves past the deeper branch plus the condition row. When both
                            // branches are equal, the false depth is used, which is the same.
                            if (childTrueDepth > childFalseDepth)
                            {
                                startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childTrueDepth * this.buttonHeight + this.buttonHeight);
                            }
                            else
                            {
                                startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childFalseDepth * this.buttonHeight + this.buttonHeight);
                            }

                        }
                        else if (node.GetType().BaseType == typeof(Loop))
                        {
                            AddLoop(node, 0, this.buttonHeight, this.width, startPoint);
                            int childDepth = 0;

                            node.TreeDepth(((Loop)node).Child2, ref childDepth);

                            startPoint = new Tuple<float, float>(startPoint.Item1, startPoint.Item2 + childDepth * this.buttonHeight + this.buttonHeight);
                        }
                    }
                    this.splitContainer.Visible = true;
                    // The height is applied again after the rebuild, with the same depth computed
                    // before it.
                    if (tree.HasHeader())
                    {
                        this.splitContainer.Height = (depth) * buttonHeight + headerHeight;
                    }
                    else
                    {
                        this.splitContainer.Height = (depth) * buttonHeight;
                    }

                    this.ResumeLayout();
                }

            ));
        }

        /// <summary>
        /// A menürendszer felépítése
        /// </summary>
        public void SetupMenu()
        {
            // Builds the editor's menu strip. Every item's Text must match a case in
            // OnSubmenuClick, which dispatches on it.
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("Fájl");
            ToolStripMenuItem options = new ToolStripMenuItem("Beállítások");
            ToolStripMenuItem code = new ToolStripMenuItem("Kódgenerálás");
            ToolStripMenuItem newStr = new ToolStripMenuItem("Új struktogram");
            ToolStripMenuItem save = new ToolStripMenuItem("Mentés");
            ToolStripMenuItem export = new ToolStripMenuItem("Exportálás JPG-ként");
            ToolStripMenuItem load = new ToolStripMenuItem("Struktogram betöltése");
            ToolStripMenuItem codeOption = new ToolStripMenuItem("Kódgenerálás");
            ToolStripMenuItem settings = new ToolStripMenuItem("Beállítások");
            ToolStripMenuItem help = new ToolStripMenuItem("Súgó");
            ToolStripMenuItem help2 = new ToolStripMenuItem("Súgó");

            file.DropDownItems.Add(newStr);
            file.DropDownItems.Add(save);
            file.DropDownItems.Add(export);
            file.DropDownItems.Add(load);
            file.DropDownItems.Add(help);
            options.DropDownItems.Add(settings);
            code.DropDownItems.Add(codeOption);
            help.DropDownItems.Add(help2);

            // The file, settings and code items share OnSubmenuClick. Only the inner help item
            // opens the help text.
            newStr.Click += new EventHandler(OnSubmenuClick);
            save.Click += new EventHandler(OnSubmenuClick);
            export.Click += new EventHandler(OnSubmenuClick);
            load.Click += new EventHandler(OnSubmenuClick);
            codeOption.Click += new EventHandler(OnSubmenuClick);
            settings.Click += new EventHandler(OnSubmenuClick);
            help2.Click += new EventHandler(Help_Click);
            

            menu.Items.Add(file);
            menu.Items.Add(options);
            menu.Items.Add(code);
            menu.Items.Add(help);

            menu.Dock = DockStyle.Top;
            this.MainMenuStrip = menu;

            this.Controls.Add(menu);

        }
        public void CreateContextMenu()
        {
            // Creates a new menu each call. Buttons keep the menu they got when drawn, so callers
            // rebuild it before repainting.
            contextMenu = new ContextMenu();
            MenuItem header;

            // The header item offers removal when a header exists and adding when it does not, and
            // Menu_Click reads back this text.
            if (tree.HasHeader())
            {
                header = new MenuItem("Fejléc törlése");
            }
            else
            {
                header = new MenuItem("Fejléc hozzáadása");
            }
            MenuItem menu = new MenuItem("Menü");
            header.Click += new EventHandler(Menu_Click);
            menu.Click += new EventHandler(Menu_Click);

            contextMenu.MenuItems.Add(header);
            contextMenu.MenuItems.Add(menu);
        }

        /// <summary>
        /// Draws the header as its own button. It is sized to its text and centred in the column
        /// when it is narrower.
        /// </summary>
        public void DrawHeader(Tuple<float,float> startPoint)
        {
            StructogramButton header = new StructogramButton(1, 1, 1, 1, HEADER, Enums.Types.Sequence);
            header.Margin = new Padding(0);
            header.Text = tree.Label;
            header.Font = settings.FontType;
            // A non-empty label sets the width to the text width plus 30. An empty or null label
            // gives a fixed width of 200.
            if(header.Text != null && !(header.Text.Equals("")))
            {
                using (var bitmap = new Bitmap(1, 1))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    SizeF size1 = graphics.MeasureString(header.Text, header.Font);
                    header.Width = (int)size1.Width + 30;
                    header.Height = headerHeight;
                }
            }
            else
            {
                header.Width = 200;
                header.Height = headerHeight;
            }
            // Centred when narrower than the column. For example, a column of 300 and a header of
            // 120 give x = 90. A wider header is placed at the start point.
            if(header.Width < width)
            {
                header.Location = Point.Round(new PointF((width - header.Width)/2, startPoint.Item2));
            }
            else
            {
                header.Location = Point.Round(new PointF(startPoint.Item1, startPoint.Item2));
            }
            header.Padding = new Padding(0);
            header.BackColor = settings.BackgroundColor;
            header.DrawColor = settings.BackgroundColor;
            header.ForeColor = settings.FontColor;

            // A left click opens the rename dialog in Header_Click instead of the block menu.
            header.MouseClick += Header_Click;
            if(settings.Hint)
            {
                CreateHint(header, tree);
            }

            // The header gets its own context menu holding only the header item, with no "Menü"
            // entry.
            ContextMenu headerContextMenu = new ContextMenu();
            MenuItem headerMenu;

            if (tree.HasHeader())
            {
                headerMenu = new MenuItem("Fejléc törlése");
            }
            else
            {
                headerMenu = new MenuItem("Fejléc hozzáadása");
            }
            headerMenu.Click += new EventHandler(Menu_Click);
            headerContextMenu.MenuItems.Add(headerMenu);
            header.ContextMenu = headerContextMenu;
            // Added to the same panel as the blocks, so the next PaintTree disposes it too.
            this.splitContainer.Panel1.Controls.Add(header);

        }


        /// <summary>
        /// Súgó buborék létrehozása a gombhoz
        /// </summary> <param name="button">Gyermek elem regisztrálása. Ezt tartalmazza a "button" paraméter, amely a kiválasztott 
        /// elem azonosítására szolgál. Ez egy StructogramButton típusú elem. </param> <param name="node">node típusú elem a 
        /// fából kiszerkesztett struktogram elem eldöntésében segít. </param>
        public void CreateHint(StructogramButton button, StructogramModel node)
        {
            // Builds the tooltip text. It starts with the part for the block kind, then always
            // appends the help text for adding or removing the header.
            string tooltip = "";
            string header = "";

            if(tree.HasHeader())
            {
                header = settings.RemoveHeaderHelp;
            }
            else
            {
                header = settings.AddHeaderHelp;
            }
            // For nodes are checked first, so they get ForHelp even on a header button. Buttons
            // whose Type equals HEADER get HeaderHelp, and all others get the left-click help.
            if(node.GetType() == typeof(For))
            {
                tooltip += settings.ForHelp;
            }
            else if(button.Type == HEADER)
            {
                tooltip += settings.HeaderHelp;
            }
            else
            {
                tooltip += settings.LeftClickHelp;
            }


            ToolTip tip = new ToolTip();
            tip.AutoPopDelay = 30000;
            // Shown even when the form is not active, and kept visible for up to 30 seconds.
            tip.ShowAlways = true;
            tip.SetToolTip(button, tooltip + header);
            // The tip goes with its button, which the next repaint disposes.
            button.Disposed += delegate { tip.Dispose(); };
        }

        /// <summary>
        /// Exposes the node id counter described at its field.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
