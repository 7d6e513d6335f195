/*
 * JSON-serializable pair of a photo id and its source string.
 */
using Newtonsoft.Json;

namespace Utility
{
    [JsonObject]
    public class Dataimg
    {
        /// <summary>
        /// Both backing fields start as empty strings, so an instance that has never been set
        /// serializes "" rather than null.
        /// </summary>
        private string _photo_id = "";
        private string _src = "";

        [JsonProperty]
        public string photo_id
        {
            get
            {
                return _photo_id;
            }
            set
            {
                _photo_id = value;
            }
        }

        [JsonProperty]
        public string src
        {
            get
            {
                return _src;
            }
            set
            {
                _src = value;
            }
        }
    }
}
