/*
 * Turns a counting-loop node into a C++ for statement. The label is tried against "var =
 * start..end (step)" with a signed or unsigned integer step, then the same form without a step,
 * which adds 1 per turn; a label matching neither is placed inside for (...) as written. A parsed
 * variable is recorded as int in the shared Sequence.variableType map while the body, Child2, is
 * generated one level deeper.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Structogram.Model
{
    public class For : Loop
    {
        public For(int id)
            :base(id)
        {
        }

        public override string FormatCode(int indent)
        {
            string fullCode = "";
            command = label;
            string forPatternWithStep = variablePattern + @"\s*=\s*(" + variablePattern + "|" + @"\d+)\.\.(" + variablePattern + "|" + @"\d+)" + @"\s*\([-+]?\d+\)";
            string forPatternWithoutStep = variablePattern + @"\s*=\s*(" + variablePattern + "|" + @"\d+)\.\.(" + variablePattern + "|" + @"\d+)";
            Regex forStepReg = new Regex(forPatternWithStep, RegexOptions.IgnoreCase);

            // The step pattern is tried first because the stepless pattern is not anchored at the
            // end and also matches the start of a label that has a step.
            Match forStepMatch = forStepReg.Match(command);
            Regex forNonStepReg = new Regex(forPatternWithoutStep, RegexOptions.IgnoreCase);
           
            Match forNonStepMatch = forNonStepReg.Match(command);

            string variable = "";
            bool added = false;
            if (forStepMatch.Success)
            {
                // Example: "i = 10..2 (-2)" gives variable "i", bounds "10" and "2" and step "-2",
                // which selects the >= branch and yields for (int i = 10; i >= 2; i = i-2).
                string[] commands = command.Split('=');
                variable = commands[0];
                variable = variable.Trim();
                string[] tmp = commands[1].Split('(');
                string[] bounds = tmp[0].Split(new string[] { ".." }, StringSplitOptions.None);
                string[] stepBlock = tmp[1].Split(')');
                string step = stepBlock[0];
                if (bounds.Length > 1)
                {
                    bounds[0] = bounds[0].Trim();
                    bounds[1] = bounds[1].Trim();
                }
                // An unsigned step such as 2 gets an explicit " + " and a <= test; a leading '+'
                // keeps the text as written, as in i = i+2.
                if (step[0] != '-' && step[0] != '+')
                {
                    command = new string(' ', indent * 2) + "for (int " + variable + " = " + bounds[0] + "; " + variable + " <= " + bounds[1] + "; " + variable + " = " + variable + " + " + step + ")\n" + new string(' ', indent * 2) + "{\n";
                }
                else if (step[0] == '-')
                {
                    command = new string(' ', indent * 2) + "for (int " + variable + " = " + bounds[0] + "; " + variable + " >= " + bounds[1] + "; " + variable + " = " + variable + step + ")\n" + new string(' ', indent * 2) + "{\n";
                }
                else
                {
                    command = new string(' ', indent * 2) + "for (int " + variable + " = " + bounds[0] + "; " + variable + " <= " + bounds[1] + "; " + variable + " = " + variable + step + ")\n" + new string(' ', indent * 2) + "{\n";
                }
                // While recorded, statements in the body that assign to the loop variable see it
                // as declared, so Sequence adds no type prefix to them.
                added = !Sequence.variableType.ContainsKey(variable);
                if (added) Sequence.variableType.Add(variable, "int");
            }
            else if (forNonStepMatch.Success)
            {
                string[] commands = command.Split('=');
                variable = commands[0];
                variable = variable.Trim();
                string[] tmp = commands[1].Split('(');
                string[] bounds = tmp[0].Split(new string[] { ".." }, StringSplitOptions.None);
                // Example: "j = 1..n" becomes for (int j = 1; j <= n; j = j + 1).
                string step = "+ 1";
                if (bounds.Length > 1)
                {
                    bounds[0] = bounds[0].Trim();
                    bounds[1] = bounds[1].Trim();
                }
                added = !Sequence.variableType.ContainsKey(variable);
                if (added) Sequence.variableType.Add(variable, "int");
                command = new string(' ', indent * 2) + "for (int " + variable + " = " + bounds[0] + "; " + variable + " <= " + bounds[1] + "; " + variable + " = " + variable + " " + step + ")\n" + new string(' ', indent * 2) + "{\n";
            }
            else
            {
                // Any other label is used verbatim as the header, e.g. a C-style "int k = 0; k <
                // n; k++".
                command = new string(' ', indent * 2) + "for (" + command + ")\n" + new string(' ', indent * 2) + "{\n";
            }
            indent++;
            CreateCode(child2, ref fullCode, ref indent);
            // The closing brace is padded to indent * 2 - 2, one level less than the incremented
            // indent, in line with the for line.
            command = command + fullCode + new string(' ', indent * 2-2) + "}\n";

            // Unregistered after the body, because the variable is scoped to the loop in C++. A
            // variable declared before the loop stays registered.
            if (added) Sequence.variableType.Remove(variable);

            return command;
        }
    }
}
