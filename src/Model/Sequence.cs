/*
 * Turns a statement node's label into one line of C++ and infers variable declarations along the
 * way. FormatCode normalizes the label into the command field, then tests it against assignment
 * and declaration patterns in a fixed order, rewriting array declarations into C++ form and
 * recording each new name with its type in the static variableType map. Assignments to unknown
 * names get a type prefix inferred from the literal or from an already recorded variable.
 * HeaderCode records function parameters from a header label in the same map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Structogram.Model
{
    public class Sequence: StructogramModel
    {
        public Sequence(int id) : base(id)
        {
        }

        public override string FormatCode(int indent)
        {
            command = label;
            string trimPattern = @"\s+";
            string assignPattern = ":=";
            // Collapsing whitespace to single spaces first lets the later Split(' ') calls rely on
            // one space between words.
            command = Regex.Replace(command, trimPattern, " ");
            command = Regex.Replace(command, assignPattern, "=");
            // Only an igaz or hamis that follows = and ends the statement is rewritten.
            command = Regex.Replace(command, @"=\s*igaz\s*$", "= true");
            command = Regex.Replace(command, @"=\s*hamis\s*$", "= false");
            string varTypeAssignPattern = @"[a-z]+(\[.*\])?\s+" + variablePattern + @"\s*=.+$";
            string varAssignPattern = @"^\s*" + variablePattern + @"\s*=.*$";
            string varTypePattern = @"[a-z]+(\[.*\])?\s+" + variablePattern + @"\s*$";
            string multiVarTypePattern = @"[a-z]+(\[.*\])?\s+" + variablePattern + @"\s*(,\s*" + variablePattern + ")+$";
            string varArrayTypeAssignPattern = @"[a-z]+\s+" + varArrayPattern + @"\s*=.+$";
            string varArrayTypePattern = @"[a-z]+\s+" + varArrayPattern + @"\s*$";
            string multiVarArrayTypePattern = @"[a-z]+\s+" + varArrayPattern + @"\s*(,\s*" + varArrayPattern + ")+$";

            // Plain assignments are checked first; their pattern is anchored, so the line must
            // begin with the variable name. A name already in variableType counts as a
            // reassignment and the command is left unchanged.
            if (MatchCommand(varAssignPattern))
            {
                string[] tmp = command.Split('=');
                string varName = tmp[0].Trim();
                if (!variableType.ContainsKey(varName))
                {
                    string intPattern = @".+=\s*\d+\s*";
                    string floatPattern = @".+=\s*\d+\.\d+\s*";
                    string stringPattern = @".+=\s*[\""].*[\""]\s*";
                    string charPattern = @".+=\s*\'.\'\s*";
                    string boolPattern = @".+=\s*(igaz|hamis|true|false)\s*";
                    string varValuePattern = @".+=\s*" + variablePattern + @"\s*";
                    // Float is tested before int because the int pattern is not anchored at the
                    // end: for "x = 3.5" it already matches "x = 3", so testing int first would
                    // declare x as int.
                    if (MatchCommand(floatPattern))
                    {
                        command = "float " + command;
                        variableType.Add(varName, "float");
                    }
                    else if (MatchCommand(intPattern))
                    {
                        command = "int " + command;
                        variableType.Add(varName, "int");
                    }
                    else if (MatchCommand(stringPattern))
                    {
                        command = "string " + command;
                        variableType.Add(varName, "string");
                    }
                    else if (MatchCommand(charPattern))
                    {
                        command = "char " + command;
                        variableType.Add(varName, "char");
                    }
                    else if (MatchCommand(boolPattern))
                    {
                        tmp[1] = tmp[1].Trim();
                        if (tmp[1].Equals("igaz"))
                        {
                            command = "bool " + varName + "=true";
                        }
                        else if (tmp[1].Equals("hamis"))
                        {
                            command = "bool " + varName + "=false";
                        }
                        else
                        {
                            command = "bool " + command;
                        }
                        variableType.Add(varName, "bool");
                    }
                    else if (MatchCommand(varValuePattern))
                    {
                        string rName = tmp[1].Trim();
                        if (rName.Contains("["))
                        {
                            int bracketIndex = rName.IndexOf("[");
                            rName = rName.Substring(0, bracketIndex);
                        }
                        if (variableType.ContainsKey(rName))
                        {
                            string rType = "";
                            variableType.TryGetValue(rName, out rType);
                            if (rType.Contains("["))
                            {
                                int bracketIndex = rType.IndexOf("[");
                                rType = rType.Substring(0, bracketIndex);
                            }
                            command = rType + " " + command;
                            variableType.Add(varName, rType);
                        }
                    }
                }
            }
            else if (MatchCommand(varTypeAssignPattern))
            {
                string[] tmp = command.Split('=');
                string[] variableSplit = tmp[0].Split(' ');
                variableSplit[0] = variableSplit[0].Trim();
                variableSplit[1] = variableSplit[1].Trim();
                #region typeArrayConversion
                var varType = variableSplit[0];
                if (variableSplit[0].Contains('['))
                {
                    int arrayInd = variableSplit[0].IndexOf('[');
                    string declArrayType = variableSplit[0].Substring(arrayInd, variableSplit[0].Length - arrayInd);
                    variableSplit[0] = variableSplit[0].Substring(0, arrayInd);
                    command = variableSplit[0] + " " + variableSplit[1] + declArrayType + " = " + tmp[1];
                }
                #endregion

                // A name that is already recorded keeps its first type.
                if (!variableType.ContainsKey(variableSplit[1])) variableType.Add(variableSplit[1], varType);
            }
            else if (MatchCommand(multiVarTypePattern))
            {
                int typeIndex = command.IndexOf(' ');
                string[] tmp = new string[2];
                tmp[0] = command.Substring(0, typeIndex);
                tmp[0] = tmp[0].Trim();
                string arrStr = "";
                string varType = tmp[0];
                string retStr = "";
                if (tmp[0].Contains('['))
                {
                    varType = tmp[0];
                    int arrInd = tmp[0].IndexOf('[');
                    arrStr = tmp[0].Substring(arrInd, tmp[0].Length - arrInd);
                    tmp[0] = tmp[0].Substring(0, arrInd);
                    retStr = tmp[0] + " ";
                }
                else
                {
                    retStr = tmp[0] + " ";
                }
                tmp[1] = command.Substring(typeIndex + 1, command.Length - typeIndex - 1);
                string[] varNames = tmp[1].Split(',');
                for (int i = 0; i < varNames.Length; i++)
                {
                    varNames[i] = varNames[i].Trim();
                    retStr = retStr + varNames[i] + arrStr + ", ";
                    if (!variableType.ContainsKey(varNames[i])) variableType.Add(varNames[i], varType);
                }
                // Drops the ", " left after the last name.
                retStr = retStr.Substring(0, retStr.Length - 2);
                command = retStr;
            }
            else if (MatchCommand(varTypePattern))
            {
                string[] tmp = command.Split(' ');
                tmp[0] = tmp[0].Trim();
                tmp[1] = tmp[1].Trim();
                var varType = tmp[0];
                if (tmp[0].Contains('['))
                {
                    int arrayInd = tmp[0].IndexOf('[');
                    string declArrayType = tmp[0].Substring(arrayInd, tmp[0].Length - arrayInd);
                    tmp[0] = tmp[0].Substring(0, arrayInd);
                    command = tmp[0] + " " + tmp[1] + declArrayType;
                }

                if (!variableType.ContainsKey(tmp[1])) variableType.Add(tmp[1], varType);
            }
            else if (MatchCommand(varArrayTypeAssignPattern))
            {
                string[] tmp = command.Split('=');
                string[] variableSplit = tmp[0].Split(' ');

                variableSplit[0] = variableSplit[0].Trim();
                variableSplit[1] = variableSplit[1].Trim();
                var varType = variableSplit[0];

                if (variableSplit[1].Contains('['))
                {
                    int arrayInd = variableSplit[1].IndexOf('[');
                    string declArrayType = variableSplit[1].Substring(arrayInd, variableSplit[1].Length - arrayInd);
                    variableSplit[1] = variableSplit[1].Substring(0, arrayInd);
                    variableSplit[0] = variableSplit[0] + declArrayType;
                    varType = variableSplit[0];
                }

                if (!variableType.ContainsKey(variableSplit[1])) variableType.Add(variableSplit[1], varType);
            }
            else if (MatchCommand(multiVarArrayTypePattern))
            {
                int typeIndex = command.IndexOf(' ');
                string[] tmp = new string[2];
                tmp[0] = command.Substring(0, typeIndex);
                tmp[0] = tmp[0].Trim();
                var varType = tmp[0];
                string retStr = "";
                retStr = tmp[0] + " ";
                tmp[1] = command.Substring(typeIndex + 1, command.Length - typeIndex - 1);

                string[] varNames = tmp[1].Split(',');
                for (int i = 0; i < varNames.Length; i++)
                {
                    varNames[i] = varNames[i].Trim();
                    int arrayInd = varNames[i].IndexOf("[");
                    string arrStr = varNames[i].Substring(arrayInd, varNames[i].Length - arrayInd);
                    retStr = retStr + varNames[i] + ", ";
                    varNames[i] = varNames[i].Substring(0, arrayInd);
                    varType = tmp[0] + arrStr;
                    if (!variableType.ContainsKey(varNames[i])) variableType.Add(varNames[i], varType);
                }
                retStr = retStr.Substring(0, retStr.Length - 2);
                command = retStr;
            }
            else if (MatchCommand(varArrayTypePattern))
            {
                string[] tmp = command.Split(' ');
                tmp[0] = tmp[0].Trim();
                tmp[1] = tmp[1].Trim();
                var varType = tmp[0];

                if (tmp[1].Contains('['))
                {
                    int arrayInd = tmp[1].IndexOf('[');
                    string declArrayType = tmp[1].Substring(arrayInd, tmp[1].Length - arrayInd);
                    tmp[1] = tmp[1].Substring(0, arrayInd);
                    tmp[0] = tmp[0] + declArrayType;
                    varType = tmp[0];
                }

                if (!variableType.ContainsKey(tmp[1])) variableType.Add(tmp[1], varType);
            }
            // Every statement ends with ';' and a newline, indented two spaces per level.
            command = new string(' ', indent * 2) + command + ";\n";
            return command;
        }
        /// <summary>
        /// Tests the current command, not the label, so it sees the rewrites already made;
        /// IgnoreCase also lets the [a-z] type patterns accept uppercase letters.
        /// </summary>
        public bool MatchCommand(string pattern)
        {
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);

            Match match = reg.Match(command);
            if (match.Success)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records parameters from a header such as "int f(int a, float b[3])": the text after '('
        /// loses its last character, the ')', and each parameter that splits into exactly two words
        /// records its name and type, with an array suffix moved onto the type, so b is recorded as
        /// "float[3]". Other parameters are skipped. funcPattern needs at least one character
        /// between the parentheses, so "int main()" records nothing.
        /// </summary>
        public void HeaderCode()
        {
            string varPattern = @"[a-z]+\s+" + variablePattern + @"([.+])?(\s*,\s*[a-z]+\s+" + variablePattern + @"([.+])?)*";
            string trimPattern = @"\s+";
            command = label;
            command = Regex.Replace(command, trimPattern, " ");

            string funcPattern = ".*\\(.+\\)";
            Regex reg = new Regex(funcPattern, RegexOptions.IgnoreCase);

            Match match = reg.Match(command);
            if (match.Success)
            {
                string[] tmp1 = command.Split('(');
                tmp1[1] = tmp1[1].Trim();
                tmp1[1] = tmp1[1].Substring(0, tmp1[1].Length - 1);

                // With a comma the list is split into parameters; a single parameter is handled by
                // the branch below.
                if (MatchCommand(varPattern) && tmp1[1].Contains(','))
                {
                    string[] parameters = tmp1[1].Split(',');

                    for (int i = 0; i < parameters.Length;i++ )
                    {
                        string varType = "", varName = "";
                        parameters[i] = parameters[i].Trim();
                        string[] tmp = parameters[i].Split(' ');

                        if (tmp.Length == 2) { 
                        tmp[0] = tmp[0].Trim();
                        tmp[1] = tmp[1].Trim();

                        varType = tmp[0];
                        varName = tmp[1];
                        if (tmp[1].Contains('['))
                        {
                            int arrayInd = tmp[1].IndexOf("[");
                            string declArrayType = tmp[1].Substring(arrayInd, tmp[1].Length - arrayInd);

                            varType = tmp[0] + declArrayType;
                            varName = tmp[1].Substring(0, arrayInd);
                        }
                        if (!variableType.ContainsKey(varName)) variableType.Add(varName, varType);
                        }
                    }
                }
                else if(MatchCommand(varPattern))
                {
                    tmp1[1] = tmp1[1].Trim();
                    string[] tmp = tmp1[1].Split(' ');
                    string varType = "", varName = "";
                    if (tmp.Length == 2)
                    {
                        tmp[0] = tmp[0].Trim();
                        tmp[1] = tmp[1].Trim();
                        varType = tmp[0];
                        varName = tmp[1];

                        if (tmp[1].Contains('['))
                        {
                            int arrayInd = tmp[1].IndexOf("[");
                            string declArrayType = tmp[1].Substring(arrayInd, tmp[1].Length - arrayInd);

                            varType = tmp[0] + declArrayType;
                            varName = tmp[1].Substring(0, arrayInd);
                        }

                        if (!variableType.ContainsKey(varName)) variableType.Add(varName, varType);
                    }
                }
            }
        }
        /// <summary>
        /// Shared by every Sequence and by For, it maps variable names to type strings, which may
        /// carry an array suffix such as "int[10]". FileIO.WriteCode clears it before each export,
        /// so entries from a previous export do not carry over.
        /// </summary>
        public static Dictionary<string, string> variableType = new Dictionary<string, string>();
    }
}
