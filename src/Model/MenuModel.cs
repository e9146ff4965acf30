/*
 * Holds menu state with no logic of its own: a position, a separate default position, a type, a
 * command text and an integer true/false ratio, each exposed through a plain get/set property.
 */
using System;

namespace Structogram.Model
{
    public class MenuModel
    {
        private Enums.Positions position;
        /// <summary>
        /// Only the default starts at Replace; Position keeps the enum's zero value until it is
        /// set.
        /// </summary>
        private Enums.Positions defaultPosition = Enums.Positions.Replace;
        private Enums.Types type;
        private string commandText;
        private int trueFalseRatio;

        public Enums.Positions Position
        {
            get { return position; }
            set { position = value; }
        }

        public Enums.Positions DefaultPosition
        {
            get { return defaultPosition; }
            set { defaultPosition = value; }
        }

        public Enums.Types Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Command
        {
            get { return commandText; }
            set { commandText = value; }
        }

        public int TrueFalseRatio
        {
            get { return trueFalseRatio; }
            set { trueFalseRatio = value; }
        }
    }
}
