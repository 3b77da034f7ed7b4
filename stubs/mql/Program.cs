// Stand-in for the MQL4 compiler (mql.exe): checks what can be checked from the text alone and
// writes the .ex4 beside the source when it finds no fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Stands in for the MQL4 compiler, but the .ex4 it writes is the source text itself, where the
/// real compiler writes compiled code. Beyond a missing or empty file, it checks only that
/// delimiters pair up and that strings and comments end, so code the real compiler rejects can pass
/// here. It never reports warnings.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        // options start with "/", as absolute paths do here, so a file that exists wins
        string source = args.FirstOrDefault(File.Exists) ?? args.FirstOrDefault(a => !a.StartsWith("/"));
        if (source == null)
        {
            Console.WriteLine("usage: mql <file.mq4> [/i:<include folder>] [flags]");
            return 2;
        }
        Console.WriteLine("compiling '" + Path.GetFileName(source) + "'");
        List<string> errors = new List<string>();
        string text = "";
        if (!File.Exists(source))
            errors.Add(Error(source, 101, "cannot open file '" + source + "'", 0, 0));
        else
        {
            text = File.ReadAllText(source);
            if (text.Trim().Length == 0)
                errors.Add(Error(source, 102, "empty source file", 1, 1));
            else
                Check(source, text, errors);
        }
        foreach (string error in errors)
            Console.WriteLine(error);
        if (errors.Count == 0)
            File.WriteAllText(Path.ChangeExtension(source, ".ex4"), text);
        Console.WriteLine("Result: " + errors.Count + " errors, 0 warnings");
        return errors.Count == 0 ? 0 : 1;
    }

    static string Error(string file, int code, string message, int line, int column)
    {
        return file + " : error " + code + ": " + message + "; " + line + " : " + column;
    }

    /// <summary>
    /// Braces, parentheses and brackets must pair up and strings and comments must end; text in
    /// strings, character literals and comments is skipped.
    /// </summary>
    static void Check(string file, string text, List<string> errors)
    {
        Stack<Tuple<char, int, int>> open = new Stack<Tuple<char, int, int>>();
        int line = 1, column = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            column++;
            if (c == '\n') { line++; column = 0; continue; }
            char next = i + 1 < text.Length ? text[i + 1] : '\0';
            if (c == '/' && next == '/')
            {
                while (i + 1 < text.Length && text[i + 1] != '\n') i++;
            }
            else if (c == '/' && next == '*')
            {
                int startLine = line, startColumn = column;
                i += 2;
                while (i < text.Length && !(text[i] == '*' && i + 1 < text.Length && text[i + 1] == '/'))
                {
                    if (text[i] == '\n') { line++; column = 0; } else column++;
                    i++;
                }
                if (i >= text.Length) { errors.Add(Error(file, 103, "unterminated comment", startLine, startColumn)); return; }
                i++;
            }
            else if (c == '"' || c == '\'')
            {
                int startColumn = column;
                i++;
                while (i < text.Length && text[i] != c && text[i] != '\n')
                {
                    if (text[i] == '\\') { i++; column++; }
                    i++; column++;
                }
                if (i >= text.Length || text[i] == '\n')
                {
                    errors.Add(Error(file, 104, (c == '"' ? "unterminated string" : "unterminated character constant"), line, startColumn));
                    if (i < text.Length) { line++; column = 0; }
                }
                else column++;
            }
            else if (c == '{' || c == '(' || c == '[')
                open.Push(Tuple.Create(c, line, column));
            else if (c == '}' || c == ')' || c == ']')
            {
                char expected = c == '}' ? '{' : c == ')' ? '(' : '[';
                if (open.Count == 0 || open.Peek().Item1 != expected)
                    errors.Add(Error(file, 105, "unbalanced '" + c + "'", line, column));
                else
                    open.Pop();
            }
        }
        foreach (var unclosed in open.Reverse())
            errors.Add(Error(file, 106, "'" + unclosed.Item1 + "' is not closed", unclosed.Item2, unclosed.Item3));
    }
}
