/*
 * Drives the main form through its buttons and checks what lands in the grid, in files and in the
 * progress bar, while a shared search server process answers the web queries. xUnit builds a fresh
 * form for each test through the constructor and closes it in Dispose, so no grid rows carry over
 * between tests. Click presses a button and answers each dialog it opens by running the given
 * callbacks from a timer. Field reaches private controls by reflection, and Row reads a grid row
 * back as strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Keyword_Research.Tests
{
    /// <summary>
    /// The fixture starts one server for the whole class. Tests run one at a time because they
    /// share the process-wide proxy setting and Application.OpenForms.
    /// </summary>
    public class FormTests : IClassFixture<SearchServer>, IDisposable
    {
        private Form1 form = new Form1();
        private DataGridView grid;

        public FormTests()
        {
            form.Show();
            grid = Field<DataGridView>("dataGridView1");
        }

        public void Dispose()
        {
            form.Close();
        }

        /// <summary>
        /// Reads a private instance field of Form1 by its exact name. A wrong name makes GetField
        /// return null and the call throw.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Depth-first search through nested controls. It returns the first match, or null when no
        /// descendant passes the test.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> test) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T match && test(match)) return match;
                T inner = Find(child, test);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>
        /// Stripping '&amp;' lets "Open" match a mnemonic caption such as "&amp;Open". A null title
        /// skips the caption check.
        /// </summary>
        private static Action<Form> Press(string title, string button)
        {
            return dialog =>
            {
                if (title != null) Assert.Equal(title, dialog.Text);
                Find<Button>(dialog, b => b.Text.Replace("&", "") == button).PerformClick();
            };
        }

        private static Action<Form> Choose(string path, string button)
        {
            return dialog =>
            {
                // The editable combo box is the file-name box, so typing the path there selects
                // the file.
                Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press(null, button)(dialog);
            };
        }

        // Clicks the button and answers each dialog that opens, in turn, with the next answer.
        // The timer is stopped and every dialog closed even when an answer fails.
        private void Click(string button, params Action<Form>[] answers)
        {
            // Dialogs already answered, in the order they appeared. Their count also indexes the
            // next answer.
            List<Form> opened = new List<Form>();
            Exception failure = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // PerformClick blocks until the handler returns, so the Tick handler does the
                // answering. Tick still fires while a modal dialog pumps messages.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && !opened.Contains(f));
                if (dialog == null) return;
                opened.Add(dialog);
                try
                {
                    // If the button opens more dialogs than there are answers, the indexer throws.
                    // The catch then records that failure and closes the dialog so the click can
                    // finish.
                    answers[opened.Count - 1](dialog);
                }
                catch (Exception ex)
                {
                    // Only the first failure is kept, because later ones usually follow from it.
                    failure = failure ?? ex;
                    dialog.Close();
                }
            };
            timer.Start();
            try
            {
                Field<Button>(button).PerformClick();
            }
            finally
            {
                timer.Stop();
                foreach (Form dialog in opened.Where(f => !f.IsDisposed)) dialog.Close();
            }
            if (failure != null) throw failure;
            // A dialog that never opened leaves the count short of the answers and fails here.
            Assert.Equal(answers.Length, opened.Count);
        }

        private string[] Row(int i)
        {
            // Cells with no value come back as null, not as empty strings.
            return Enumerable.Range(0, grid.Columns.Count).Select(j => (string)grid[j, i].Value).ToArray();
        }

        private static string TempFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // When text is null, no file is created and only a fresh, unused path is returned.
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void StartShowsTheGridAndResizesItWithTheWindow()
        {
            Assert.Equal(12, grid.Columns.Count);
            Assert.Equal("Keyword", grid.Columns[0].HeaderText);
            Assert.Equal("Yahoo Page Links", grid.Columns[11].HeaderText);

            form.Width = 900;

            Assert.Equal(870, grid.Width);
            Assert.Equal(440, Field<ProgressBar>("progressBar1").Width);
        }

        [Fact]
        public void ImportFillsKeywordAndTrafficFromTheVolumeColumn()
        {
            // A row added before the import shows that importing replaces the grid's contents.
            grid.Rows.Add("old keyword", "1");
            string csv = TempFile("Keyword,Competition,Global Monthly Search Volume,Local Monthly Searches\n" +
                                  "[red shoes],0.8,\"1,000\",880\n" +
                                  "\"running, shoes\",0.5,2400,1900\n");

            Click("button1", Choose(csv, "Open"));

            Assert.Equal(3, grid.Rows.Count);
            // Quotes and square brackets are removed, and the volume keeps its comma as text.
            // Competition goes unfilled, so cell 2 of row 0 is null.
            Assert.Equal(new[] { "red shoes", "1,000" }, Row(0).Take(2));
            Assert.Equal(new[] { "running, shoes", "2400" }, Row(1).Take(2));
            Assert.Null(grid[2, 0].Value);
        }

        [Fact]
        public void ImportWithoutTheVolumeHeaderShowsAnErrorAndKeepsTheGrid()
        {
            grid.Rows.Add("old keyword", "1");
            string csv = TempFile("Keyword,Searches\nred shoes,1000\n");

            Click("button1", Choose(csv, "Open"), Press("Open error", "OK"));

            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(new[] { "old keyword", "1" }, Row(0).Take(2));
        }

        [Fact]
        public void ExportWritesTheHeaderAndEachRowAsQuotedFields()
        {
            grid.Rows.Add("red shoes", "1000", "7", "5");
            string csv = TempFile(null);

            Click("button3", Choose(csv, "Save"));

            string[] lines = File.ReadAllText(csv).Split('\n');
            Assert.Equal("Keywords,Monthly Search Volume,Competition,Quoted Competition,Google #1 Page,Google #1 Domain," +
                         "Domain PR,Page PR,Google Domain Links,Google Page Links,Yahoo Domain Links,Yahoo Page Links,", lines[0]);
            // Every cell, empty ones included, is written quoted and followed by a comma.
            Assert.Equal("\"red shoes\",\"1000\",\"7\",\"5\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",", lines[1]);
        }

        [Fact]
        public void ResearchFillsEachNewKeywordFromTheSearchServices()
        {
            grid.Rows.Add("running shoes", "2400");
            grid.Rows.Add("leather shoes", "880");
            grid.Rows.Add("purple umbrella", "10");
            grid.Rows.Add();
            grid.Rows.Add("red shoes", "1000", "done");

            Click("button2");

            // From stubs/web.json: hits, the #1 page of the exact phrase, its toolbar ranks,
            // the pages that link to it, and those of them on other domains.
            Assert.Equal(new[] { "running shoes", "2400", "7", "5", "shoeworld.example", "shoeworld.example", "10", "10", "4", "4", "2", "2" }, Row(0));
            Assert.Equal(new[] { "leather shoes", "880", "2", "1", "footguide.example/shoe-care", "footguide.example", "7", "4", "4", "1", "2", "0" }, Row(1));
            // Rows 3 and 4 show that a blank row, and a row whose third cell is already set, are
            // left untouched.
            Assert.Equal(new[] { "purple umbrella", "10", "0", "0", "-", "-", "0", "0", "-", "-", "0", "0" }, Row(2));
            Assert.All(Row(3), Assert.Null);
            Assert.Equal(new[] { "red shoes", "1000", "done", null }, Row(4).Take(4));
            Assert.Equal(grid.Rows.Count, Field<ProgressBar>("progressBar1").Value);
        }

        [Fact]
        public void RankQueriesOnOneInstanceEachAskForTheirOwnAddress()
        {
            Google google = new Google();

            // Two queries on one instance return different ranks, so each query uses its own
            // address rather than a remembered one.
            Assert.Equal("10", google.ReturnPageRank("shoeworld.example"));
            Assert.Equal("4", google.ReturnPageRank("footguide.example/shoe-care"));
        }

        [Fact]
        public void RankChecksumHalvesTheCheckDigitOfAnOddDigitCount()
        {
            // CheckHash is private, so it is reached by reflection.
            MethodInfo checkHash = typeof(Google).GetMethod("CheckHash", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Equal("71123", checkHash.Invoke(new Google(), new object[] { "123" }));
            Assert.Equal("79100", checkHash.Invoke(new Google(), new object[] { "100" }));
        }

        [Fact]
        public void SearchReturnsOneResultsPageInTheServiceOrder()
        {
            SearchResult[] results = Google.Search("leather");

            Assert.Equal(new[] { "Red Shoes at Shoe World :: http://shoeworld.example/red-shoes",
                                 "Caring for leather shoes :: http://footguide.example/shoe-care" },
                         results.Select(r => r.ToString()));
        }
    }
}
