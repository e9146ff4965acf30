/*
 * Builds a starting diagram, a sequence labelled ROOT that holds one empty child sequence, then
 * loads the user settings. It runs the main form with the diagram, one MenuModel that the whole
 * session shares, and those settings.
 */
using Structogram.Model;
using Structogram.View;
using System;
using System.Windows.Forms;

namespace Structogram
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            StructogramModel structogram = new Sequence(0);
            structogram.Label = "ROOT";
            StructogramModel child = new Sequence(2);
            child.Label = "";
            structogram.Child = child;

            MenuModel menuModel= new MenuModel();
            UserSettings us = new UserSettings();
            // The settings object is passed by ref, so the loader may replace the instance and not
            // only fill it in.
            FileIO.LoadSettings(ref us);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new StructogramForm(structogram, menuModel, us));
        }
    }
}
