/*
 * Wraps a single IP address string with no other data.
 */
namespace DalmeRex.common
{
    internal class DataNaverIP
    {
        public string IP { get; set; }
    }
}
