/*
 * A serializable pair of int i and string n that defaults to 0 and an empty string, not null.
 */
namespace Utility
{
    [Newtonsoft.Json.JsonObject]
    public class Trim
    {
        private int _i = 0;
        [Newtonsoft.Json.JsonProperty]
        public int i { get => _i; set => _i = value; }


        private string _n = "";
        [Newtonsoft.Json.JsonProperty]
        public string n { get => _n; set => _n = value; }
    }

}
