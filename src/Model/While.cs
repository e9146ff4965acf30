/*
 * Generates C text for a pre-test loop: the header "while (condition)" and "{" at the given
 * indent, the Child2 body one level deeper, then "}" back at the header's indent.
 */
namespace Structogram.Model
{
    public class While : Loop
    {
        public While(int id) : base(id) {}

        public override string FormatCode(int indent)
        {
            string fullCode = "";
            string format = FormatLabel(label);
            command = new string(' ', indent * 2) + "while (" + format + ")\n"
                    + new string(' ', indent * 2) + "{\n";
            indent++;
            CreateCode(child2, ref fullCode, ref indent);
            if (indent == 0)
                indent = 2;
            command += fullCode + new string(' ', indent * 2 - 2) + "}\n";
            return command;
        }
    }
}
