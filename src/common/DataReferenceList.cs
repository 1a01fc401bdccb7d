/*
 * Plain data holders attached to DataBid: ReferenceData describes a shopping product with ids,
 * name, prices, image, category path and maker, ManagedKeyword holds a keyword with its flags, and
 * NccQi holds a quality grade. None has behavior or a constructor, so unassigned strings stay
 * null, ints 0 and bools false.
 */
using DalmeRex.wManage;
using System;

namespace DalmeRex.common
{
    public class ReferenceData
    {
        public string rcvYn { get; set; }
        public string imgStatusCd { get; set; }
        public string prodStatusCd { get; set; }
        public string prodTypeCd { get; set; }
        public string id { get; set; }
        public string mallProductId { get; set; }
        public string parentId { get; set; }
        public string productName { get; set; }
        public string mallProductUrl { get; set; }
        /// <summary>
        /// Prices and the delivery fee are ints while ids, including mallNo, are strings; a missing
        /// price reads as 0.
        /// </summary>
        public int lowPrice { get; set; }
        public int mobilePrice { get; set; }
        public string imageUrl { get; set; }
        public int dvlryFeeCont { get; set; }
        public string category1Id { get; set; }
        public string category2Id { get; set; }
        public string category3Id { get; set; }
        public string category4Id { get; set; }
        public string category1Name { get; set; }
        public string category2Name { get; set; }
        public string category3Name { get; set; }
        public string category4Name { get; set; }
        public string openDate { get; set; }
        public string priceUnit { get; set; }
        public int adCustomerId { get; set; }
        public string fullMallCatNm { get; set; }
        public string mallNo { get; set; }
        public string maker { get; set; }
        public string brand { get; set; }
        /// <summary>
        /// Upper-case names, unlike the camel-case members above; DEL_FLAG is an int here whereas
        /// DataBid.DelFlag is a bool.
        /// </summary>
        public string APPLY_TM { get; set; }
        public int DEL_FLAG { get; set; }
    }

    public class ManagedKeyword
    {
        public string keyword { get; set; }
        public Boolean isAdult { get; set; }
        public Boolean isBrand { get; set; }
        public Boolean isRestricted { get; set; }
        public Boolean isSeason { get; set; }
        public Boolean isSellProhibit { get; set; }
        public Boolean isShoppingMall { get; set; }
        public Boolean isLowSearchVolume { get; set; }
        public string regTm { get; set; }
        /// <summary>
        /// Separate from DataBid.PCPLMaxDepth; nothing here copies one into the other.
        /// </summary>
        public int pCPLMaxDepth { get; set; }
    }

    public class NccQi
    {
        /// <summary>
        /// Reads 0 when no grade has been assigned.
        /// </summary>
        public int qiGrade { get; set; }
    }
}
