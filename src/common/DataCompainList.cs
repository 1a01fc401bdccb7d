/*
 * Holds one campaign's settings and status: type, owner, daily budget, delivery and tracking
 * modes, lock flags and channel keys. Unlike DataBid, the flags here such as DelFlag, UserLock,
 * UseDailyBudget and UsePeriod are strings, as is ExpectCost, so values do not move between the
 * two types without conversion.
 */
using DalmeRex.wManage;

namespace DalmeRex.common
{
    public class DataCompainList
    {
        public string CampaignTp
        {
            get;
            set;
        }

        public string CustomerId
        {
            get;
            set;
        }

        /// <summary>
        /// The only numeric property; it reads 0 when unset, which this class does not tell apart
        /// from a real zero budget.
        /// </summary>
        public int DailyBudget
        {
            get;
            set;
        }

        public string DelFlag
        {
            get;
            set;
        }

        public string DeliveryMethod
        {
            get;
            set;
        }

        public string ExpectCost
        {
            get;
            set;
        }

        public string MigType
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string NccCampaignId
        {
            get;
            set;
        }

        public string RegTm
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string StatusReason
        {
            get;
            set;
        }

        public string TrackingMode
        {
            get;
            set;
        }

        public string UseDailyBudget
        {
            get;
            set;
        }

        public string UsePeriod
        {
            get;
            set;
        }

        public string UserLock
        {
            get;
            set;
        }

        public string PcChannelKey
        {
            get;
            set;
        }

        public string MobileChannelKey
        {
            get;
            set;
        }

    }
}
