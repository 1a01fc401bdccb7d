/*
 * Finds where a keyword's ad ranks in shopping search results, turns that rank into per-position
 * bid prices, and applies one of those prices to the bid record. GetShopOrder scrapes the PC or
 * mobile result pages one page at a time. It recurses to the next page until the ad is found or
 * the listing ends, and records CurrentOrder and OrderLength on the DataBid. Those fields then go
 * to get_shop_price, whose twelve prices setShopBidAmt copies into P1..P12 and uses to pick a new
 * BidAmt. get_price builds a fifteen-entry price list for search ads, either locally from the
 * current rank or from an estimate request to the ad service.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;


using System.Web;
namespace DalmeRex.common
{
    public static class Api
    {

        /// <summary>
        /// One instance shared by every call in this class; get_price sends its estimate request
        /// through it.
        /// </summary>
        static WebSendData websendData = new WebSendData();
        /// <summary>
        /// pagingIndex is 1-based, and each recursive call passes the next page. Returns sdataBid
        /// after setting CurrentOrder, OrderLength and the price fields. The PC early-exit paths
        /// return before any price is computed.
        /// </summary>
        public static DataBid GetShopOrder(string bidType, DataBid sdataBid, int pagingIndex = 1)
        {
            var url = "";
            int pageIndex = pagingIndex;
            var hw = new HtmlWeb();
            // oderLen starts at 1 and grows with each non-matching item, so it is the 1-based slot
            // of the next item examined on this page.
            int oderLen = 1;
            int currentOder = 0;

            // Default count of ranked slots; the PC exit paths replace it with the number of ads
            // actually seen, capped at 11.
            sdataBid.OrderLength = 11;
            Console.WriteLine("지식쇼핑 순위가져오기 : " + bidType);
            if (bidType.Equals("PC"))
            {

                url = "http://shopping.naver.com/search/all.nhn?query=";
                url += HttpUtility.UrlEncode(sdataBid.KeywordSearch);
                url += "&pagingIndex=" + pageIndex + "&pagingSize=80&productSet=total&viewType=list&sort=rel&frm=NVSHPAG";

                var pageSource = hw.Load(url);
                // Only ad items are matched. SelectNodes yields null when nothing matches, so the
                // empty fallback collection sends that case into the Count == 0 branch.
                var node2 = pageSource.DocumentNode.SelectNodes("//li[@class='ad _itemSection']") ?? new HtmlNodeCollection(pageSource.DocumentNode);
                if (node2 != null)
                {

                    if (node2.Count == 0)
                    {
                        // An empty page means every ad sat on earlier pages of four: on page 3
                        // this gives 3*4 - 4 = 8, then the cap of 11 applies.
                        Console.WriteLine("totalAd : " + ((pageIndex * 4) - (4 - node2.Count)));
                        sdataBid.OrderLength = (pageIndex * 4) - (4 - node2.Count);
                        if (sdataBid.OrderLength > 11)
                        {
                            sdataBid.OrderLength = 11;
                        }
                        return sdataBid;
                    }

                    for (int i = 0; i < node2.Count; i++)
                    {
                        if (sdataBid.ReferenceKey.Equals(node2[i].Attributes["data-nv-mid"].Value))
                        {
                            // Ranks count four ads per page, so the third ad on page 2 gives 2*4 -
                            // (4 - 3) = 7. The loop keeps going after a match, but currentOder is
                            // not set again.
                            currentOder = (pageIndex * 4) - (4 - oderLen);
                            sdataBid.CurrentOrder = currentOder;
                            Console.WriteLine("현재순위 : " + currentOder);
                        }
                        else
                        {
                            oderLen++;
                        }
                    }
                    // A page with fewer than four ads is the last one, so the total is known: 3
                    // ads on page 2 give 8 - 1 = 7. This path returns without pricing.
                    if (node2.Count < 4)
                    {
                        Console.WriteLine("totalAd : " + ((pageIndex * 4) - (4 - node2.Count)));
                        sdataBid.OrderLength = (pageIndex * 4) - (4 - node2.Count);
                        if (sdataBid.OrderLength > 11)
                        {
                            sdataBid.OrderLength = 11;
                        }
                        return sdataBid;
                    }
                    // With four ads and no match yet, the search continues on the next page; after
                    // that nested call returns, this call also carries on to the pricing step
                    // below.
                    if (currentOder == 0)
                    {
                        pageIndex++;
                        GetShopOrder(bidType, sdataBid, pageIndex);
                    }

                }
            }
            else
            {

                url = "http://m.shopping.naver.com/search/all.nhn?query=";
                url += HttpUtility.UrlEncode(sdataBid.KeywordSearch);
                url += "&pagingIndex=" + pageIndex + "&viewType=lst&sort=rel&showFilter=true&frm=NVSHPAG&selectedFilterTab=etc";
                var pageSource = hw.Load(url);
                // Mobile result entries are the items under one list element picked by its class.
                var node2 = pageSource.DocumentNode.SelectNodes("//ul[@class='_2klRMnwJXJ']/li");

                bool priceChk = false;
                // From page 10 on, a page is scanned but never leads to a further page, which
                // bounds the recursion.
                if (pageIndex > 9)
                {
                    priceChk = true;
                }
                try
                {
                    foreach (var node in node2)
                    {
                        // Only items whose id starts with _sr_lst_ are result entries, and only
                        // those are counted in oderLen.
                        if (node.Attributes["id"].Value.Substring(0, 8).Equals("_sr_lst_"))
                        {
                            if (node.Attributes["id"].Value.Equals("_sr_lst_" + sdataBid.ReferenceKey))
                            {
                                priceChk = true;
                                // Eight entries per page: the fifth counted entry on page 2 gives
                                // 2*8 - (8 - 5) = 13.
                                currentOder = (pageIndex * 8) - (8 - oderLen);
                                sdataBid.CurrentOrder = currentOder;
                                break;
                            }
                            else
                            {
                                oderLen++;
                            }
                        }
                    }
                }
                catch (NullReferenceException nullEx)
                {
                    // A null node list or an item with no id attribute lands here; after a
                    // half-second pause, paging stops.
                    System.Threading.Thread.Sleep(500);
                    priceChk = true;
                }
                // Not found on this page: the entries counted so far become OrderLength, and the
                // next page is tried.
                if (!priceChk)
                {
                    sdataBid.OrderLength = (pageIndex * 8) - (8 - oderLen);
                    pageIndex++;
                    GetShopOrder(bidType, sdataBid, pageIndex);
                }
            }
           

            // CurrentOrder is still 0 when the ad was not found, and get_shop_price treats 0 as
            // unranked.
            List<int> gapval = get_shop_price(sdataBid.CurrentOrder, sdataBid.BidAmt, sdataBid.Range, sdataBid.NccKeywordId, bidType, sdataBid.CustomerId, sdataBid.NccAdgroupId, sdataBid.OrderLength,sdataBid.Order);
            sdataBid = setShopBidAmt(sdataBid, gapval);

            return sdataBid;
        }
        /// <summary>
        /// o is the current rank (0 for unranked), b the current bid, k the step between positions
        /// and length the number of positions to fill. Returns 15 entries with index 0 for position
        /// 1. Entries past the filled positions stay 0.
        /// </summary>
        public static List<int> get_price(int o, int b, int k, string NccKeywordId, string _bidType, string customerId, string cpcGroupId, int length,int order)
        {

            List<int> amt = new int[15].ToList();
            string bidtyp = "PC";
            JObject jsonObject;
            string estimateUrl = "https://manage.searchad.naver.com/api/estimate/exposure-minimum-bid/id";
            string url = "https://manage.searchad.naver.com/customers/" + customerId + "/adgroups/" + cpcGroupId;
            if (_bidType.Equals("PC"))
            {
                bidtyp = "PC";

            }
            else
            {
                bidtyp = "MOBILE";
            }

            // File mode computes every price locally from the current bid. Without it, unranked
            // keywords get an estimate request and ranked ones the local formula below.
            if (MainForm.Instance != null && MainForm.Instance.rb_file.Checked)
            {
                int price = 0;
                if (o == 0)
                {

                    for (int i = 14; i > -1; i--)
                    {
                        amt[i] = 0;
                    }

                    // Unranked: prices climb by k from the last position upward, so b=100, k=10,
                    // length=3 gives [130, 120, 110].
                    for (int i = 0; i < length; i++)
                    {
                        price = b + (k * (i + 1));
                        amt[length - (i + 1)] = price;
                    }


                }
                else
                {
                    // Ranked: positions above the current rank add k per step and positions below
                    // subtract it, with a floor of 70. For o=3, b=500, k=20, positions 1 to 4 get
                    // 540, 520, 500, 480.
                    for (int i = 1; i < length + 1; i++)
                    {
                        if (i > o)
                        {
                            price = b - (k * (i - o));
                        }
                        else if (i < o)
                        {
                            price = b + (k * (o - i));
                        }
                        else if (i == o)
                        {
                            price = b;
                        }
                        if (price < 70)
                        {
                            price = 70;
                        }
                        if (i - 1 < length)
                        {
                            amt[i - 1] = price;
                        }
                        else
                        {
                            amt[i - 1] = 0;
                        }

                    }
                }


            }
            else if (o == 0)
            {
                // Requests the minimum exposure bid per position for this keyword id on the chosen
                // device.
                var sendbody = "{\"device\":\"" + bidtyp + "\",\"keywordType\":\"id\",\"period\":\"MONTH\",\"estimateType\":\"exposure-minimum-bid\",\"items\":[\"" + NccKeywordId + "\"],\"estimateDomain\":\"estimate\"}";
                // With the average option on, the median-bid estimate is requested instead,
                // through a different endpoint and estimateType.
                if (MainForm.Instance != null && MainForm.Instance.rb_avg.Checked)
                {
                    estimateUrl = "https://manage.searchad.naver.com/api/estimate/median-bid/id";
                    sendbody = "{\"device\":\"" + bidtyp + "\",\"keywordType\":\"id\",\"period\":\"MONTH\",\"estimateType\":\"median-bid\",\"items\":[\"" + NccKeywordId + "\"],\"estimateDomain\":\"estimate\"}";
                }
                var rankMoney = websendData.httpPostAuth(estimateUrl, NaverCookie.cookieContainerM, sendbody, url, Session.KEYWORD_NAVER_AUTH_KEY, "application/json;charset=UTF-8");
                // Wrapping the response in an array lets it parse as one object whether it holds
                // one item or several.
                rankMoney = "{\"minAmtList\":[" + rankMoney + "]}";
                try
                {
                    jsonObject = JObject.Parse(rankMoney);
                }
                catch (JsonReaderException jex)
                {
                    //Exception in parsing json
                    jsonObject = null;
                    Console.WriteLine(jex.Message);
                }

                // If the response did not parse, amt is returned as all zeros.
                if (jsonObject != null && jsonObject["minAmtList"] != null)
                {
                    JArray si = JArray.Parse(jsonObject["minAmtList"].ToString());
                    int val = 0;
                    foreach (JToken token in si)
                    {
                        JObject sb = (JObject)token;
                        rankMoney = "{\"AmdList\":" + sb["estimate"].ToString() + "}";
                        try
                        {
                            jsonObject = JObject.Parse(rankMoney);
                        }
                        catch (JsonReaderException jex)
                        {
                            //Exception in parsing json
                            jsonObject = null;
                            Console.WriteLine(jex.Message);
                        }
                        JArray bids = JArray.Parse(jsonObject["AmdList"].ToString());
                        int leastVal = 0;
                        foreach (JToken tok in bids)
                        {

                            // The base is the larger of the estimate and the current bid, plus k:
                            // an estimate of 300 with b=200 and k=10 gives 310.
                            leastVal = int.Parse(((JObject)tok)["bid"].ToString());
                            if (b <= leastVal)
                            {
                                leastVal += k;
                            }
                            else
                            {
                                leastVal = b + k;
                            }
                            // Fills all 15 slots with position 1 highest: 310 goes to slot 14 and
                            // 310 + 14*10 = 450 to slot 0. Each estimate entry rewrites every
                            // slot, so the last entry in the list decides the result.
                            for (int i = 14; i > -1; i--)
                            {
                                val = leastVal + (k * i);
                                amt[14 - i] = val;
                            }


                        }

                        // Keeps slots 0..length-1 and zeroes the rest; slot 0 is kept even when
                        // length is 0.
                        for (int i = 1; i < 15; i++)
                        {
                            if (i > length - 1)
                            {
                                amt[i] = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                int price = 0;
                // With the first-place option on and the ad already first, every position,
                // position 1 included, is priced k per step below the current bid, floored at 70.
                // For b=500 and k=20 this gives 480, 460 and so on.
                if (o == 1 && MainForm.Instance != null && MainForm.Instance.cb_first.Checked)
                {
                    for (int i = 1; i < length + 1; i++)
                    {
                        price = b - (i * k);
                        if (price < 70)
                        {
                            price = 70;
                        }
                        if (i - 1 < length)
                        {
                            amt[i - 1] = price;
                        }
                        else
                        {
                            amt[i - 1] = 0;
                        }
                    }

                }
                else
                {
                    // Same rank-relative pricing as file mode, with the same floor of 70.
                    for (int i = 1; i < length + 1; i++)
                    {
                        if (i > o)
                        {
                            price = b - (k * (i - o));
                        }
                        else if (i < o)
                        {
                            price = b + (k * (o - i));
                        }
                        else if (i == o)
                        {
                            price = b;
                        }
                        if (price < 70)
                        {
                            price = 70;
                        }
                        if (i - 1 < length)
                        {
                            amt[i - 1] = price;
                        }
                        else
                        {
                            amt[i - 1] = 0;
                        }

                    }
                }
            }

            return amt;
        }

        /// <summary>
        /// Shopping version of the price list: 12 entries, a floor of 50 instead of 70, and lenth +
        /// 1 positions filled when ranked, so lenth 11 fills all 12.
        /// </summary>
        static List<int> get_shop_price(int o, int b, int k, string NccKeywordId, string _bidType, string customerId, string cpcGroupId, int lenth,int order)
        {

            List<int> amt = new int[12].ToList();
            int LenCnt = lenth + 1;
            // Unranked fills all 12 slots whatever lenth is: b=100 and k=10 give 210 at slot 0
            // down to 100 at slot 11.
            if (o == 0)
            {
                int price = 0;
                for (int i = 11; i > -1; i--)
                {
                    price = b + (k * i);
                    amt[11 - i] = price;
                }


            }
            else
            {
                int price = 0;
                // Ad already first with the first-place option on: every filled slot is below the
                // current bid, so b=300 and k=20 give 280, 260 and so on, floored at 50.
                if (o == 1 && MainForm.Instance != null && MainForm.Instance.cb_first.Checked)
                {
                    for (int i = 1; i < LenCnt + 1; i++)
                    {
                        price = b - (i * k);
                        if (price < 50)
                        {
                            price = 50;
                        }
                        if (i - 1 < LenCnt)
                        {
                            amt[i - 1] = price;
                        }
                        else
                        {
                            amt[i - 1] = 0;
                        }
                    }

                }
                else
                {
                    // Position i gets b plus k per step above the current rank and minus k per
                    // step below, floored at 50.
                    for (int i = 1; i < LenCnt + 1; i++)
                    {
                        if (i > o)
                        {
                            price = b - (k * (i - o));
                        }
                        else if (i < o)
                        {
                            price = b + (k * (o - i));
                        }
                        else if (i == o)
                        {
                            price = b;
                        }
                        if (price < 50)
                        {
                            price = 50;
                        }
                        if (i - 1 < LenCnt)
                        {
                            amt[i - 1] = price;
                        }
                        else
                        {
                            amt[i - 1] = 0;
                        }
                    }
                }
            }

            return amt;
        }
        /// <summary>
        /// Reads indexes 0 to 11, which the 12-entry list from get_shop_price always has.
        /// </summary>
        static DataBid setShopBidAmt(DataBid dataBid, List<int> gapval)
        {

           


                // P1..P12 receive the prices for positions 1 to 12 whether or not the bid changes
                // below.
                dataBid.P1 = gapval[0];
                dataBid.P2 = gapval[1];
                dataBid.P3 = gapval[2];
                dataBid.P4 = gapval[3];
                dataBid.P5 = gapval[4];
                dataBid.P6 = gapval[5];
                dataBid.P7 = gapval[6];
                dataBid.P8 = gapval[7];
                dataBid.P9 = gapval[8];
                dataBid.P10 = gapval[9];
                dataBid.P11 = gapval[10];
                dataBid.P12 = gapval[11];
            int orderLength = 11;
            // A new bid is applied only to checked records with status reason ELIGIBLE, a target
            // order above 0, and both limits above 40.
            if (dataBid.Chk && dataBid.Order > 0 && dataBid.MinPrice > 40 && dataBid.MaxPrice > 40 && dataBid.StatusReason.Equals("ELIGIBLE"))
                {
                    int price = 0;

                    // Order is 1-based. Targets past 11 use position 11, so the twelfth price is
                    // stored in P12 but never bid.
                    if(dataBid.Order == 1)
                    {
                        price = gapval[0];
                    }
                    else if(dataBid.Order > orderLength)
                    {
                        price = gapval[orderLength-1];
                    }
                    else
                    {
                        price = gapval[dataBid.Order - 1];
                    }
                    

                    // Max is applied first and Min second, so MinPrice wins if it exceeds
                    // MaxPrice. For example, a target of 520 with Max 500 and Min 100 gives 500.
                    if (price >= dataBid.MaxPrice)
                    {
                        price = dataBid.MaxPrice;
                    }
                    if (price < dataBid.MinPrice)
                    {
                        price = dataBid.MinPrice;
                    }
                    // Bold is set only when the chosen price differs from the current bid.
                    if (dataBid.BidAmt != price)
                    {
                        dataBid.BidAmt = price;
                        dataBid.Bold = true;
                    }
                }
          
            return dataBid;
        }

    }
}
