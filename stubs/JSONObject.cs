// Stand-in for the JSONObject library that the game reads its levels with: a small JSON parser
// with the members LevelJsonLoader calls. Literals are read case-blind, so True and False as
// GenerateLevelJson writes them are booleans.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    readonly List<string> keys = new List<string>();
    public bool b;
    /// <summary>
    /// There is no type field, so a node cannot say whether it is an object, array, number, boolean
    /// or null, unlike the library's type.
    /// </summary>
    public float n;

    public JSONObject(string text)
    {
        int at = 0;
        Parse(text, ref at);
        SkipSpace(text, ref at);
        if (at != text.Length)
        {
            throw new FormatException("Unexpected text at " + at);
        }
    }

    JSONObject() { }

    // The value under a key of an object, or null.
    public JSONObject this[string key] => keys.IndexOf(key) is int i && i >= 0 ? list[i] : null;

    void Parse(string text, ref int at)
    {
        SkipSpace(text, ref at);
        if (at >= text.Length)
        {
            throw new FormatException("Unexpected end of JSON");
        }
        char c = text[at];
        if (c == '{' || c == '[')
        {
            char close = c == '{' ? '}' : ']';
            at++;
            SkipSpace(text, ref at);
            if (at < text.Length && text[at] == close)
            {
                at++;
                return;
            }
            while (true)
            {
                if (c == '{')
                {
                    SkipSpace(text, ref at);
                    keys.Add(ParseString(text, ref at));
                    SkipSpace(text, ref at);
                    Expect(text, ref at, ':');
                }
                var item = new JSONObject();
                item.Parse(text, ref at);
                list.Add(item);
                SkipSpace(text, ref at);
                if (at < text.Length && text[at] == ',')
                {
                    at++;
                    continue;
                }
                Expect(text, ref at, close);
                return;
            }
        }
        if (c == '"')
        {
            // A string value is read past and dropped. The library keeps it in its str field.
            ParseString(text, ref at);
            return;
        }
        int start = at;
        while (at < text.Length && (char.IsLetterOrDigit(text[at]) || "+-.".IndexOf(text[at]) >= 0))
        {
            at++;
        }
        string word = text.Substring(start, at - start);
        if (word.Equals("true", StringComparison.OrdinalIgnoreCase) || word.Equals("false", StringComparison.OrdinalIgnoreCase))
        {
            b = word.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        else if (!word.Equals("null", StringComparison.OrdinalIgnoreCase) &&
                 !float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
        {
            throw new FormatException("Unexpected value '" + word + "' at " + start);
        }
    }

    static string ParseString(string text, ref int at)
    {
        Expect(text, ref at, '"');
        var result = new StringBuilder();
        while (at < text.Length && text[at] != '"')
        {
            char c = text[at++];
            if (c == '\\' && at < text.Length)
            {
                c = text[at++];
                c = c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c;
            }
            result.Append(c);
        }
        Expect(text, ref at, '"');
        return result.ToString();
    }

    static void Expect(string text, ref int at, char c)
    {
        if (at >= text.Length || text[at] != c)
        {
            throw new FormatException("Expected '" + c + "' at " + at);
        }
        at++;
    }

    static void SkipSpace(string text, ref int at)
    {
        while (at < text.Length && char.IsWhiteSpace(text[at]))
        {
            at++;
        }
    }
}
