using DalmeRex.wManage;
using System;

namespace DalmeRex.common
{
    //키워드
    //Campaign래벨
    internal class DataFav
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
        /// Nothing ties NccLabelId to NccLabelName, so a row can carry one without the other.
        /// </summary>
        public string NccLabelId
        {
            get;
            set;
        }

        public string NccAdgroupId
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
        /// cpc 광고아이디(소재 아이디)
        /// </summary>
        public string CpcGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// Mobile 채널아이디
        /// </summary>
        public string MobileChannelId
        {
            get;
            set;
        }

        /// <summary>
        /// PC 채널아이디
        /// </summary>
        public string PcChannelId
        {
            get;
            set;
        }

        /// <summary>
        /// 현재 입찰가
        /// </summary>
        public int BidAmt
        {
            // An unset BidAmt reads as 0, which cannot be told apart from a real zero bid.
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

        public string NccLabelName
        {
            get;
            set;
        }

        /// <summary>
        /// 예약입찰 여부
        /// </summary>
        public string Run
        {
            // Run, Use and Timer are free text, with no fixed set of values here, so tests on them
            // must match whatever text was stored.
            get;
            set;
        }

        /// <summary>
        /// 예약입찰시간
        /// </summary>
        public string RunTime
        {
            get;
            set;
        }

        /// <summary>
        /// 시작시간
        /// </summary>
        public string StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// 종료시간
        /// </summary>
        public string EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 모바일채널키
        /// </summary>
        public string MobileChannelKey
        {
            get;
            set;
        }

        /// <summary>
        /// 작업활성화여부
        /// </summary>
        public string Use
        {
            get;
            set;
        }

        /// <summary>
        /// 자동입찰여부
        /// </summary>
        public string Timer
        {
            get;
            set;
        }

        /// <summary>
        /// 등록코드
        /// </summary>
        public string RegCode
        {
            get;
            set;
        }

        /// <summary>
        /// 입찰방식(순위입찰:순위, 순위위치입찰:순위위치, 타임특성입찰:타임특성)
        /// </summary>
        public string BidType
        {
            // BidType holds the Korean label text listed above, not an enum, so comparisons must
            // use that exact text.
            get;
            set;
        }

        /// <summary>
        /// 굵게
        /// </summary>
        public Boolean Bold
        {
            // Bold, BgColor and Gray are display flags for the grid row and default to false.
            get;
            set;
        }

        /// <summary>
        /// 하늘색 배경
        /// </summary>
        public Boolean BgColor
        {
            get;
            set;
        }

        /// <summary>
        /// 회색 배경
        /// </summary>
        public Boolean Gray
        {
            get;
            set;
        }
    }
}
