/*
 * Parses snippet definitions from text and applies them in sequence to a template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class SnippetList
    {
        /// <summary>
        /// Matches a line beginning !!!placeholder!!! , !!!replacement!!!, with optional whitespace
        /// around the comma, and neither part may contain '!'. Example: "!!!&lt;N&gt;!!!,!!!4!!!"
        /// yields Snippet("&lt;N&gt;", "4").
        /// </summary>
        private const string SnippetRegularExpression = @"^!!!([^!]*)!!!\s*,\s*!!!([^!]*)!!!";
        private const int PlaceholderRegexGroupIndex = 1;
        private const int ReplacementRegexGroupIndex = 2;

        private readonly List<Snippet> _snippets = new List<Snippet>();


        public SnippetList(string text)
        {
            var matches = Regex.Match(text, SnippetRegularExpression, RegexOptions.Multiline);

            while (matches.Success && !String.IsNullOrEmpty(matches.ToString()))
            {
                _snippets.Add(new Snippet(matches.Groups[PlaceholderRegexGroupIndex].ToString(),
                    matches.Groups[ReplacementRegexGroupIndex].ToString()));

                matches = matches.NextMatch();
            }
        }

        public string ReplaceIn(string template)
        {
            // Each snippet runs on the previous result, so a later placeholder can match text that
            // an earlier replacement inserted.
            return _snippets.Aggregate(template, (current, snippet) => snippet.Replace(current));
        }
    }
}
