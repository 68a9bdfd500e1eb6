/*
 * Loads keywords and their search volumes from a CSV file into a grid, fills in the remaining
 * columns for each keyword by fetching result pages and parsing them with regular expressions, and
 * writes the grid back out as CSV. Import fills columns 0 and 1, Research fills columns 2 through
 * 11 for rows whose column 2 is still empty, and Export writes every column of every committed
 * row. Page fetching goes through HyperProxy.Request, and PageRank and Google backlink counts come
 * from the Google class. The research loop runs on the UI thread, so the form handles no other
 * input until it ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LumenWorks.Framework.IO.Csv;

namespace Keyword_Research
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Non-greedy, so "&lt;b&gt;x&lt;/b&gt;" matches the two tags separately and keeps "x";
        /// without the "?" everything from the first "&lt;" to the last "&gt;" would be removed.
        /// </summary>
        private const string HTML_TAG_PATTERN = "<.*?>";

        private static string StripHTML(string inputString)
        {
            return System.Text.RegularExpressions.Regex.Replace
              (inputString, HTML_TAG_PATTERN, string.Empty);
        }

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The keyword goes into the query URL-encoded. A keyword already wrapped in quotes
        /// searches for the exact phrase.
        /// </summary>
        private string get_google_page(string keyword)
        {
            // Returns the raw response text that get_competition and get_number_one parse; if the
            // markup they look for is missing, they fall back to "0" and "-".
            return HyperProxy.Request("http://www.google.com/search?q=" + System.Web.HttpUtility.UrlEncode(keyword));
        }

        /// <summary>
        /// Returns the result count exactly as written on the page, commas included (e.g.
        /// "1,230,000"), or "0" when the phrase is not found; the value stays a string and is never
        /// parsed as a number.
        /// </summary>
        private string get_competition(string google_page)
        {
            System.Text.RegularExpressions.Regex myRegex1 =
                new System.Text.RegularExpressions.Regex("of about <b>(.*?)</b> for");

            System.Text.RegularExpressions.Match match = myRegex1.Match(google_page);

            if (match.Success)
            {
                System.Text.RegularExpressions.Group group = match.Groups[1];
                return group.ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Creates a new Google instance on each call; each keyword calls this twice, once for the
        /// domain and once for the full page address.
        /// </summary>
        private string get_pr(string url)
        {
            Google google = new Google();
            return google.ReturnPageRank(url);
        }

        /// <summary>
        /// Takes the first element with class "s" and the first cite inside it, with any markup
        /// stripped, and returns "-" when either match fails.
        /// </summary>
        private string get_number_one(string google_page)
        {
            System.Text.RegularExpressions.Regex myRegex1 =
                new System.Text.RegularExpressions.Regex("<div class=\"s\">(.*?)</div>");

            System.Text.RegularExpressions.Match match = myRegex1.Match(google_page);

            if (match.Success)
            {
                System.Text.RegularExpressions.Group group = match.Groups[1];
                String output = group.ToString();

                System.Text.RegularExpressions.Regex inner =
                   new System.Text.RegularExpressions.Regex("<cite>(.*?)</cite>");
                System.Text.RegularExpressions.Match inner_match = inner.Match(output);

                if (inner_match.Success)
                {
                    System.Text.RegularExpressions.Group inner_group = inner_match.Groups[1];
                    String number_one = Form1.StripHTML(inner_group.ToString());
                    // Drops the last three characters of the stripped text, e.g. a 15-character
                    // string keeps its first 12.
                    return number_one.Substring(0, number_one.Length - 3);
                }
            }

            return "-";
        }

        private string get_domain(string url)
        {
            int index = url.IndexOf('/');
            if (index != -1)
            {
                return url.Substring(0, index);
            }
            else
            {
                return url;
            }
        }

        private string get_google_links(string url)
        {
            return Google.getBacklinkCount(url);
        }

        private string get_yahoo_links(string url)
        {
            string yahoo;

            // The address is concatenated into the query string without URL encoding.
            yahoo = HyperProxy.Request("http://siteexplorer.search.yahoo.com/search?p=" + url + "&bwm=i&bwmo=d&bwmf=u");

            // Captures the text between "Inlinks (" and the next ")", e.g. "Inlinks (1,234)" gives
            // "1,234"; the method returns "0" when it is absent.
            System.Text.RegularExpressions.Regex myRegex1 =
                new System.Text.RegularExpressions.Regex("Inlinks \\((.*?)\\)");

            System.Text.RegularExpressions.Match match = myRegex1.Match(yahoo);

            if (match.Success)
            {
                System.Text.RegularExpressions.Group group = match.Groups[1];
                return group.ToString();
            }
            else
            {
                return "0";
            }
        }

        private string quote(string input)
        {
            return "\"" + input + "\"";
        }

        /// <summary>
        /// Wraps the input in double quotes and appends a comma, e.g. abc becomes "abc", so that
        /// fields can be joined into one CSV line.
        /// </summary>
        private string format(string input)
        {
            return quote(input) + ",";
        }



        /// <summary>
        /// Builds one CSV line of ten quoted, comma-terminated fields in the same order as the
        /// export header, but without the traffic and #1 domain fields, so the line ends with a
        /// comma and has no newline.
        /// </summary>
        private string get_results(string keyword)
        { 
            string google_page = get_google_page(keyword);
            string google_quote_page = get_google_page(quote(keyword));

            string competition = format(get_competition(google_page));
            string quoted_comp = format(get_competition(google_quote_page));

            // The #1 result is taken from the exact-phrase (quoted) search, not from the plain
            // one.
            string number_one = get_number_one(google_quote_page);
            string google_number_one = format(number_one);

            string number_one_domain = get_domain(number_one);
            string domain_pr = format(get_pr(number_one_domain));
            string page_pr = format(get_pr(number_one));

            string google_domain_links = format(get_google_links(number_one_domain));
            string google_page_links = format(get_google_links(number_one));

            string yahoo_domain_links = format(get_yahoo_links(number_one_domain));
            string yahoo_page_links = format(get_yahoo_links(number_one));

            return format(keyword) +
                   competition +
                   quoted_comp +
                   google_number_one +
                   domain_pr +
                   page_pr +
                   google_domain_links +
                   google_page_links +
                   yahoo_domain_links +
                   yahoo_page_links;
        }

        private void button1_Click(object sender, EventArgs e)
        {
          
        }


        /// <summary>
        /// Walks every grid row, including the blank new-row whose null keyword makes the loop skip
        /// it, so with Step 1 the progress bar reaches its maximum, the row count, after the last
        /// row.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            button2.Enabled = false;


            // Reset before Maximum changes, so the bar starts from empty on each run.
            progressBar1.Value = progressBar1.Minimum;
            progressBar1.Maximum = dataGridView1.Rows.Count;


            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {

                progressBar1.PerformStep();
                // Yellow marks the row in progress; the white reset after the if runs for every
                // row, whether or not it was researched.
                dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                // Moving the current cell scrolls the grid to the row being processed.
                dataGridView1.CurrentCell = dataGridView1[0, i];

                // Only rows with a non-empty keyword and an empty Competition cell are researched;
                // because get_competition never returns null, a second run skips rows already
                // filled.
                if (dataGridView1[0, i].Value != null && dataGridView1[0, i].Value.ToString() != "" && dataGridView1[2,i].Value == null)
                {
                    // Main part


                    string keyword = dataGridView1[0, i].Value.ToString();
                    string google_page = get_google_page(keyword);
                    string google_quote_page = get_google_page(quote(keyword));

                    string competition = get_competition(google_page);
                    string quoted_comp = get_competition(google_quote_page);

                    // As in get_results, the #1 result comes from the quoted search.
                    string number_one = get_number_one(google_quote_page);

                    string number_one_domain = get_domain(number_one);
                    string domain_pr = get_pr(number_one_domain);
                    string page_pr = get_pr(number_one);

                    string google_domain_links = get_google_links(number_one_domain);
                    string google_page_links = get_google_links(number_one);

                    string yahoo_domain_links = get_yahoo_links(number_one_domain);
                    string yahoo_page_links = get_yahoo_links(number_one);



                    // Indexes follow the grid's column order: 2 competition, 3 quoted competition,
                    // 4 #1 page, 5 #1 domain, 6 domain PR, 7 page PR, 8 and 9 Google links, 10 and
                    // 11 Yahoo links; column 1 keeps the imported traffic.
                    dataGridView1[2, i].Value = competition;
                    dataGridView1[3, i].Value = quoted_comp;

                    dataGridView1[4, i].Value = number_one;
                    dataGridView1[5, i].Value = number_one_domain;
                    dataGridView1[6, i].Value = domain_pr;
                    dataGridView1[7, i].Value = page_pr;
                    dataGridView1[8, i].Value = google_domain_links;
                    dataGridView1[9, i].Value = google_page_links;
                    dataGridView1[10, i].Value = yahoo_domain_links;
                    dataGridView1[11, i].Value = yahoo_page_links;


                    // Waits one second after each researched row; Refresh repaints the grid now,
                    // since the UI thread stays in this loop and would not otherwise paint until
                    // it ends.
                    System.Threading.Thread.Sleep(1000);
                    dataGridView1.Refresh();
                }
                    dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;

            }



            button2.Enabled = true;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Trims only leading and trailing brackets, e.g. "[red shoes]" gives "red shoes"; inner
        /// brackets stay.
        /// </summary>
        private string strip_brackets(string keyphrase)
        {
            char[] charsToTrim = { '[', ']' };
            return keyphrase.Trim(charsToTrim);
        }

        /// <summary>
        /// Imports a CSV with a header row: column 0 becomes the keyword with brackets trimmed, and
        /// the column headed exactly "Global Monthly Search Volume" becomes traffic; all other
        /// columns are ignored.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {

            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                System.IO.Stream fileStream = null;
                System.IO.StreamReader reader;
                CsvReader csvreader;
                string[] headers;
                int volume_col_index;
                int x;
                string[] newRow;

                try
                {
                    fileStream = fdlg.OpenFile();
                    reader = new System.IO.StreamReader(fileStream);
                    csvreader = new CsvReader(reader, true);
                    headers = csvreader.GetFieldHeaders();
                    volume_col_index = -1; // position of "Global Monthly Search Volume" column
                    // If that header appears more than once, the last match wins.
                    for (x = 0; x < csvreader.FieldCount; x++) {
                        if (headers[x] == "Global Monthly Search Volume")
                        {
                            volume_col_index = x;
                        }
                    }

                    // Checked before the grid is cleared, so a file without the header leaves the
                    // existing rows untouched.
                    if (volume_col_index == -1)
                    {
                        // not found
                        throw new System.Exception("Badly formed file: Couldn't locate \"Global Monthly Search Volume\" header");
                    }

                    // Replaces all earlier rows, research results included.
                    dataGridView1.Rows.Clear();

                    while (csvreader.ReadNextRecord())
                    {
                        // The two values fill only the first two columns; the research columns
                        // stay null, which is what the Research loop uses to pick rows to process.
                        newRow = new string[] { strip_brackets(csvreader[0]), csvreader[volume_col_index] };
                        dataGridView1.Rows.Add(newRow);
                    }
                }
                catch (Exception ex)
                {
                    // On any error the message names the file, the stream is closed, and the grid
                    // keeps whatever rows were added before the failure.
                    string errMsg = ex.Message + "\n\nCannot open " + fdlg.FileName;
                    MessageBox.Show(errMsg, "Open error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fileStream != null) fileStream.Close();
                    return;
                }
                reader.Close();
                fileStream.Close();

            }

        }

        /// <summary>
        /// Writes a header of twelve names matching the twelve grid columns, then one line per
        /// committed row, with each cell in double quotes followed by a comma and each line ending
        /// in "\n".
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            SaveFileDialog fdlg = new SaveFileDialog();
            fdlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                System.IO.Stream fileStream = fdlg.OpenFile();
                System.IO.StreamWriter writer = new System.IO.StreamWriter(fileStream);
                try
                {
                    writer.Write("Keywords,");
                    writer.Write("Monthly Search Volume,");
                    writer.Write("Competition,");
                    writer.Write("Quoted Competition,");
                    writer.Write("Google #1 Page,");
                    writer.Write("Google #1 Domain,");
                    writer.Write("Domain PR,");
                    writer.Write("Page PR,");
                    writer.Write("Google Domain Links,");
                    writer.Write("Google Page Links,");
                    writer.Write("Yahoo Domain Links,");
                    writer.Write("Yahoo Page Links,\n");
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        // Skips the grid's blank new-row.
                        if (dataGridView1.Rows[i].IsNewRow) continue;
                        for (int j = 0; j < dataGridView1.Columns.Count; j++)
                        {
                            // A null cell is concatenated as an empty string, so it is written as
                            // "",.
                            writer.Write("\"" + dataGridView1[j, i].Value + "\",");
                        }
                        writer.Write("\n");
                    }
                }
                catch (Exception ex)
                {
                    string errMsg = ex.Message + "\n\nCannot save " + fdlg.FileName;
                    MessageBox.Show(errMsg, "Open error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs after both success and failure, so whatever was written is flushed
                    // before the stream closes.
                    writer.Flush();
                    fileStream.Close();
                }
            }
           
        }

        /// <summary>
        /// Resizes the grid and progress bar from the outer window size, e.g. a width of 900 gives
        /// a grid 870 wide and a progress bar 440 wide.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            dataGridView1.Width = this.Width - 30;
            dataGridView1.Height = this.Height - 100;
            progressBar1.Width = this.Width- 460;
        }


       

       
    }
}
