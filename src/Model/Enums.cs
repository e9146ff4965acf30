/*
 * Declares the insert positions and the node kinds that the tree editor works with. Each member
 * carries display text in a Description attribute, and a helper reads that text back.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace Structogram.Model
{
    public class Enums
    {
        public enum Positions
        {
            [Description("Elé")]
            Before,
            [Description("Helyette")]
            Replace,
            [Description("Utána")]
            After
        }
        public enum Types
        {
            [Description("Szekvencia")]
            Sequence,
            [Description("Elágazás")]
            If_Else,
            [Description("Elöltesztelős ciklus")]
            While,
            [Description("Hátultesztelős ciklus")]
            Do_While,
            [Description("Számlálós ciklus")]
            For
        }
        /// <summary>
        /// Finds the enum member's field by its name through reflection and returns the first
        /// Description text. A member without the attribute falls back to its plain name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }

}
