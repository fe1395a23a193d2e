using System;
using System.Collections.Generic;

namespace Records
{
    /// <summary>
    /// One card read of a reader: its serial number, the card number and the time of the read.
    /// </summary>
    public class Record
    {
        public int ReaderID { get; set; }
        public string CardID { get; set; }
        public DateTime Time { get; set; }
    }

    public class RecordList : List<Record>
    {
    }
}
