/*
 * Exercises FileIO through temporary files: diagrams are saved and loaded back, C++ code is
 * generated from trees built by the ModelTests helpers, and user settings go through config.xml.
 * Saved and loaded trees are compared by flattening both into lists of id;type;label strings in
 * visiting order. Each test works in its own randomly named temp directory, so files from
 * different runs do not meet.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Structogram.Model;
using Xunit;

namespace Structogram.Tests
{
    public class FileIOTests
    {
        /// <summary>
        /// Creates a fresh, uniquely named directory and returns a path inside it; the file itself
        /// is not created.
        /// </summary>
        private static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Two trees compare equal only if they visit the same ids, class names and labels in the
        /// same order, so this checks both shape and content.
        /// </summary>
        private static List<string> Nodes(StructogramModel tree)
        {
            List<string> nodes = new List<string>();
            tree.IterateThroughTree(tree, n => { nodes.Add(n.ID + ";" + n.GetType().Name + ";" + n.Label); return ""; });
            return nodes;
        }

        [Fact]
        public void SavedDiagramLoadsBackWithIdsWidthAndRatios()
        {
            StructogramModel tree = ModelTests.AllTypesTree();
            ModelTests.Find(tree, 4).Label = "a := 1; b := 2";
            string fname = TempFile("d.txt");
            // The file gets 13 as the highest id, one ratio (60 for node 5) and width 350.
            new FileIO().WriteTreeToFile(tree, 13, fname, new Dictionary<int, float> { { 5, 60 } }, 350);

            FileIO fileIO = new FileIO();
            // The ratios and width are passed by ref and overwritten by the reader: the null map
            // becomes a dictionary, and the width of 300 is replaced by the 350 stored in the
            // file.
            Dictionary<int, float> ratios = null;
            int width = 300;
            StructogramModel read = fileIO.ReadTreeFromFile(fname, ref ratios, ref width);

            Assert.Equal(13, fileIO.Maxid);
            Assert.Equal(350, width);
            Assert.Equal(60, ratios[5]);
            Assert.Single(ratios);
            // No header was added before saving, so the loaded root has none.
            Assert.False(read.HasHeader());
            Assert.Equal(Nodes(tree), Nodes(read));

            // The second round saves a header whose label is a function signature, together with
            // an empty ratio map. The map read back is empty, replacing the one loaded before.
            tree.AddHeader();
            tree.Label = "int f(int n)";
            new FileIO().WriteTreeToFile(tree, 13, fname, new Dictionary<int, float>(), 300);
            read = new FileIO().ReadTreeFromFile(fname, ref ratios, ref width);
            Assert.True(read.HasHeader());
            Assert.Equal(Nodes(tree), Nodes(read));
            Assert.Empty(ratios);

            // A fractional ratio survives a culture with a decimal comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The culture is restored in finally, so a failing write or read cannot leave later
            // tests running under hu-HU.
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("hu-HU");
                new FileIO().WriteTreeToFile(tree, 13, fname, new Dictionary<int, float> { { 5, 62.5f } }, 300);
                read = new FileIO().ReadTreeFromFile(fname, ref ratios, ref width);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(62.5f, ratios[5]);
        }

        [Fact]
        public void WriteCodeGeneratesCppForEveryBlockTypeUnderTheHeader()
        {
            // The ids come from AllTypesTree: 4 is a sequence, 5 an if-else with branches 6 and 7,
            // 8 a while with body 9, 10 a do-while with body 11, and 12 a for with body 13. Node
            // 10 is the do-while itself, so its condition "x = 0" must come out as x == 0.
            StructogramModel tree = ModelTests.AllTypesTree();
            tree.AddHeader();
            tree.Label = "int f(int n)";
            ModelTests.Find(tree, 6).Label = "n := 2";
            ModelTests.Find(tree, 9).Label = "a := a + 1";
            ModelTests.Find(tree, 11).Label = "b := 2.5";
            ModelTests.Find(tree, 10).Label = "x = 0";
            string fname = TempFile("d_kod.cpp");

            new FileIO().WriteCode(tree, fname);

            // Removing \r makes the comparison independent of the line ending the writer uses, and
            // TrimEnd drops the final newline so the last element is "}".
            string[] lines = File.ReadAllText(fname).Replace("\r", "").TrimEnd().Split('\n');
            // The first line is a comment and only its prefix is checked; the rest is the header
            // signature with " {", the body indented two spaces per level, and ";" for every empty
            // block.
            Assert.StartsWith("//", lines[0]);
            Assert.Equal(new[]
            {
                "int f(int n) {",
                "  int a = 1;",
                "  if (a == 1)", "  {", "    n = 2;", "  }", "  else", "  {", "    ;", "  }",
                "  while (i < 10)", "  {", "    a = a + 1;", "  }",
                "  do", "  {", "    float b = 2.5;", "  } while (x == 0);",
                "  for (int j = 1; j <= 3; j = j + 1)", "  {", "    ;", "  }",
                "}"
            }, lines.Skip(1));
        }

        [Fact]
        public void WriteCodeWithoutHeaderUsesMainAndForgetsEarlierTypes()
        {
            // With no header the code goes into int main().
            StructogramModel tree = ModelTests.NewTree();
            tree.Child.Label = "s := \"árvíztűrő\"";
            string fname = TempFile("m_kod.cpp");

            // Writing twice must overwrite the file rather than append. It must also start from an
            // empty type table, or the second run would print "s = ..." without a type.
            new FileIO().WriteCode(tree, fname);
            new FileIO().WriteCode(tree, fname);

            string[] lines = File.ReadAllText(fname).Replace("\r", "").TrimEnd().Split('\n');
            Assert.Equal("int main() {", lines[1]);
            // The accented letters in the literal come out as plain ones.
            Assert.Equal("  string s = \"arvizturo\";", lines[2]);
            Assert.Equal("}", lines[3]);
        }

        [Fact]
        public void SettingsAreSavedToConfigXmlAndReadBack()
        {
            // The settings file is read and written relative to the working directory, so the test
            // switches into its own temp directory.
            string dir = Path.GetDirectoryName(TempFile("config.xml"));
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                UserSettings settings = new UserSettings();
                settings.Hint = false;
                settings.FontType = new Font(FontFamily.GenericSansSerif, 14f);
                settings.FontColor = Color.Red;
                settings.BackgroundColor = Color.Yellow;
                settings.HighlightColor = Color.Green;
                FileIO.SaveSettings(settings);

                UserSettings read = new UserSettings();
                FileIO.LoadSettings(ref read);
                Assert.False(read.Hint);
                // The font is compared through FontString, with its size checked separately.
                Assert.Equal(settings.FontString, read.FontString);
                Assert.Equal(14f, read.FontType.Size);
                // Colors are compared with ToArgb because Color equality also compares the name,
                // so a named color and the same value read back need not be equal.
                Assert.Equal(Color.Red.ToArgb(), read.FontColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), read.BackgroundColor.ToArgb());
                Assert.Equal(Color.Green.ToArgb(), read.HighlightColor.ToArgb());

                // A truncated file must not throw: LoadSettings falls back to the defaults, Hint
                // true and the default font.
                File.WriteAllText("config.xml", "<UserSettings><Hint>");
                FileIO.LoadSettings(ref read);
                Assert.True(read.Hint);
                Assert.Equal(new UserSettings().FontString, read.FontString);
            }
            finally
            {
                // The working directory is process-wide, so it is restored even if an assertion
                // fails.
                Directory.SetCurrentDirectory(old);
            }
        }
    }
}
