using System.Drawing;
using System.Windows.Forms;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// A TabControl that shows no tab headers: the selected page fills the whole control, and the
    /// page is chosen by setting SelectedIndex.
    /// </summary>
    public class CardLayoutControl : TabControl
    {
        public CardLayoutControl()
        {
            // Tiny flat headers, in case the pages don't cover them.
            this.Appearance = TabAppearance.FlatButtons;
            this.ItemSize = new Size(0, 1);
            this.SizeMode = TabSizeMode.Fixed;
        }

        /// <summary>
        /// The area the pages take: all of the control outside the designer.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                if (this.DesignMode)
                {
                    return base.DisplayRectangle;
                }

                return this.ClientRectangle;
            }
        }
    }
}
