/*
 * Checks the C-style text that single blocks generate: each helper builds a Sequence or For node,
 * sets its label and calls FormatCode at indent 0. Sequence.variableType is static and remembers
 * every variable declared so far. A later assignment to a known name therefore prints no type, and
 * the order of assertions inside a test matters.
 */
using Structogram.Model;
using Xunit;

namespace Structogram.Tests
{
    public class CodeRulesTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test method, so this clear gives every test an
        /// empty type table. Without it, a name declared in an earlier test would suppress the
        /// declaration expected here.
        /// </summary>
        public CodeRulesTests()
        {
            Sequence.variableType.Clear();
        }

        private static string Statement(string label)
        {
            Sequence s = new Sequence(3);
            s.Label = label;
            return s.FormatCode(0);
        }

        private static string ForLoop(string label, string body)
        {
            For f = new For(3);
            f.Label = label;
            Sequence s = new Sequence(4);
            s.Label = body;
            // The label is the loop header and Child2 is the body; Child stays null, so nothing
            // follows the loop in the returned text.
            f.Child2 = s;
            return f.FormatCode(0);
        }

        [Fact]
        public void FirstAssignmentDeclaresTheInferredType()
        {
            // The type is inferred from the right-hand side: digits give int, a decimal point
            // gives float, double quotes give string, single quotes give char, and hamis gives
            // bool with false.
            Assert.Equal("int n = 3;\n", Statement("n := 3"));
            Assert.Equal("float x = 1.5;\n", Statement("x := 1.5"));
            Assert.Equal("string s = \"hi\";\n", Statement("s := \"hi\""));
            Assert.Equal("char c = 'a';\n", Statement("c := 'a'"));
            Assert.Equal("bool ok = false;\n", Statement("ok := hamis"));
            // The extra spaces are collapsed, and m takes n's registered int type. In the next
            // line q is unknown, so k gets no declaration; then n is already known, so only the
            // assignment is printed.
            Assert.Equal("int m = n;\n", Statement("m  :=   n"));
            Assert.Equal("k = q;\n", Statement("k := q"));
            Assert.Equal("n = 4;\n", Statement("n := 4"));
        }

        [Fact]
        public void DeclarationsRegisterTheirTypes()
        {
            // "int[5] t" becomes a C array declaration and registers t as int, so the element read
            // in the next line declares v as int.
            Assert.Equal("int t[5];\n", Statement("int[5] t"));
            Assert.Equal("int v = t[2];\n", Statement("v := t[2]"));
            // Both names in the list are registered as float, so the following assignment to a
            // prints no type.
            Assert.Equal("float a, b;\n", Statement("float a, b"));
            Assert.Equal("a = 1;\n", Statement("a := 1"));
            Assert.Equal("int x = 5;\n", Statement("int x := 5"));
            Assert.Equal("x = 6;\n", Statement("x := 6"));
            Assert.Equal("bool f = true;\n", Statement("bool f := igaz"));
        }

        [Fact]
        public void ForTurnsEachStepFormIntoAForStatement()
        {
            // The range form a..b becomes a counting loop with an int loop variable and step 1.
            // The next line checks that the loop variable is not left in the type table once the
            // loop is formatted.
            Assert.Equal("for (int i = 1; i <= 3; i = i + 1)\n{\n  i = 2;\n}\n", ForLoop("i = 1..3", "i := 2"));
            Assert.False(Sequence.variableType.ContainsKey("i"));
            Assert.StartsWith("for (int i = 1; i <= 9; i = i + 2)\n", ForLoop("i = 1..9 (2)", ""));
            // A negative step flips the test to >=. A step written with a sign is appended as
            // written ("j-2", "k+3"), while an unsigned step gets spaces ("i + 2").
            Assert.StartsWith("for (int j = 10; j >= 2; j = j-2)\n", ForLoop("j = 10..2 (-2)", ""));
            Assert.StartsWith("for (int k = a; k <= b; k = k+3)\n", ForLoop("k = a..b (+3)", ""));
            // The "to" form does not match the range syntax and is copied into the parentheses
            // unchanged.
            Assert.StartsWith("for (i = 1 to 10)\n", ForLoop("i = 1 to 10", ""));

            // A variable declared before the loop stays declared after it.
            Assert.Equal("int n;\n", Statement("int n"));
            // The loop reuses n, which was declared beforehand, and must not remove it from the
            // table, so the next assignment prints no type.
            ForLoop("n = 1..3", "");
            Assert.Equal("n = 5;\n", Statement("n := 5"));
        }

        [Fact]
        public void FormatLabelConvertsOperatorsAndWholeWordKeywords()
        {
            StructogramModel node = new Sequence(3);
            // A single = becomes ==, while an existing == stays as it is. The words and, or, és
            // and vagy become && and ||, but only as whole words, so "sor", which ends in "or",
            // stays unchanged.
            Assert.Equal("a == b", node.FormatLabel("a = b"));
            Assert.Equal("a == b", node.FormatLabel("a == b"));
            Assert.Equal("a <= b && c >= d", node.FormatLabel("a <= b and c >= d"));
            Assert.Equal("a != b || c", node.FormatLabel("a != b or c"));
            Assert.Equal("x && y || z", node.FormatLabel("x és y vagy z"));
            Assert.Equal("sor < 10", node.FormatLabel("sor < 10"));
        }
    }
}
