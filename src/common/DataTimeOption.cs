/*
 * Holds one time entry with three integer bid values plus check and selection flags.
 */
namespace DalmeRex.common
{
    internal class DataTimeOption
    {
        public bool Chk { get; set; }
        public string Time { get; set; }
        public int BidAmt { get; set; }
        public int BidAmt2 { get; set; }
        public int BidAmt3 { get; set; }
        public bool Selected { get; set; }
    }
}
