/*
 * Holds one keyword's bid settings: keyword, customer, ad group and campaign ids, a lock flag,
 * inspection and status values, the bid amount, whether the group bid is used, and nested quality
 * and managed-keyword objects.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace DalmeRex.common
{
    class BidData
    {
        public string nccKeywordId { get; set; }
        public string keyword { get; set; }
        public string customerId { get; set; }
        public string nccAdgroupId { get; set; }
        public string nccCampaignId { get; set; }
        public Boolean userLock { get; set; }
        public string inspectStatus { get; set; }
        public int bidAmt { get; set; }
        public Boolean useGroupBidAmt { get; set; }
        public string regTm { get; set; }
        public string status { get; set; }
        public string statusReason { get; set; }
        public NccQi nccQi { get; set; }
        public ManagedKeyword managedKeyword { get; set; }
    }
}
