/*
 * Stores display preferences and help texts in a form XmlSerializer can write: font and colors
 * live as strings, and the Font and Color properties convert to and from those strings on each
 * access while being excluded from the XML. The constructor fills defaults, a 12-point Times New
 * Roman font, black text, white background and cornflower-blue highlight, and composes the general
 * help text from the header and for-loop help pieces. FileIO.SaveSettings and LoadSettings write
 * and restore an instance.
 */
using System;
using System.Drawing;

namespace Structogram.Model
{
    [Serializable]
    public class UserSettings
    {
        private string fontString;
        private string fontColorString;
        private string backgroundColorString;
        private string highlightColorString;
        private string help;
        private string forHelp;
        private string headerHelp;
        private string leftClickHelp;
        private string addHeaderHelp;
        private string removeHeaderHelp;
        private bool hint = true;

        [System.Xml.Serialization.XmlIgnore]
        private FontConverter fontConverter = new FontConverter();

        /// <summary>
        /// XmlSerializer runs this parameterless constructor before setting properties from the
        /// XML, so an element missing from config.xml keeps the default set here.
        /// </summary>
        public UserSettings()
        {
            fontString = fontConverter.ConvertToString(new Font("Times New Roman", 12F));
            fontColorString = ColorTranslator.ToHtml(Color.Black);
            backgroundColorString = ColorTranslator.ToHtml(Color.White);
            highlightColorString = ColorTranslator.ToHtml(Color.CornflowerBlue);
            forHelp = "Szintaxis: változó = kezdőIndex..utolsóIndex (lépték)\n" +
                         "pl.: i = 1..3, j = 10..2 (-2)" + "\n";
            headerHelp = "Szintaxis: visszatérésiTípus függvénynév(paraméterek)\n";
            leftClickHelp = "Menü megnyitásához kattintson." + "\n";
            addHeaderHelp = "Fejléc hozzáadásához jobb egér gomb." + "\n";
            removeHeaderHelp = "Fejléc törléséhez jobb egér gomb." + "\n";
            // Help is composed once here, so later changes to HeaderHelp or ForHelp do not update
            // it.
            help = "Struktogramok készítése: " + "\n" +
                "\t- menü megnyitásához kattintson valamelyik elemre" + "\n" +
                "\t- fejléc hozzáadásához/törléséhez jobb gombbal kattintson" + "\n" +
                "Fejléc szintaktikája:" + 
                headerHelp +
                "Logikai műveletek:" + "\n" +
                "\t - és: &&, and, és" + "\n" +
                "\t - vagy: ||, or, vagy" + "\n" +
                "\t - negáció: !" + "\n" +
                "Számlálós ciklus szintaktikája: " + forHelp;
        }

        /// <summary>
        /// Each read parses fontString again, and each write replaces it with the converter's
        /// string form.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Font FontType
        {
            get { return (Font)fontConverter.ConvertFromString(fontString); }
            set { fontString = fontConverter.ConvertToString(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color FontColor
        {
            // The color lives only as its HTML string form from ColorTranslator, which is what
            // reaches config.xml through FontColorString.
            get { return System.Drawing.ColorTranslator.FromHtml(fontColorString); }
            set { fontColorString = System.Drawing.ColorTranslator.ToHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color BackgroundColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(backgroundColorString); }
            set { backgroundColorString = System.Drawing.ColorTranslator.ToHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color HighlightColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(highlightColorString); }
            set { highlightColorString = System.Drawing.ColorTranslator.ToHtml(value); }
        }

        /// <summary>
        /// Starts as true unless the loaded XML sets it.
        /// </summary>
        public bool Hint
        {
            get { return hint; }
            set { hint = value; }
        }

        /// <summary>
        /// These string properties, not the Font and Color ones, carry the appearance values into
        /// and out of config.xml.
        /// </summary>
        public string HighlightColorString
        {
            get { return highlightColorString; }
            set { highlightColorString = value; }
        }

        public string FontColorString
        {
            get { return fontColorString; }
            set { fontColorString = value; }
        }

        public string BackgroundColorString
        {
            get { return backgroundColorString; }
            set { backgroundColorString = value; }
        }

        public string FontString
        {
            get { return fontString; }
            set { fontString = value; }
        }
        public string Help
        {
            get { return help; }
            set { help = value; }
        }
        public string ForHelp
        {
            get { return forHelp; }
            set { forHelp = value; }
        }
        public string HeaderHelp
        {
            get { return headerHelp; }
            set { headerHelp = value; }
        }
        public string LeftClickHelp
        {
            get { return leftClickHelp; }
            set { leftClickHelp = value; }
        }
        public string AddHeaderHelp
        {
            get { return addHeaderHelp; }
            set { addHeaderHelp = value; }
        }
        public string RemoveHeaderHelp
        {
            get { return removeHeaderHelp; }
            set { removeHeaderHelp = value; }
        }
    }
}
