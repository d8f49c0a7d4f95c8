// Stand-in for Odin's editor expressions (Sirenix.OdinInspector.Editor.Expressions): the attribute expressions the game's runtime editor evaluates ("@IsOpen == true", "@MODHelper.Modules", "@!(this is MOD_Data_Door)"): literals, members of the value and static members of named types, calls, enum values, typeof, is, ! - == != < > <= >= && || and parentheses. No assignments, lambdas or other operators.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Sirenix.OdinInspector.Editor.Expressions
{
    public static class ExpressionUtility
    {
        /// <summary>A delegate taking the value the expression is about (the context) and giving the expression's value; on a fault, null and the message.</summary>
        public static Delegate ParseExpression(string expression, bool isStatic, Type contextType, out string errorMessage, bool richTextError)
        {
            errorMessage = null;
            try
            {
                var parser = new Parser(expression, contextType);
                Func<object, object> body = parser.Expression();
                parser.End();
                return body;
            }
            catch (FormatException e)
            {
                errorMessage = e.Message + ": " + expression;
                return null;
            }
        }

        private class Parser
        {
            private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
            private readonly string m_text;
            private readonly Type m_context;
            private int m_at;

            public Parser(string text, Type context) { m_text = text; m_context = context; }

            public void End() { if (Peek() != "") throw new FormatException("Unexpected " + Peek()); }

            public Func<object, object> Expression() => Binary(0);

            private static readonly string[][] s_levels = { new[] { "||" }, new[] { "&&" }, new[] { "==", "!=" }, new[] { "<=", ">=", "<", ">", "is" } };

            private Func<object, object> Binary(int level)
            {
                if (level == s_levels.Length) return Unary();
                Func<object, object> left = Binary(level + 1);
                for (string op; s_levels[level].Contains(op = Peek());)
                {
                    Next();
                    if (op == "is")
                    {
                        Type type = TypeName();
                        Func<object, object> value = left;
                        left = c => type.IsInstanceOfType(value(c));
                        continue;
                    }
                    Func<object, object> a = left, b = Binary(level + 1);
                    left = op switch
                    {
                        "||" => c => (bool)a(c) || (bool)b(c),
                        "&&" => c => (bool)a(c) && (bool)b(c),
                        "==" => c => Same(a(c), b(c)),
                        "!=" => c => !Same(a(c), b(c)),
                        _ => c => Compare(op, a(c), b(c)),
                    };
                }
                return left;
            }

            private static bool Same(object a, object b)
            {
                if (a == null || b == null) return a == null && b == null;
                if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
                return a.Equals(b);
            }

            private static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte;

            private static bool Compare(string op, object a, object b)
            {
                double x = Convert.ToDouble(a, CultureInfo.InvariantCulture), y = Convert.ToDouble(b, CultureInfo.InvariantCulture);
                return op == "<" ? x < y : op == ">" ? x > y : op == "<=" ? x <= y : x >= y;
            }

            private Func<object, object> Unary()
            {
                if (Peek() == "!") { Next(); Func<object, object> v = Unary(); return c => !(bool)v(c); }
                if (Peek() == "-") { Next(); Func<object, object> v = Unary(); return c => -Convert.ToDouble(v(c), CultureInfo.InvariantCulture); }
                return Postfix(Primary());
            }

            private Func<object, object> Primary()
            {
                string token = Next();
                if (token == "(") { Func<object, object> inner = Expression(); Expect(")"); return inner; }
                if (token == "true" || token == "false") { bool b = token == "true"; return c => b; }
                if (token == "null") return c => null;
                if (token == "this") return c => c;
                if (token.StartsWith("\"")) { string s = token.Substring(1, token.Length - 2); return c => s; }
                if (char.IsDigit(token[0]))
                {
                    string number = token.TrimEnd('f', 'F');
                    object n = number.Contains('.') || number != token ? (object)float.Parse(number, CultureInfo.InvariantCulture) : int.Parse(number, CultureInfo.InvariantCulture);
                    return c => n;
                }
                if (token == "typeof") { Expect("("); Type t = TypeName(); Expect(")"); return c => t; }
                if (!IsName(token)) throw new FormatException("Unexpected " + token);
                MemberInfo own = m_context?.GetMember(token, Members).FirstOrDefault(m => !(m is Type));
                if (own != null) return Member(c => c, m_context, token);
                // Not a member of the value: a type nested in the value's types, or the longest dotted name that is a type; then its static members.
                string name = token;
                Type type = null;
                for (Type t = m_context; t != null && type == null; t = t.BaseType) type = t.GetNestedType(name, Members);
                type ??= FindType(name);
                while (type == null && Peek() == "." && IsName(PeekAfterDot()))
                {
                    Next();
                    name += "." + Next();
                    type = FindType(name);
                }
                if (type == null) throw new FormatException("Unknown name " + name);
                while (Peek() == "." && IsName(PeekAfterDot()) && type.GetNestedType(PeekAfterDot(), Members) is Type nested)
                {
                    Next();
                    Next();
                    type = nested;
                }
                if (Peek() != ".") return c => type;
                Next();
                return Member(c => null, type, Next());
            }

            private Func<object, object> Postfix(Func<object, object> value)
            {
                while (Peek() == ".")
                {
                    Next();
                    Func<object, object> target = value;
                    string name = Next();
                    value = Member(target, null, name);
                }
                return value;
            }

            /// <summary>A field, property, method call or enum value of the target (its type, or the given static type).</summary>
            private Func<object, object> Member(Func<object, object> target, Type type, string name)
            {
                List<Func<object, object>> args = null;
                if (Peek() == "(")
                {
                    Next();
                    args = new List<Func<object, object>>();
                    while (Peek() != ")")
                    {
                        args.Add(Expression());
                        if (Peek() == ",") Next();
                    }
                    Next();
                }
                // Members are looked up only when the delegate runs, so a misspelt member gives no
                // errorMessage here and throws at evaluation instead. Odin reports it while
                // parsing.
                Func<object, object> member = c =>
                {
                    object self = target(c);
                    Type t = type ?? self?.GetType() ?? throw new NullReferenceException(name + " of null");
                    if (args != null)
                    {
                        object[] values = args.Select(a => a(c)).ToArray();
                        // Unlike Odin, which resolves overloads by argument types, this takes the
                        // first method of that name with as many parameters.
                        MethodInfo method = t.GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == values.Length);
                        return method.Invoke(method.IsStatic ? null : self, values);
                    }
                    if (t.IsEnum && t.GetField(name) is FieldInfo value && value.IsStatic) return value.GetValue(null);
                    MemberInfo info = t.GetMember(name, Members).FirstOrDefault() ?? throw new MissingMemberException(t.Name, name);
                    return info is FieldInfo f ? f.GetValue(f.IsStatic ? null : self) : ((PropertyInfo)info).GetValue(self);
                };
                return Postfix(member);
            }

            private Type TypeName()
            {
                string name = Next();
                while (Peek() == ".") { Next(); name += "." + Next(); }
                return FindType(name) ?? throw new FormatException("Unknown type " + name);
            }

            /// <summary>A type by its full name or, for the game's types and nested ones ("Light2D.LightType"), by its own names.</summary>
            private static readonly Dictionary<string, Type> s_keywords = new Dictionary<string, Type>
            {
                { "string", typeof(string) }, { "int", typeof(int) }, { "float", typeof(float) }, { "bool", typeof(bool) }, { "object", typeof(object) },
            };

            private static Type FindType(string name)
            {
                lock (s_types)
                {
                    if (s_keywords.TryGetValue(name, out Type found) || s_types.TryGetValue(name, out found)) return found;
                    Type[] all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }).ToArray();
                    found = all.FirstOrDefault(t => t.FullName == name)
                        ?? all.FirstOrDefault(t => t.FullName.Replace('+', '.') == name)
                        ?? all.FirstOrDefault(t => (t.DeclaringType == null ? t.Name : t.DeclaringType.Name + "." + t.Name) == name);
                    return s_types[name] = found;
                }
            }

            private static bool IsName(string token) => token.Length > 0 && (char.IsLetter(token[0]) || token[0] == '_' || token[0] == '$');

            private void Expect(string token) { if (Next() != token) throw new FormatException("Expected " + token); }

            private string PeekAfterDot()
            {
                int at = m_at;
                Next();
                string after = Peek();
                m_at = at;
                return after;
            }

            private string Peek()
            {
                int at = m_at;
                string token = Next();
                m_at = at;
                return token;
            }

            private string Next()
            {
                while (m_at < m_text.Length && char.IsWhiteSpace(m_text[m_at])) m_at++;
                if (m_at >= m_text.Length) return "";
                int start = m_at;
                char ch = m_text[m_at];
                if (IsName(ch.ToString()))
                {
                    while (m_at < m_text.Length && (char.IsLetterOrDigit(m_text[m_at]) || m_text[m_at] == '_' || m_text[m_at] == '$')) m_at++;
                }
                else if (char.IsDigit(ch))
                {
                    while (m_at < m_text.Length && (char.IsDigit(m_text[m_at]) || m_text[m_at] == '.' && m_at + 1 < m_text.Length && char.IsDigit(m_text[m_at + 1]) || m_text[m_at] == 'f')) m_at++;
                }
                else if (ch == '"')
                {
                    m_at = m_text.IndexOf('"', m_at + 1) + 1;
                    if (m_at == 0) throw new FormatException("Unclosed string");
                }
                else if (m_at + 1 < m_text.Length && new[] { "==", "!=", "<=", ">=", "&&", "||" }.Contains(m_text.Substring(m_at, 2))) m_at += 2;
                else m_at++;
                return m_text.Substring(start, m_at - start);
            }
        }
    }
}
