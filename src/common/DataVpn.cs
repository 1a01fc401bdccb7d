/*
 * Holds a VPN IP string, two boolean flags and a Check string.
 */
namespace DalmeRex.common
{
    internal class DataVpn
    {
        public bool Chk { get; set; }
        public string VpnIp { get; set; }
        public bool Result { get; set; }
        public string Check { get; set; }
    }
}
