/*
 * Saves and loads structogram trees as a semicolon-separated text file, exports a tree as C++
 * source text, and stores user settings as XML. Saving walks the tree through IterateThroughTree
 * with WriteNode as the callback, so fileWriter must be opened first. Loading reads every node row
 * into the lines array indexed by id, then CreateChild rebuilds the tree recursively from the root
 * row, following child ids where -1 means no child. Code export clears the shared
 * Sequence.variableType map, registers header parameters, then has the tree generate its code
 * before the text is post-processed. Settings go to and from config.xml in the working directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Structogram.Model
{
    public class FileIO
    {
        /// <summary>
        /// Shared between WriteTreeToFile and the WriteNode callback; WriteCode reuses it for the
        /// code file.
        /// </summary>
        private StreamWriter fileWriter;
        private StreamReader fileReader;
        /// <summary>
        /// Node rows after loading, indexed by node id, so the array has maxid + 1 slots; an id
        /// above maxid throws and the load reports a bad file.
        /// </summary>
        private string[][] lines;
        /// <summary>
        /// Largest id, taken from the first line of the last file read and exposed through Maxid.
        /// </summary>
        private int maxid;
        /// <summary>
        /// Semicolons in labels are saved as this character so they don't split the fields.
        /// </summary>
        private const string SemicolonSubstitute = "\u00c8";

        public int Maxid { get { return maxid; } }

        /// <summary>
        /// Writes maxid, then "Width:" with the width, then the ratios line, then one row per node.
        /// Example row: 4;IfElse;x &gt; 0;7;5;-1 is node 4 with Child 7, ChildTrue 5 and no
        /// ChildFalse.
        /// </summary>
        public void WriteTreeToFile(StructogramModel tree, int maxid, string fname, Dictionary<int, float> widthRatios, float structogramWidth)
        {
            fileWriter = new StreamWriter(fname);
            fileWriter.WriteLine(maxid);
            fileWriter.Write("Width:");
            fileWriter.Write(structogramWidth);
            fileWriter.Write(fileWriter.NewLine);
            fileWriter.Write("WidthRatios:");
            foreach (KeyValuePair<int, float> entry in widthRatios)
            {
                // Each ratio is written as "key,value;", so the line ends with a trailing ';' and
                // the reader skips the last empty piece. The value is written and read with the
                // invariant culture, so a decimal comma cannot split it.
                fileWriter.Write(entry.Key + "," + entry.Value.ToString(CultureInfo.InvariantCulture) + ";");
            }
            fileWriter.Write(fileWriter.NewLine);
            // WriteNode runs for the nodes IterateThroughTree visits and writes through
            // fileWriter, which is why the writer is opened above.
            tree.IterateThroughTree(tree, new Func<StructogramModel, string>(WriteNode));
            fileWriter.Close();
        }

        /// <summary>
        /// Writes one row: id, type name, label, then child ids from GetId. The type is compared
        /// exactly, so a node whose runtime type is none of these five classes writes no row. The
        /// empty return value only fits the Func signature.
        /// </summary>
        public string WriteNode(StructogramModel node)
        {
            // CreateChild swaps the semicolons back.
            string label = Regex.Replace(node.Label, ";", SemicolonSubstitute);

            if (node.GetType() == typeof(Sequence))
            {
                fileWriter.WriteLine(node.ID + ";" + "Sequence" + ";" + label + ";" + GetId(node.Child));
            }
            else if (node.GetType() == typeof(IfElse))
            {
                // IfElse rows have six fields: Child, ChildTrue, ChildFalse; CreateChild reads
                // them back at indexes 3, 4 and 5.
                fileWriter.WriteLine(node.ID + ";" + "IfElse" + ";" + label + ";" + GetId(node.Child) + ";" + GetId((node as IfElse).ChildTrue) + ";" + GetId((node as IfElse).ChildFalse));
            }
            else if (node.GetType() == typeof(While))
            {
                // Loop rows have five fields, Child then Child2, read back at indexes 3 and 4.
                fileWriter.WriteLine(node.ID + ";" + "While" + ";" + label + ";" + GetId(node.Child) + ";" + GetId((node as While).Child2));
            }
            else if (node.GetType() == typeof(For))
            {
                fileWriter.WriteLine(node.ID + ";" + "For" + ";" + label + ";" + GetId(node.Child) + ";" + GetId((node as For).Child2));
            }
            else if (node.GetType() == typeof(DoWhile))
            {
                fileWriter.WriteLine(node.ID + ";" + "DoWhile" + ";" + label + ";" + GetId(node.Child) + ";" + GetId((node as DoWhile).Child2));
            }
            return "";
        }

        /// <summary>
        /// Returns the root, or null after showing a message on any error. widthRatios is replaced
        /// before the try, so the caller's dictionary is dropped even when loading fails;
        /// structogramWidth is set only if a Width line exists.
        /// </summary>
        public StructogramModel ReadTreeFromFile(string fname, ref Dictionary<int, float> widthRatios, ref int structogramWidth)
        {   
            widthRatios = new Dictionary<int, float>();

            StructogramModel tree = null;
            try
            {
                fileReader = new StreamReader(fname);
                string line = fileReader.ReadLine();
                maxid = int.Parse(line);

                line = fileReader.ReadLine();
                string[] ratioParts;
                string[] pairs;
                // The Width line is optional; without it, the line just read is taken as the
                // ratios line.
                if (line.Contains("Width:"))
                {
                    string[] widthParts = line.Split(':');
                    structogramWidth = int.Parse(widthParts[1].Trim());
                    line = fileReader.ReadLine();
                }

                ratioParts = line.Split(':');
                pairs = ratioParts[1].Split(';');
                // Example: "WidthRatios:3,0.5;7,0.25;" splits into "3,0.5", "7,0.25" and a final
                // empty piece, giving two entries. A repeated key makes Add throw, which ends in
                // the catch.
                for (int i = 0; i < pairs.Length - 1; i++)
                {
                    string[] pair = pairs[i].Split(',');
                    widthRatios.Add(int.Parse(pair[0]), float.Parse(pair[1], CultureInfo.InvariantCulture));
                }

                lines = new string[maxid + 1][];
                // Rows are stored by their own id, not by file order, so a later row with the same
                // id replaces an earlier one.
                while ((line = fileReader.ReadLine()) != null)
                {
                    string[] data = line.Split(';');
                    // A row with fewer than three fields stops the load with a message; the
                    // finally block still closes the reader.
                    if (data.Length < 3)
                    {
                        MessageBox.Show("A fájl szerkezete nem megfelelő!");
                        return null;
                    }
                    int index = int.Parse(data[0]);
                    lines[index] = data;
                }

                // The root is either id 0 or id 1. Its label gets its ';' characters back, like
                // the other nodes.
                if (lines[0] != null)
                {
                    // The root is always built as a Sequence whatever type its row names, and only
                    // its label and field 3 are used.
                    tree = new Sequence(0);
                    tree.Label = Regex.Replace(lines[0][2], SemicolonSubstitute, ";");
                    tree.Child = CreateChild(int.Parse(lines[0][3]));
                }
                else
                {
                    tree = new Sequence(1);
                    tree.Label = Regex.Replace(lines[1][2], SemicolonSubstitute, ";");
                    tree.Child = CreateChild(int.Parse(lines[1][3]));
                }
            }
            catch (Exception)
            {
                // Catches parse errors, out-of-range ids and rows missing from lines, including
                // those thrown inside CreateChild, and returns null.
                MessageBox.Show("Nem megfelelő a fájl szerkezete!");
                return null;
            }
            finally
            {
                // Closes the file also after an early return or a parse error.
                fileReader?.Close();
            }


            return tree;
        }

        /// <summary>
        /// Maps a missing child to -1, the marker CreateChild reads as no child.
        /// </summary>
        public int GetId(StructogramModel node)
        {
            if (node == null)
            {
                return -1;
            }
            return node.ID;
        }

        /// <summary>
        /// Builds the node for row id and recurses into its child ids, so the subtree is created
        /// depth first. An id with no row throws a NullReferenceException, which ReadTreeFromFile's
        /// catch reports. An unknown type name shows a message and returns null, which the parent
        /// stores as an absent child, so loading goes on.
        /// </summary>
        public StructogramModel CreateChild(int id)
        {
            if (id == -1)
            {
                return null;
            }

            StructogramModel node = null;
            if (lines[id][1].Equals("Sequence"))
            {
                node = new Sequence(id);
                node.Label = lines[id][2];
                node.Label = Regex.Replace(node.Label, SemicolonSubstitute, ";");
                node.Child = CreateChild(int.Parse(lines[id][3]));
            }
            else if (lines[id][1].Equals("IfElse"))
            {
                node = new IfElse(id);
                node.Label = lines[id][2];
                node.Label = Regex.Replace(node.Label, SemicolonSubstitute, ";");
                node.Child = CreateChild(int.Parse(lines[id][3]));
                (node as IfElse).ChildTrue = CreateChild(int.Parse(lines[id][4]));
                (node as IfElse).ChildFalse = CreateChild(int.Parse(lines[id][5]));
            }
            else if (lines[id][1].Equals("While"))
            {
                node = new While(id);
                node.Label = lines[id][2];
                node.Label = Regex.Replace(node.Label, SemicolonSubstitute, ";");
                node.Child = CreateChild(int.Parse(lines[id][3]));
                (node as While).Child2 = CreateChild(int.Parse(lines[id][4]));
            }
            else if (lines[id][1].Equals("DoWhile"))
            {
                node = new DoWhile(id);
                node.Label = lines[id][2];
                node.Label = Regex.Replace(node.Label, SemicolonSubstitute, ";");
                node.Child = CreateChild(int.Parse(lines[id][3]));
                (node as DoWhile).Child2 = CreateChild(int.Parse(lines[id][4]));
            }
            else if (lines[id][1].Equals("For"))
            {
                node = new For(id);
                node.Label = lines[id][2];
                node.Label = Regex.Replace(node.Label, SemicolonSubstitute, ";");
                node.Child = CreateChild(int.Parse(lines[id][3]));
                (node as For).Child2 = CreateChild(int.Parse(lines[id][4]));
            }
            else
            {
                MessageBox.Show("A fájl szerkezete nem megfelelő!");
                return null;
            }

            return node;
        }

        /// <summary>
        /// variableType is static and fills up during generation, so it is cleared first;
        /// HeaderCode then records the function parameters before the body is generated, so
        /// assignments to them get no type prefix.
        /// </summary>
        public void WriteCode(StructogramModel tree, string fname)
        {
            Sequence.variableType.Clear();
            fileWriter = new StreamWriter(fname);
            
            string header = "";
            // With a header, its label is used verbatim as the function signature; otherwise the
            // body is wrapped in int main().
            if (tree.HasHeader())
            {
                header = tree.Label + " {\n";
                (tree as Sequence).HeaderCode();
            }
            else
            {
                header = "int main() {\n";
            }

            string fullCode = "";
            // The first output line is a // comment holding the current date and time in the
            // current culture's format.
            string comment = "//" + DateTime.Now.ToString() + "\n";
            string footer = "}";
            // Starting at 1 indents top-level statements by two spaces inside the function braces.
            int indentValue = 1;

            tree.CreateCode(tree.Child, ref fullCode, ref indentValue);
            string allCode = comment + header + fullCode + footer;

            /* C# műveletek C++-ra konvertálási szabályok */
            allCode = allCode.Replace(":=", "=");
            /* C++ekezet=>ascii konvertálás */
            allCode = allCode.Replace("á", "a");
            // These replacements run over the whole text, string literals and the date comment
            // included; only lowercase accented letters are listed, so uppercase ones pass through
            // unchanged.
            allCode = allCode.Replace("é", "e");
            allCode = allCode.Replace("í", "i");
            allCode = allCode.Replace("ó", "o");
            allCode = allCode.Replace("ö", "o");
            allCode = allCode.Replace("ő", "o");
            allCode = allCode.Replace("ú", "u");
            allCode = allCode.Replace("ü", "u");
            allCode = allCode.Replace("ű", "u");

            fileWriter.WriteLine(allCode);
            fileWriter.Close();
        }

        /* FelhasználóiBeállítások mentése */
        public static void SaveSettings(UserSettings settings)
        {
            try
            {
                // Serializes the public read/write properties of UserSettings to config.xml, a
                // path relative to the current working directory; any error is shown with its full
                // text.
                XmlSerializer sr = new XmlSerializer(typeof(UserSettings));
                StreamWriter fw = new StreamWriter("config.xml");
                sr.Serialize(fw, settings);
                fw.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

        }
        /* FelhasználóiBeállítások betöltése */
        public static void LoadSettings(ref UserSettings settings)
        {
            // Declared outside the try so the catch can close it.
            FileStream fr = null;
            try
            {
                XmlSerializer sr = new XmlSerializer(typeof(UserSettings));
                fr = new FileStream("config.xml", FileMode.Open);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With DTDs prohibited, a file containing a DOCTYPE throws, which the catch turns
                // into default settings; with no resolver, no external resource is fetched.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(fr, readerSettings);
                // The ref parameter is replaced either by the deserialized object here or by a
                // fresh default object in the catch.
                settings = (UserSettings)sr.Deserialize(reader);
                reader.Close();
                fr.Close();
            }
            catch (Exception)
            {
                // Any read or parse failure falls back to the default settings, including the case
                // where the file is missing. A file that fails to parse is closed, so it can be
                // saved again.
                fr?.Close();
                settings = new UserSettings();
            }
        }
    }
}
