/*
 * Holds an integer bid amount and a boolean flag, with no behavior.
 */
namespace DalmeRex.common
{
    public class AdAttrData
    {
        public int bidAmt { get; set; }
        public bool useGroupBidAmt { get; set; }
    }
}
