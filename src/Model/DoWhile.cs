/*
 * Emits a C++ do-while loop: the code generated from Child2 goes between the braces, and the
 * label, passed through FormatLabel, becomes the condition after the closing brace.
 */
namespace Structogram.Model
{
    public class DoWhile: Loop
    {
        public DoWhile(int id)
            :base(id)
        {
        }

        public override string FormatCode(int indent)
        {
            string fullCode = "";
            string code = FormatLabel(label);
            command = new string(' ', indent * 2) + "do\n" + new string(' ', indent * 2) + "{\n";
            indent++;
            CreateCode(child2, ref fullCode, ref indent);
            command = command + fullCode + new string(' ', indent * 2-2) + "} while (" + code + ");\n";
    
            return command;
        }
    }
}
