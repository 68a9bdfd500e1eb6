// Stand-in for the LumenWorks CSV reader, which no registry here serves. It holds only what
// Form1.button1_Click_1 calls and hands the parsing on to CsvHelper's CsvParser.
using System.Globalization;
using System.IO;
using CsvHelper;

namespace LumenWorks.Framework.IO.Csv
{
    public class CsvReader
    {
        private CsvParser parser;
        private string[] headers = new string[0];
        private string[] record;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            parser = new CsvParser(reader, CultureInfo.InvariantCulture);
            if (hasHeaders && parser.Read())
            {
                headers = parser.Record;
            }
        }

        public string[] GetFieldHeaders()
        {
            return headers;
        }

        public int FieldCount
        {
            get { return headers.Length; }
        }

        public bool ReadNextRecord()
        {
            if (!parser.Read())
            {
                return false;
            }
            record = parser.Record;
            return true;
        }

        public string this[int field]
        {
            get { return record[field]; }
        }
    }
}
