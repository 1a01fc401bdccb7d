/*
 * Holds one customer's refundable amount with a status flag and a type string.
 */
using System;

namespace DalmeRex.common
{
    class DataBizMoney
    {
        public string CustomerId { get; set; }
        public int RefundableAmt { get; set; }
        public bool Status { get; set; }
        public string Type { get; set; }
    }
}
