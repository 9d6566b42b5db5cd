using System.Windows.Forms;

namespace Welnevik.Lib.Config.Gui
{
    //-------------------------------------------------------------------------
    /// <summary>
    /// Settings editor of the common configuration.
    /// </summary>
    public class FormCommonSettings : Form
    {
        //---------------------------------------------------------------------
        /// <summary>
        /// Rebuilds the location's node: one child per IP range, in list order, its Tag the range.
        /// </summary>
        public static void UpdateIpRanges(TreeNode locationNode, CommonLocation location, WelnevikConfig cfg)
        {
            locationNode.Nodes.Clear();
            foreach (CommonIPRange ipRange in location.IPRangeList)
            {
                TreeNode node = locationNode.Nodes.Add(ipRange.ToString());
                node.Tag = ipRange;
            }
        }
    }
}
