/*
 * Holds one row of group data, including twenty-four numbered integer bid slots, and orders rows
 * by Name. Natural ordering goes through CompareTo, while the two static factories return
 * comparers for ascending or descending Name sorts in non-generic collections. All three orderings
 * look only at Name and ignore every other property.
 */
using System;
using System.Collections;

namespace DalmeRex.common
{
    class DataGroupSchedule : IComparable
    {
        int IComparable.CompareTo(object right)
        {
            // Any argument that is not this type, null included, throws ArgumentException before
            // the cast, so the cast below cannot fail.
            if (!(right is DataGroupSchedule)) {
                throw new ArgumentException("Argument not a customer", "right");
            }
            DataGroupSchedule rightq = (DataGroupSchedule)right;
            return this.CompareTo(rightq);
        }

        public int CompareTo(DataGroupSchedule right)
        {
            // Uses culture-sensitive string comparison; a null Name on this instance throws
            // NullReferenceException, while a null Name on right sorts right first.
            return this.Name.CompareTo(right.Name);
        }

        public static IComparer sortKeywordAscending()
        {
            return new sortKeywordAscendingHelper();
        }
        private class sortKeywordAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                // Casts without a type check, so an element of another type throws
                // InvalidCastException; String.Compare itself places a null Name first.
                DataGroupSchedule c1 = (DataGroupSchedule)a;
                DataGroupSchedule c2 = (DataGroupSchedule)b;
                return String.Compare(c1.Name, c2.Name);
            }
        }

        public static IComparer sortKeywordDescending()
        {
            return new sortKeywordDescendingHelper();
        }
        private class sortKeywordDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataGroupSchedule c1 = (DataGroupSchedule)a;
                DataGroupSchedule c2 = (DataGroupSchedule)b;
                // Swapping the arguments reverses the order: for names "a" and "b" this returns a
                // positive value, so "b" sorts first.
                return String.Compare(c2.Name, c1.Name);
            }
        }

        public bool Chk { get; set; }
        public string Name { get; set; }
        public string NccAdgroupId { get; set; }
        public string NccCampaignId { get; set; }
        public string NccCampaignName { get; set; }
        public string Type { get; set; }
        public int Order { get; set; }
        public int Range { get; set; }
        public float BasicBidAmt { get; set; }
        /// <summary>
        /// Twenty-four separate numbered bid slots, TIME1 through TIME24; nothing here ties them to
        /// BasicBidAmt or BidAmt.
        /// </summary>
        public int BidAmt_TIME1 { get; set; }
        public int BidAmt_TIME2 { get; set; }
        public int BidAmt_TIME3 { get; set; }
        public int BidAmt_TIME4 { get; set; }
        public int BidAmt_TIME5 { get; set; }
        public int BidAmt_TIME6 { get; set; }
        public int BidAmt_TIME7 { get; set; }
        public int BidAmt_TIME8 { get; set; }
        public int BidAmt_TIME9 { get; set; }
        public int BidAmt_TIME10 { get; set; }
        public int BidAmt_TIME11 { get; set; }
        public int BidAmt_TIME12 { get; set; }
        public int BidAmt_TIME13 { get; set; }
        public int BidAmt_TIME14 { get; set; }
        public int BidAmt_TIME15 { get; set; }
        public int BidAmt_TIME16 { get; set; }
        public int BidAmt_TIME17 { get; set; }
        public int BidAmt_TIME18 { get; set; }
        public int BidAmt_TIME19 { get; set; }
        public int BidAmt_TIME20 { get; set; }
        public int BidAmt_TIME21 { get; set; }
        public int BidAmt_TIME22 { get; set; }
        public int BidAmt_TIME23 { get; set; }
        public int BidAmt_TIME24 { get; set; }
        public string Use { get; set; }


        public int BidAmt { get; set; }
        public Boolean IsBlue { get; set; }
        public Boolean IsRed { get; set; }
        public Boolean Selected { get; set; }
    }
}
