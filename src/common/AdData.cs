/*
 * Carries a product name attached to DataBid through its adData property.
 */
using DalmeRex.wManage;

namespace DalmeRex.common
{
    public class AdData
    {
        public string productName { get; set; }
    }
}
