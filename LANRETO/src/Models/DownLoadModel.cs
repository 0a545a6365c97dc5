/*
 * Plain data holder with only auto-properties and no logic; ids and state are ints while dates,
 * size, version and percentage are strings, so any parsing or formatting is left to the code that
 * reads them.
 */
using System.Windows.Forms;

namespace LANRETO.Models
{
    public class DownLoadModel
    {
        public string imgSrc { get; set; }
        public int catalogid { get; set; }
        public string version { get; set; }
        public int state { get; set; }
        public string updatedate { get; set; }
        public string last_breifId { get; set; }
        public string last_imgId { get; set; }
        public string percentage { get; set; }
        public string name { get; set; }
        public int bookId { get; set; }
        public int typeId { get; set; }
        public int ccatalogid { get; set; }
        public string size {get;set;}
        public string createdate {get;set;}
    }
}
