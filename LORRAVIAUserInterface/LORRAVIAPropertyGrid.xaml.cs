using System.Windows.Controls;

namespace LORRAVIA.UserInterface
{
    /// <summary>
    /// The presentation of a property grid that every window shares: per row its label, its value
    /// (a text box, a choice, or a "..." button for its sub-dialog) and its unit.
    /// </summary>
    public partial class LORRAVIAPropertyGrid : UserControl
    {
        public LORRAVIAPropertyGrid()
        {
            InitializeComponent();
        }
    }
}
