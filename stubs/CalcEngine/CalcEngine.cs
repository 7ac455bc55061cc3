// Stand-in for the CalcEngine expression library (CalcEngine.CalcEngine): evaluates an arithmetic
// expression (numbers, named variables, + - * / ^ %, unary signs, parentheses) to a double, as the
// library does. Variable names are matched without regard to case.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CalcEngine
{
    public class CalcEngine
    {
        public CalcEngine()
        {
            Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, object> Variables { get; }

        public object Evaluate(string expression)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            var parser = new Parser(expression, Variables);
            var value = parser.ParseExpression();
            parser.ExpectEnd();
            return value;
        }

        sealed class Parser
        {
            readonly string text;
            readonly Dictionary<string, object> variables;
            int pos;

            public Parser(string text, Dictionary<string, object> variables)
            {
                this.text = text;
                this.variables = variables;
            }

            public void ExpectEnd()
            {
                SkipSpace();
                if (pos < text.Length)
                    throw new FormatException($"Unexpected '{text[pos]}' at {pos} in \"{text}\"");
            }

            public double ParseExpression()
            {
                var value = ParseTerm();
                while (true)
                {
                    if (Take('+')) value += ParseTerm();
                    else if (Take('-')) value -= ParseTerm();
                    else return value;
                }
            }

            double ParseTerm()
            {
                var value = ParsePower();
                while (true)
                {
                    if (Take('*')) value *= ParsePower();
                    else if (Take('/')) value /= ParsePower();
                    else if (Take('%')) value %= ParsePower();
                    else return value;
                }
            }

            double ParsePower()
            {
                var value = ParseUnary();
                if (Take('^'))
                    value = Math.Pow(value, ParsePower());
                return value;
            }

            double ParseUnary()
            {
                if (Take('-')) return -ParseUnary();
                if (Take('+')) return ParseUnary();
                return ParseAtom();
            }

            double ParseAtom()
            {
                SkipSpace();
                if (Take('('))
                {
                    var value = ParseExpression();
                    if (!Take(')'))
                        throw new FormatException($"Missing ')' in \"{text}\"");
                    return value;
                }
                int start = pos;
                if (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                {
                    while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                        pos++;
                    if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
                    {
                        pos++;
                        if (pos < text.Length && (text[pos] == '+' || text[pos] == '-')) pos++;
                        while (pos < text.Length && char.IsDigit(text[pos])) pos++;
                    }
                    return double.Parse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                // Every name is looked up only as a variable, so a call such as SUM(1, 2) throws
                // an unknown-identifier error. Unlike the library, this stub has no built-in
                // functions, comparison operators or text values, and Evaluate always returns a
                // boxed double.
                if (pos < text.Length && (char.IsLetter(text[pos]) || text[pos] == '_'))
                {
                    while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
                        pos++;
                    var name = text.Substring(start, pos - start);
                    if (!variables.TryGetValue(name, out var value))
                        throw new FormatException($"Unknown identifier '{name}' in \"{text}\"");
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                throw new FormatException(pos < text.Length
                    ? $"Unexpected '{text[pos]}' at {pos} in \"{text}\""
                    : $"Unexpected end of \"{text}\"");
            }

            bool Take(char c)
            {
                SkipSpace();
                if (pos < text.Length && text[pos] == c)
                {
                    pos++;
                    return true;
                }
                return false;
            }

            void SkipSpace()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                    pos++;
            }
        }
    }
}
