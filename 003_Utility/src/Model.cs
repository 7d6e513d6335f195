/*
 * A Newtonsoft-serializable record with an int i, strings n and e, and a QueryCount counter; the
 * strings start empty rather than null, and the numbers start at 0.
 */
namespace Utility
{
 [Newtonsoft.Json.JsonObject]
    public class Model
    {
        private int _i =0;
        [Newtonsoft.Json.JsonProperty]
        public int i { get => _i; set => _i = value; }


        private string _n="";
        [Newtonsoft.Json.JsonProperty]
        public string n { get =>_n; set => _n = value; }

        private string _e="";
        [Newtonsoft.Json.JsonProperty]
        public string e { get => _e; set => _e = value; }


        private int _count = 0;
        public int QueryCount { get => _count; set => _count = value; }
    }
}
