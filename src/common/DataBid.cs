/*
 * Models one row of a bid grid: campaign, ad group, keyword and ad ids, review and on/off status,
 * bid amounts, price limits, rank values, display flags and attached keyword, quality and product
 * objects. The class declares no constructor and no initializers, so until a caller assigns them
 * every string and object property is null, every int is 0 and every bool false. Rows can be
 * ordered by Keyword through IComparable, or by a chosen field through the static factories. Each
 * factory hands out a private IComparer for Keyword, BidAmt, CpcPrice, CurrentOrder, MaxPrice,
 * MinPrice or P1 to P5, in either direction.
 */
using DalmeRex.wManage;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DalmeRex.common
{
    //키워드
    //Campaign래벨
    public class DataBid : IComparable
    {
        /// <summary>
        /// 체크 Dummy 컬럼
        /// </summary>
        public Boolean Chk { get; set; }

        /// <summary>
        /// 사용자Id
        /// </summary>
        public string CustomerId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 캠페인 타입(검색만:SHOPPING, 파워링크:WEB_SITE, 브랜드검색:BRAND_SEARCH, 
        /// </summary>
        public string CampaignTp
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 소재아이디
        /// </summary>
        public string NccAdId
        {
            get;
            set;
        }

        /// <summary>
        /// wf 그룹아이디
        /// </summary>
        public string CpcGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 콘텐츠그룹아이디(그룹 아이디)
        /// </summary>
        public string NccCampaignId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 캠페인명
        /// </summary>
        public string NccCampaignName
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 광고그룹아이디
        /// </summary>
        public string NccAdgroupId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 키워드 아이디
        /// </summary>
        public string NccKeywordId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 키워드정보
        /// </summary>
        public ManagedKeyword managedKeyword
        {
            get;
            set;
        }

        /// <summary>
        /// pl 최대 광고 위치
        /// </summary>
        public int PCPLMaxDepth
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 품질점수 정보
        /// </summary>
        public NccQi nccQi
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 검수상태(APPROVED: 승인, ADLOG: 검수중, DENIED: 승인거절)
        /// </summary>
        public string InspectStatus
        {
            get;
            set;
        }

        /// <summary>
        /// ncc ON/OFF 상태(ELIGIBLE:ON, PAUSED:일시중지)
        /// </summary>
        public string Status
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 상태 원인 코드
        /// </summary>

        public string StatusReason
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 상태 원인 코드2
        /// </summary>
        public string StatusReason2
        {
            get;
            set;
        }

        /// <summary>
        /// 그룹입찰가 적용
        /// </summary>

        public Boolean UseGroupBidAmt
        {
            get;
            set;
        }

        /// <summary>
        /// Attached AdData, whose only shown member is productName; nothing here fills it from
        /// Reference, which carries its own productName.
        /// </summary>
        public AdData adData
        {
            get;
            set;
        }

        public AdAttrData AdAttr
        {
            get;
            set;
        }

        /// <summary>
        /// Product details such as prices, image and up to four category levels; no member of this
        /// class reads it or keeps it in step with the price fields.
        /// </summary>
        public ReferenceData Reference
        {
            get;
            set;
        }

        /// <summary>
        /// A bool here, while DataCompainList.UserLock is a string, so copying one into the other
        /// needs an explicit conversion.
        /// </summary>
        public Boolean UserLock
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Sort key for CompareTo and the Keyword comparers; CompareTo needs it non-null on the
        /// instance being compared, while the comparers accept null and place it first in ascending
        /// order.
        /// </summary>
        public string Keyword
        {
            get;
            set;
        }

        /// <summary>
        /// Set independently of Keyword; no member here derives one from the other, so changing
        /// Keyword leaves this value as it was.
        /// </summary>
        public string KeywordSearch
        {
            get;
            set;
        }

        public string ReferenceKey
        {
            get;
            set;
        }

        public Boolean Enable
        {
            get;
            set;
        }

        /// <summary>
        /// A bool here but a string in DataCompainList, so values moved between the two types need
        /// converting.
        /// </summary>
        public Boolean DelFlag
        {
            get;
            set;
        }

        /// <summary>
        /// RegTm and EditTm are kept as plain strings and never parsed here, so sorting them as
        /// text matches time order only when every value shares one fixed-width format.
        /// </summary>
        public string RegTm
        {
            get;
            set;
        }

        public string EditTm
        {
            get;
            set;
        }

        public string View
        {
            get;
            set;
        }

        /// <summary>
        /// Key of sortBidAmtAscending and sortBidAmtDescending; an unset row holds 0, so such rows
        /// come first in ascending order and last in descending.
        /// </summary>
        public int BidAmt
        {
            get;
            set;
        }

        public int BidAmtTemp
        {
            get;
            set;
        }

        /// <summary>
        /// Key of the CpcPrice comparers; no code here clamps it between MinPrice and MaxPrice or
        /// ties it to BidAmt.
        /// </summary>
        public int CpcPrice
        {
            get;
            set;
        }

        /// <summary>
        /// MinPrice and MaxPrice each have their own pair of comparers; nothing here requires
        /// MinPrice to be at most MaxPrice.
        /// </summary>
        public int MinPrice
        {
            get;
            set;
        }

        public int MaxPrice
        {
            get;
            set;
        }

        public int GapValue
        {
            get;
            set;
        }

        /// <summary>
        /// Not the key used by sortOrderAscending and sortOrderDescending; those compare
        /// CurrentOrder, so sorting rows by rank ignores this value.
        /// </summary>
        public int Order
        {
            get;
            set;
        }

        public int SiteOrder
        {
            get;
            set;
        }

        public int OrderLength
        {
            get;
            set;
        }
        
        public int Range
        {
            get;
            set;
        }

        /// <summary>
        /// Key of the Order comparers: ascending puts CurrentOrder 1 before 3, descending puts 3
        /// before 1; unset rows hold 0 and sort ahead of rank 1 in ascending order.
        /// </summary>
        public int CurrentOrder
        {
            get;
            set;
        }

        /// <summary>
        /// P1 to P5 each have an ascending and a descending comparer; P6 to P15 are plain ints with
        /// no comparer here.
        /// </summary>
        public int P1
        {
            get;
            set;
        }

        public int P2
        {
            get;
            set;
        }

        public int P3
        {
            get;
            set;
        }

        public int P4
        {
            get;
            set;
        }

        public int P5
        {
            get;
            set;
        }

        public int P6
        {
            get;
            set;
        }

        public int P7
        {
            get;
            set;
        }

        public int P8
        {
            get;
            set;
        }

        public int P9
        {
            get;
            set;
        }

        public int P10
        {
            get;
            set;
        }

        public int P11
        {
            get;
            set;
        }

        public int P12
        {
            get;
            set;
        }

        public int P13
        {
            get;
            set;
        }

        public int P14
        {
            get;
            set;
        }

        public int P15
        {
            get;
            set;
        }

        public string MOrder
        {
            get;
            set;
        }

        public string Use
        {
            get;
            set;
        }

        public string Timer
        {
            get;
            set;
        }

        public string RegCode
        {
            get;
            set;
        }

        /// <summary>
        /// Held as an unparsed string; nothing in this class checks its format.
        /// </summary>
        public string ProxyIP
        {
            get;
            set;
        }

        public string BidType
        {
            get;
            set;
        }

        /// <summary>
        /// 굵게
        /// </summary>
        public Boolean Bold { get; set; }

        /// <summary>
        /// 하늘색 배경
        /// </summary>
        public Boolean BgColor { get; set; }

        /// <summary>
        /// 회색 배경
        /// </summary>
        public Boolean Gray { get; set; }

        /// <summary>
        /// 선택
        /// </summary>
        public Boolean Selected { get; set; }

        /// <summary>
        /// 순위확인중
        /// </summary>
        public Boolean Green { get; set; }

        /// <summary>
        /// 순위확인중
        /// </summary>
        public Boolean Red { get; set; }


        /// <summary>
        /// ncc 노출매체(All:전매체 Naver:네이버 portal:portal검색)
        /// </summary>
        public string Channel { get; set; }

        /// <summary>
        /// ncc 쇼핑 검색 광고 대상 우선순위
        /// </summary>
        public string PcChannelKey
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 쇼핑 검색 광고 대상 우선순위
        /// </summary>
        public string MobileChannelKey
        {
            get;
            set;
        }


        /// <summary>
        /// Explicit interface implementation, so it runs only when the row is used through
        /// IComparable, as a non-generic sort without a comparer does; a call on a DataBid-typed
        /// argument picks CompareTo(DataBid) instead.
        /// </summary>
        int IComparable.CompareTo(object right)
        {
            // Null also fails this test, because null is not a DataBid, so comparing with null
            // throws ArgumentException rather than returning a value.
            if (!(right is DataBid))
            {
                throw new ArgumentException("Argument not a customer", "right");
            }

            // The cast cannot fail once the type check above has passed.
            DataBid rightCustomer = (DataBid)right; // We know this is safe because of the previous if statement

            return this.CompareTo(rightCustomer);
        }

        /// <summary>
        /// Orders by Keyword with string.CompareTo, which is culture-sensitive under the current
        /// culture; a null this.Keyword or a null right throws NullReferenceException, while a null
        /// right.Keyword yields 1, so the row with the null keyword sorts first.
        /// </summary>
        public int CompareTo(DataBid right)
        {
            return this.Keyword.CompareTo(right.Keyword);
        }

        /// <summary>
        /// Ascending Keyword comparer: string.Compare is culture-sensitive and ranks null below any
        /// string, so for "apple" against "banana" it returns a negative value and "apple" sorts
        /// first; a non-DataBid element throws InvalidCastException at the cast.
        /// </summary>
        private class sortKeywordAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                return string.Compare(c1.Keyword, c2.Keyword);
            }
        }

        /// <summary>
        /// Swapping the arguments reverses the order: for "apple" against "banana" it computes
        /// Compare("banana", "apple"), a positive value, so "banana" sorts first and null keywords
        /// go last.
        /// </summary>
        private class sortKeywordDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                return string.Compare(c2.Keyword, c1.Keyword);
            }
        }

        /// <summary>
        /// Ascending BidAmt comparer: for 500 against 300 it returns 1, so 300 sorts first, and
        /// equal amounts return 0. Comparing with &gt; and &lt; instead of returning c1.BidAmt -
        /// c2.BidAmt keeps the sign right at the int extremes, where int.MinValue minus 1 would
        /// wrap to int.MaxValue.
        /// </summary>
        private class sortBidAmtAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.BidAmt > c2.BidAmt)
                    return 1;
                // The else pairs with this second if; reaching it means c1 is neither greater nor
                // smaller, so the amounts are equal.
                if (c1.BidAmt < c2.BidAmt)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending BidAmt: both tests are flipped, so for 500 against 300 it returns -1 and 500
        /// sorts first.
        /// </summary>
        private class sortBidAmtDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.BidAmt < c2.BidAmt)
                    return 1;
                if (c1.BidAmt > c2.BidAmt)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending by CurrentOrder rather than the Order property; a row at rank 2 is placed
        /// before one at rank 5.
        /// </summary>
        private class sortOrderAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.CurrentOrder > c2.CurrentOrder)
                    return 1;
                if (c1.CurrentOrder < c2.CurrentOrder)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending CurrentOrder: for rank 2 against rank 5 it returns 1, so the row at rank 5
        /// sorts first.
        /// </summary>
        private class sortOrderDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.CurrentOrder < c2.CurrentOrder)
                    return 1;
                if (c1.CurrentOrder > c2.CurrentOrder)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending CpcPrice with the same three-way pattern as the BidAmt comparer; ties return
        /// 0, and since Array.Sort is not stable, rows with equal prices may change relative order
        /// from one sort to the next.
        /// </summary>
        private class sortCpcPriceAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.CpcPrice > c2.CpcPrice)
                    return 1;
                if (c1.CpcPrice < c2.CpcPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending CpcPrice: for 700 against 900 it returns 1, placing 900 first.
        /// </summary>
        private class sortCpcPriceDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.CpcPrice < c2.CpcPrice)
                    return 1;
                if (c1.CpcPrice > c2.CpcPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending MaxPrice; rows left at 0 sort ahead of any positive limit.
        /// </summary>
        private class sortMaxPriceAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.MaxPrice > c2.MaxPrice)
                    return 1;
                if (c1.MaxPrice < c2.MaxPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending MaxPrice, the mirror of the ascending comparer with both tests flipped, so
        /// rows left at 0 go last.
        /// </summary>
        private class sortMaxPriceDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.MaxPrice < c2.MaxPrice)
                    return 1;
                if (c1.MaxPrice > c2.MaxPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending MinPrice: for 100 against 50 it returns 1, so 50 sorts first.
        /// </summary>
        private class sortMinPriceAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.MinPrice > c2.MinPrice)
                    return 1;
                if (c1.MinPrice < c2.MinPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending MinPrice: for 50 against 100 it returns 1, so 100 sorts first.
        /// </summary>
        private class sortMinPriceDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.MinPrice < c2.MinPrice)
                    return 1;
                if (c1.MinPrice > c2.MinPrice)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending P1; the P2 to P5 comparers below repeat this exact shape with only the field
        /// changed.
        /// </summary>
        private class sortP1AscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P1 > c2.P1)
                    return 1;
                if (c1.P1 < c2.P1)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending P1: for 4 against 9 it returns 1, so 9 sorts first.
        /// </summary>
        private class sortP1DescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P1 < c2.P1)
                    return 1;
                if (c1.P1 > c2.P1)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending P2: a smaller P2 sorts first and equal values return 0.
        /// </summary>
        private class sortP2AscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P2 > c2.P2)
                    return 1;
                if (c1.P2 < c2.P2)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending P2: a larger P2 sorts first.
        /// </summary>
        private class sortP2DescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P2 < c2.P2)
                    return 1;
                if (c1.P2 > c2.P2)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending P3, same three-way test as P1.
        /// </summary>
        private class sortP3AscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P3 > c2.P3)
                    return 1;
                if (c1.P3 < c2.P3)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending P3, same flipped test as P1.
        /// </summary>
        private class sortP3DescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P3 < c2.P3)
                    return 1;
                if (c1.P3 > c2.P3)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending P4: for 3 against 8 it returns -1, so 3 sorts first.
        /// </summary>
        private class sortP4AscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P4 > c2.P4)
                    return 1;
                if (c1.P4 < c2.P4)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending P4: for 3 against 8 it returns 1, so 8 sorts first.
        /// </summary>
        private class sortP4DescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P4 < c2.P4)
                    return 1;
                if (c1.P4 > c2.P4)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ascending P5, the last numbered field with a comparer.
        /// </summary>
        private class sortP5AscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P5 > c2.P5)
                    return 1;
                if (c1.P5 < c2.P5)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Descending P5: the larger value sorts first.
        /// </summary>
        private class sortP5DescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataBid c1 = (DataBid)a;
                DataBid c2 = (DataBid)b;

                if (c1.P5 < c2.P5)
                    return 1;
                if (c1.P5 > c2.P5)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Each factory returns a new comparer instance; the helpers hold no state, so a returned
        /// comparer can be kept and reused across sorts, and these factories are the only way to
        /// obtain the private helper types from outside the class.
        /// </summary>
        public static IComparer sortKeywordAscending()
        {
            return new sortKeywordAscendingHelper();
        }

        public static IComparer sortKeywordDescending()
        {
            return new sortKeywordDescendingHelper();
        }

        public static IComparer sortBidAmtAscending()
        {
            return new sortBidAmtAscendingHelper();
        }

        public static IComparer sortBidAmtDescending()
        {
            return new sortBidAmtDescendingHelper();
        }

        public static IComparer sortCpcPriceAscending()
        {
            return new sortCpcPriceAscendingHelper();
        }

        public static IComparer sortCpcPriceDescending()
        {
            return new sortCpcPriceDescendingHelper();
        }

        /// <summary>
        /// Sorts by CurrentOrder, smallest rank first.
        /// </summary>
        public static IComparer sortOrderAscending()
        {
            return new sortOrderAscendingHelper();
        }

        public static IComparer sortOrderDescending()
        {
            return new sortOrderDescendingHelper();
        }

        public static IComparer sortMaxPriceAscending()
        {
            return new sortMaxPriceAscendingHelper();
        }

        public static IComparer sortMaxPriceDescending()
        {
            return new sortMaxPriceDescendingHelper();
        }

        public static IComparer sortMinPriceAscending()
        {
            return new sortMinPriceAscendingHelper();
        }

        public static IComparer sortMinPriceDescending()
        {
            return new sortMinPriceDescendingHelper();
        }

        /// <summary>
        /// The P comparers sort only by the named field, with no tie-breaking on Keyword or any
        /// other field.
        /// </summary>
        public static IComparer sortP1Ascending()
        {
            return new sortP1AscendingHelper();
        }

        public static IComparer sortP1Descending()
        {
            return new sortP1DescendingHelper();
        }

        public static IComparer sortP2Ascending()
        {
            return new sortP2AscendingHelper();
        }

        public static IComparer sortP2Descending()
        {
            return new sortP2DescendingHelper();
        }

        public static IComparer sortP3Ascending()
        {
            return new sortP3AscendingHelper();
        }

        public static IComparer sortP3Descending()
        {
            return new sortP3DescendingHelper();
        }

        public static IComparer sortP4Ascending()
        {
            return new sortP4AscendingHelper();
        }

        public static IComparer sortP4Descending()
        {
            return new sortP4DescendingHelper();
        }

        public static IComparer sortP5Ascending()
        {
            return new sortP5AscendingHelper();
        }

        public static IComparer sortP5Descending()
        {
            return new sortP5DescendingHelper();
        }
    }
}
