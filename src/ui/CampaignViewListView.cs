/*
 * A ListView subclass that adds nothing to ListView's own behaviour.
 */
using System.Windows.Forms;

namespace DalmeRex.ui
{
    public class CampaignViewListView : ListView
    {
    }
}
