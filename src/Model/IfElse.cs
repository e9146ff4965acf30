/*
 * Models a two-way branch node with separate subtrees for the true and false cases and turns it
 * into a C++ if/else block. Setting either child makes this node its Parent. FormatCode uses the
 * formatted label as the condition, then emits the true subtree and the false subtree one level
 * deeper inside their own braces.
 */
namespace Structogram.Model
{
    public class IfElse: StructogramModel
    {
        private StructogramModel childTrue;
        private StructogramModel childFalse;
        public IfElse(int id) : base(id)
        {
        }

        /* Igaz logikai érték esetén végrehajtandó gyermek beállítás/lekérdezés */
        public StructogramModel ChildTrue
        {
            get { return childTrue; }
            set
            {
                childTrue = value;
                if (childTrue != null)
                {
                    childTrue.Parent = this;
                }
            }
        }

        /* Hamis logikai érték esetén végrehajtandó gyermek beállítás/lekérdezés */
        public StructogramModel ChildFalse
        {
            get { return childFalse; }
            set
            {
                childFalse = value;
                if (childFalse != null)
                {
                    childFalse.Parent = this;
                }
            }
        }

        /* Elágazás struktogram kód formázása, kiírásra előkészítés */
        public override string FormatCode(int indent)
        {
            string fullCodeTrue = "";
            string fullCodeFalse = "";

            string code = FormatLabel(label);
            command = new string(' ', indent * 2) + "if (" + code + ")\n" + new string(' ', indent * 2) + "{\n";
            indent++;
            CreateCode(childTrue, ref fullCodeTrue, ref indent);
            CreateCode(childFalse, ref fullCodeFalse, ref indent);
            // At indent 0 the padding width indent * 2 - 2 would be negative and new string would
            // throw, so indent is raised to 1, which gives zero padding.
            if (indent == 0) indent = 1;
            command = command + fullCodeTrue + new string(' ', indent * 2-2) + "}\n" + new string(' ', indent * 2 - 2) + "else\n" + new string(' ', indent * 2 - 2) + "{\n" + fullCodeFalse + new string(' ', indent * 2 - 2) + "}\n";

            return command;
        }
    }
}
