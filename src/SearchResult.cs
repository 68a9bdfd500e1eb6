/*
 * Holds one search hit, a tag-free title and a URL, and prints them joined by " :: ".
 */
using System;

namespace Keyword_Research {
    public class SearchResult {
        private string title;
        private string url;

        public SearchResult(string title, string url) {
            this.title = stripTags(title);
            this.url = url;
        }

        private string stripTags(string str) {
            // The lazy match removes each tag on its own, so text between tags survives.
            return System.Text.RegularExpressions.Regex.Replace(str, "<(.|\n)*?>", string.Empty);
        }

        public override string ToString() {
            return title +" :: "+ url;
        }
    }
}
