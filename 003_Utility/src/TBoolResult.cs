/*
 * Server reply base with Status and Message, and a generic outcome pairing success with data, text
 * and an error kind.
 */
using Utility.Data.Enum;

namespace Utility
{
    public class Result
    {
        public string Status { get; set; }

        public string Message { get; set; }
    }

    public class TBoolResult<T>
    {
        public bool Result { get; set; }

        public T Data { get; set; }

        public string Message { get; set; }

        public ErrorType ErrorType { get; set; }
    }
}
