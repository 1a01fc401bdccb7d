/*
 * Holds a site's number, URL and name as plain properties.
 */
namespace DalmeRex.common
{
    internal class DataSiteList
    {
        public int SiteNo { get; set; }
        public string SiteUrl { get; set; }
        public string SiteName { get; set; }
    }
}
