/*
 * Builds row filters. JsFilter evaluates a script expression against each entry, which the script
 * sees as item. WordFilter turns space-separated words into a chain of case-insensitive regex
 * tests on one item field. Blank input yields NullFilter, which shows every entry.
 */
using System;
using System.Collections.Generic;
using TelviMex.Cow.ZenleBex;
using TelviMex.JsEval;
using System.Text;

namespace TelviMex.Cow.Filter
{
    class NullFilter : IFilter
    {
        public bool isVisible(object[] entry)
        {
            return true;
        }
    }

    class JsFilter : IFilter
    {
        string statement;
        EntryObject eo;
        JsEvaluator eval;

        public object Window { get { return eval.window; } set { eval.window = value; } }

        protected JsFilter(string statement)
        {
            this.statement = statement;
            this.eo = new EntryObject();
            this.eval = new JsEvaluator();
            this.eval.item = this.eo;
        }

        public static IFilter getFilter(string statement)
        {
            if (statement == null)
                throw new ArgumentException("statementがnull");
            if (statement.Trim().Length == 0)
                return new NullFilter();
            return new JsFilter(statement);
        }

        public void addObject(string name, object comVisibleObject)
        {
        }

        /// <summary>
        /// The single EntryObject is shared between calls and overwritten before each evaluation. A
        /// result that is not a bool throws.
        /// </summary>
        public bool isVisible(object[] entry)
        {
            eo.setEntry(entry);
            object r = eval.Eval(statement);
            if (r is bool)
                return (bool)r;
            throw new InvalidOperationException("フィルタはtrueまたはfalseを返します。");
        }
    }

    class WordFilter : JsFilter
    {
        protected WordFilter(string statement) : base(statement) { }

        /// <summary>
        /// Each word becomes /word/i.test(testee), and the words are joined by &amp;&amp;. A
        /// leading ^ matches at the start or after a space, and a trailing $ matches at the end or
        /// before a comma. For example, '^foo bar$' with item.tag gives /(^| )foo/i.test(item.tag)
        /// &amp;&amp; /bar($|,)/i.test(item.tag). An empty filter gives an empty string, which
        /// getFilter turns into a NullFilter.
        /// </summary>
        public static string makeStatement(string filter, string testee)
        {
            string[] words = filter.Trim().Split( new string[] {" "}, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder buf = new StringBuilder();
            for (int i = 0; i < words.Length; ++i)
            {
                if (i > 0)
                    buf.Append(" && ");
                if (words[i].StartsWith("^"))
                    words[i] = "(^| )" + words[i].Substring(1);
                if (words[i].EndsWith("$"))
                    words[i] = words[i].Remove(words[i].Length - 1) + "($|,)";
                buf.Append("/");
                buf.Append(words[i]);
                buf.Append("/i.test(");
                buf.Append(testee);
                buf.Append(")");
            }
            return buf.ToString();
        }
    }

    class TagFilter : WordFilter
    {
        protected TagFilter(string statement) : base(statement) { }

        public static IFilter getFilter(string filter)
        {
            // Returns a JsFilter or NullFilter, never a TagFilter instance; NameFilter behaves the
            // same way.
            return JsFilter.getFilter(WordFilter.makeStatement(filter, "item.tag"));
        }
    }

    class NameFilter : WordFilter
    {
        protected NameFilter(string statement) : base(statement) { }

        public static IFilter getFilter(string filter)
        {
            return JsFilter.getFilter(WordFilter.makeStatement(filter, "item.name"));
        }
    }
}
