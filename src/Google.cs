using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;

namespace Keyword_Research
{

    /// <summary>
    /// Static members scrape result pages. Instance members build and send the toolbar rank query,
    /// with its address checksum.
    /// </summary>
    public class Google
    {
        private string _GooglePR_URL = "http://toolbarqueries.google.com/search?client=navclient-auto&ie=UTF-8&oe=UTF-8&features=Rank:&q=info:";

        /// <summary>
        /// Returns the count text exactly as the page shows it. Returns "-" when neither phrasing
        /// matches, which includes a failed request.
        /// </summary>
        public static string getBacklinkCount(string domain) {
            string data = HyperProxy.Request("http://www.google.co.uk/search?q=link:+" + domain);
            Regex re = new Regex("of about <b>(.*?)<\\/b>");
            Match m = re.Match(data);
            if (m.Success) {
                Group g = m.Groups[1];
                return g.ToString();
            }else {
                // This is the fallback for the shorter "of <b>n</b>" phrasing when the "of about"
                // form is absent.
                re = new Regex("of <b>(.*?)<\\/b>");
                m = re.Match(data);
                if (m.Success) {
                    Group g = m.Groups[1];
                    return g.ToString();
                }
            }
            return "-";
        }

        public static SearchResult[] Search(string search_text) {
            return Search(search_text, 0);
        }

        /// <summary>
        /// page is zero-based with ten results per page, so page 2 sends start=20. Returns null
        /// only if scraping throws.
        /// </summary>
        public static SearchResult[] Search(string search_text, int page)
        {
            List<SearchResult> results = new List<SearchResult>();
            int start = page * 10;
            try
            {
                string data = HyperProxy.Request("http://www.google.co.uk/search?q=" + HttpUtility.UrlEncode(search_text) + "&start=" + start);
                /*
                 * GOOGLE SEARCH OUTPUT FORMAT
                 * ---------------------------
                 * <h3 class="r">Title Link</h3>
                 * <a href="Destination">Title</a>
                 */
                Regex re = new Regex("<h3 .*?>(.*?)<\\/h3>");
                Match m = re.Match(data);
                while (m.Success)
                {
                    Group g = m.Groups[1];

                    //Regex for hyperlink information.
                    Regex re2 = new Regex("<a href=\"(.*?)\"");
                    Match m2 = re2.Match(g.ToString());

                    //regex for hyperlink text
                    Regex re3 = new Regex("<a.*?>(.*?)<\\/a>");
                    Match m3 = re3.Match(g.ToString());

                    // Advancing before the checks keeps the loop moving even when a heading holds
                    // no link.
                    m = m.NextMatch();

                    // Headings without both an href and anchor text are skipped rather than added
                    // with blanks.
                    if (m2.Success && m3.Success)
                    {

                        Group link = m2.Groups[1];
                        Group hyperlink_text = m3.Groups[1];
                        results.Add(new SearchResult(hyperlink_text.ToString(), link.ToString()));
                    }
                }
            }
            catch (Exception e) {
                //Couldn't query so return null.
                return null;
            }

            return results.ToArray();
        }

        //method to fetch PageRank information from Google, written to be unobstructive
        private string GetResponse(string _G_URL)
        {
            try
            {
                // Create a Response buffer and a buffer chunk and a builder
                StringBuilder ResponseBuffer = new StringBuilder();
                Byte[] BufferRead = new Byte[8192];
                
                    // Create a Web request and get the response
                    HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(_G_URL);
                    using (HttpWebResponse Response =
                                (HttpWebResponse)Request.GetResponse())
                    {
                    Stream ResponseStream = Response.GetResponseStream();

                    // Do the Read loop and don't care about the lenght of content, simply read
                    // what is there which is a chunk of 8K each read or less. Easier this way
                    // may be a bit less efficient because of an additional memory copy but
                    // .NET strings are easier to process as string then as an array of bytes.

                    string BufferString = null;
                    int Count = 0;    // Bytes read from ResponseStream
                    do
                    {
                        // Read the next buffer full
                        Count = ResponseStream.Read(BufferRead, 0, BufferRead.Length);

                        // If any bytes were returned convert to a string and append
                        if (Count != 0)
                        {
                            // Decoding each chunk separately is consistent for ASCII, because
                            // every byte maps to one character on its own.
                            BufferString = Encoding.ASCII.GetString(BufferRead, 0, Count);
                            ResponseBuffer.Append(BufferString);
                        }
                    } while (Count > 0);   // Till no more bytes are returned
                    }
                return ResponseBuffer.ToString();
            }
            catch (System.NotSupportedException _Exception1)
            {
                // Network, protocol and operation exceptions propagate to the caller. Only other
                // exceptions become "0".
                throw _Exception1;// Debug Throw
            }
            catch (System.Net.WebException _Exception2)
            {
                throw _Exception2;// Debug Throw
            }
            catch (System.Net.ProtocolViolationException _Exception3)
            {
                throw _Exception3;// Debug Throw
            }
            catch (System.InvalidOperationException _Exception4)
            {
                throw _Exception4;// Debug Throw
            }
            catch
            {
                return "0";// Pagerank:0 if Exception
            }
        }// private string GetResponse(string _G_URL)

        // Hash calculation function
        // Hash calculation. Compute the hashmark of the URL
        private string GetHash(string _SiteURL)
        {
            try
            {
                // Builds two running hashes over the same address with different seeds and
                // multipliers. Their bit groups are merged below into one number.
                long _Hash1 = StrToNum(_SiteURL, 0x1505, 0x21);
                long _Hash2 = StrToNum(_SiteURL, 0, 0x1003F);

                _Hash1 >>= 2;
                _Hash1 = ((_Hash1 >> 4) & 0x3FFFFC0) | (_Hash1 & 0x3F);
                _Hash1 = ((_Hash1 >> 4) & 0x3FFC00) | (_Hash1 & 0x3FF);
                _Hash1 = ((_Hash1 >> 4) & 0x3C000) | (_Hash1 & 0x3FFF);

                long _calc1 = ((((_Hash1 & 0x3C0) << 4) | (_Hash1 & 0x3C)) << 2) | (_Hash2 & 0xF0F);
                long _calc2 = ((((_Hash1 & 0xFFFFC000) << 4) | (_Hash1 & 0x3C00)) << 0xA) | (_Hash2 & 0xF0F0000);

                // Rendered in decimal, because CheckHash parses it back with Convert.ToInt64.
                return Convert.ToString(_calc1 | _calc2);
            }//try
            catch// Error, return 0 because it still crashes
            { return "0"; }
        }// private string GetHash(string _URL)

        //private function to check the hash
        private string CheckHash(string _HashNum)
        {
            try
            {
                long _CheckByte = 0;
                long _Flag = 0;

                long _HashLong = Convert.ToInt64(_HashNum);
                // The sign is dropped so every character of _HashString is a digit.
                if (_HashLong < 0) { _HashLong *= -1; }//if

                string _HashString = _HashLong.ToString();
                int _Length = _HashString.Length;

                // Walks the digits from the right and doubles every second one. Example: "1234"
                // sums 4 + 6 + 2 + 2 = 14, so the check is 10 - 4 = 6 and the result is "761234".
                for (int _Counter = _Length - 1; _Counter >= 0; _Counter--)
                {
                    char _ReIndex = _HashString[_Counter];

                    long _Node = Convert.ToInt64(_ReIndex.ToString());

                    if (1 == (_Flag % 2))
                    {
                        _Node += _Node;
                        // Sums the digits of the doubled value, so 7 doubles to 14 and counts as 1
                        // + 4 = 5.
                        _Node = (_Node / 10) + (_Node % 10);
                    }//if ($flag%2==1)
                    _CheckByte += _Node;
                    _Flag++;
                }//for ($i=$length-1; $i>=0; $i--)

                _CheckByte %= 10;
                if (0 != _CheckByte)
                {
                    _CheckByte = 10 - _CheckByte;
                    // With an odd digit count the check is halved, an odd one after adding nine:
                    // 9 stays 9 and 4 becomes 2.
                    if (1 == (_Flag % 2))
                    {
                        if (1 == (_CheckByte % 2))
                        {
                            _CheckByte += 9;
                        }//if ($checkbyte%2==1)
                        _CheckByte >>= 1;
                    }//if ($flag%2==1)
                }//if ($checkbyte!=0)

                // Blackbox - These are instructions from Google !!??
                if (9 == _HashString.Length) { _CheckByte += 5; }

                // Blackbox - These are instructions from Google !!??
                return "7" + _CheckByte.ToString() + _HashString;
            }//try
            catch
            { return "0"; }// Error, return 0 because it still crashes
        }// private string CheckHash(int _HashNum)

        //private function to obfuscate, used by GetHash()
        private long StrToNum(string _str, long _Chk, long _Magic)
        {
            try
            {
                // 2^32 = 4294967296 is exact as a double, so the conversion to long loses nothing.
                long _32BitEquivalent = Convert.ToInt64(Math.Pow(2, 32));
                int _count = _str.Length;

                for (int _counter = 0; _counter < _count; _counter++)
                {
                    _Chk *= _Magic;

                    // If the float is beyond the boundaries of integer (usually +/- 2.15e+9 = 2^31), 
                    // the result of converting to integer is undefined

                    // refer to http://www.php.net/manual/en/language.types.integer.php

                    // on 64-bit machines, add the shift to make it 32-bit
                    if (_Chk >= _32BitEquivalent)
                    {
                        // Reduces modulo 2^32, so 2^32 + 5 becomes 5. This keeps the next multiply
                        // well inside a long.
                        _Chk -= _32BitEquivalent * (_Chk / _32BitEquivalent);
                        _Chk = (_Chk < int.MinValue) ? (_Chk + _32BitEquivalent) : _Chk;
                    }//if

                    // Adds each character's UTF-16 code value after the multiply; 'a' adds 97.
                    _Chk += _str[_counter];
                }//for
            }//try
            catch
            { }//catch, do nothing
            return _Chk;
        }//private long StrToNum(string _str,long _Chk,long _Magic)

        //allow access to the URL we are querying
        public string GooglePR_URL
        {
            // Each ReturnPageRank query is this value with the address and checksum appended.
            get { return _GooglePR_URL; }
            set { _GooglePR_URL = value; }
        }

        //the main method
        public string ReturnPageRank(string _SiteURL)
        {
            // Returns the rank as text of at most two characters. Returns "0" on any exception or
            // empty reply.
            string _PageRank = "0";//initialise
            try
            {// Check for a result
                _SiteURL = CleanURL(_SiteURL);
                string _CH = CheckHash(GetHash(_SiteURL));
                string _Query = _GooglePR_URL + _SiteURL + "&ch=" + _CH;//byte0-1 for query
                string _Data = GetResponse(_Query);
                string _PR = null;

                // If any data is returned after the query
                if (_Data != null)
                {// Split query to obtain value after last colon
                    string[] _Raw;
                    // Splits into at most three parts, so "a:b:c:d" yields "c:d" as the third.
                    // Fewer parts make the index below throw, which sets _PR to null.
                    _Raw = _Data.Split(":".ToCharArray(), 3, StringSplitOptions.RemoveEmptyEntries);

                    // Clean the returned string if need be
                    try
                    {
                        _PR = _Raw[2].Replace("\r", "").Replace("\n", "").Replace("\0", "").Trim();
                        if (_PR != null)
                            if (_PR.Length > 2)
                            {
                                // Two characters are enough to hold a rank of 10.
                                _PR = _PR.Substring(0, 2);// chop off all redundant returns
                            }
                    }
                    catch
                    {
                        _PR = null;
                    }
                }

                // doctor the data into a value between 0 and 10
                if (_PR == null)
                    _PageRank = "0";
                else
                    if (_PR == "")
                        _PageRank = "0";
                    else
                        _PageRank = _PR;

            }// try
            catch
            {
                _PageRank = "0";// if exception, return 0
            }
            return _PageRank;
        }// public string ReturnPageRank(string _SiteURL)

        // cleanURL, to get rid of redundant portions i.e. search directives
        private string CleanURL(string _SiteURL)
        {
            // Cuts at the first '&', so "a.com/p?x=1&y=2" becomes "a.com/p?x=1". An '&' at index 0
            // leaves the address unchanged.
            int _pos = _SiteURL.IndexOf('&');
            if (_pos != -1)
                if (_pos > 0)
                    _SiteURL = _SiteURL.Substring(0, _pos);
            return _SiteURL;
        }//private string CleanURL(string _SiteURL)
    }
}
