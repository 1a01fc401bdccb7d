using DalmeRex.wManage;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DalmeRex.common
{
    //키워드
    //Campaign래벨
    public class DataGroup : IComparable
    {
        /// <summary>
        /// 체크 Dummy 컬럼
        /// </summary>
        public Boolean Chk { get; set; }

        /// <summary>
        /// ncc 입찰가
        /// </summary>
        public int BidAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 예산변경여부
        /// </summary>
        public string BudgetLock
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 캠페인 타입(검색만:SHOPPING, 파워링크:WEB_SITE, 브랜드검색:BRAND_SEARCH, 확장:
        /// </summary>
        public string CampaignTp
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 추가 매체사 입찰가
        /// </summary>
        public int ContentsNetworkBidAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 사용자Id
        /// </summary>
        public string CustomerId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 일일 예산
        /// </summary>
        public int DailyBudget
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 상태
        /// </summary>
        public string DelFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 쇼핑몰명
        /// </summary>
        public string MallName
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 예상 비용
        /// </summary>
        public int ExpectCost
        {
            // ExpectCost and MigType are int here but string in DataCompainList.
            get;
            set;
        }

        /// <summary>
        /// ncc 키워드 플러스 가중치
        /// </summary>
        public int KeywordPlusWeight
        {
            get;
            set;
        }

        /// <summary>
        /// 일반형/마이그형 표시연도 마이그형
        /// </summary>
        public int MigType
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 쇼핑 검색 광고 대상 우선순위
        /// </summary>
        public string MobileChannelId
        {
            get;
            set;
        }

        /// <summary>
        /// 쇼핑 검색 채널
        /// </summary>
        public string MobileChannelKey
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 모바일 입찰가 가중치
        /// </summary>
        public int MobileNetworkBidWeight
        {
            get;
            set;
        }

        /// <summary>
        /// 그룹명
        /// </summary>
        public string Name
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
        /// ncc 콘텐츠아이디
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
        /// ncc 쇼핑 검색 광고 대상 우선순위
        /// </summary>
        public string PcChannelId
        {
            get;
            set;
        }

        /// <summary>
        /// 쇼핑 검색 채널
        /// </summary>
        public string PcChannelKey
        {
            get;
            set;
        }

        /// <summary>
        /// ncc pc 입찰가 가중치
        /// </summary>
        public int PcNetworkBidWeight
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 등록일시
        /// </summary>
        public string RegTm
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
        /// ncc 추가 매체 노출(ON:사용함, OFF:사용안함)
        /// </summary>
        public string UseCntsNetworkBidAmt
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 일예산 사용여부(ON:사용함, OFF:사용안함)
        /// </summary>
        public string UseDailyBudget
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 키워드 플러스 가중치(ON:사용함, OFF:사용안함)
        /// </summary>
        public string UseKeywordPlus
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 사용자 잠금 여부
        /// </summary>
        public string UserLock
        {
            // UserLock and DelFlag are strings here, while DataBid holds both as bool.
            get;
            set;
        }


        /// <summary>
        /// Tree에서 키워드명 노출시 세팅 (true:키워드, false:Campaign레벨)
        /// </summary>
        public Boolean IsKeyword
        {
            get;
            set;
        }

        public Boolean IsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인/주제 타입
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 CpcPrice
        /// </summary>
        public int CpcPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 MinPrice
        /// </summary>
        public int MinPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 MaxPrice
        /// </summary>
        public int MaxPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 Gap_Value
        /// </summary>
        public int GapValue
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 순위
        /// </summary>
        public int Order
        {
            // This Order is the displayed position only; sorting through IComparable goes by Name,
            // not by Order.
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 보정치
        /// </summary>
        public int Range
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 Use
        /// </summary>
        public string Use
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 Timer
        /// </summary>
        public string Timer
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 키워드 갯수
        /// </summary>
        public int KeywordCount
        {
            get;
            set;
        }

        /// <summary>
        /// 캠페인에서 보여질 RegCode
        /// </summary>
        public string RegCode
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 라벨아이디
        /// </summary>
        public string NccLabelId
        {
            get;
            set;
        }

        /// <summary>
        /// ncc 라벨이름
        /// </summary>
        public string NccLabelName
        {
            get;
            set;
        }

        /// <summary>
        /// Non-generic entry used by ArrayList.Sort and Array.Sort when no comparer is given. It
        /// forwards to the typed overload so both orderings agree.
        /// </summary>
        int IComparable.CompareTo(object right)
        {
            // The is test is false for null, so a null argument also throws ArgumentException
            // here.
            if (!(right is DataGroup))
            {
                throw new ArgumentException("Argument not a customer", "right");
            }

            DataGroup rightCustomer = (DataGroup)right; // We know this is safe because of the previous if statement

            return this.CompareTo(rightCustomer);
        }

        /// <summary>
        /// Orders by Name using current-culture rules. Throws NullReferenceException when this Name
        /// or right is null. A null right.Name sorts before any text and gives a positive result.
        /// </summary>
        public int CompareTo(DataGroup right)
        {
            return this.Name.CompareTo(right.Name);
        }

        /// <summary>
        /// Name ascending through string.Compare, which treats null as less than any string, so
        /// rows without a name come first instead of throwing. The result is culture-sensitive and
        /// may change with the current culture.
        /// </summary>
        private class sortKeywordAscendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                // A non-DataGroup element throws InvalidCastException. A null element passes the
                // cast and then throws NullReferenceException on the Name read.
                DataGroup c1 = (DataGroup)a;
                DataGroup c2 = (DataGroup)b;

                return string.Compare(c1.Name, c2.Name);
            }
        }

        /// <summary>
        /// Same rule as ascending with the arguments swapped, so null names come last.
        /// </summary>
        private class sortKeywordDescendingHelper : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                DataGroup c1 = (DataGroup)a;
                DataGroup c2 = (DataGroup)b;

                return string.Compare(c2.Name, c1.Name);
            }
        }

        /// <summary>
        /// Each call returns a new comparer. It holds no state, so one instance can be reused
        /// across sorts.
        /// </summary>
        public static IComparer sortKeywordAscending()
        {
            return new sortKeywordAscendingHelper();
        }

        public static IComparer sortKeywordDescending()
        {
            return new sortKeywordDescendingHelper();
        }
    }
}
