/*
 * Shows the calculation tree and passes the user's tree selections and toolbar clicks on to a
 * presenter. The object builder creates that presenter and injects it through the Presenter
 * setter, which also hands this view back to it. From then on the presenter drives the view
 * through ShowCalculations, ActualizeCalculation and SelectCalculation. Every child of the root
 * carries its calculation id as a boxed uint in Tag, which FindNode and SelectedCalcID read back.
 * m_bFilling is raised around each change made from code, so AfterSelect reports only the user's
 * own selections.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    /// <summary>
    /// The calculation tab: the tree of the calculated objects on the left, the details of the
    /// selected one in the middle and the measurements to drag into its inputs on the right.
    /// </summary>
    [SmartPart]
    public partial class CalculationView : UserControl, ICalculationView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Set only through Presenter, and OnLoad and every handler use it without a null check, so
        /// injection must happen before the control loads or is clicked.
        /// </summary>
        private CalculationViewPresenter m_Presenter;
        /// <summary>
        /// Set while the tree is filled or selected from code, so only the user's selection reaches
        /// the presenter.
        /// </summary>
        private bool m_bFilling = false;

        public CalculationView()
        {
            InitializeComponent();
            // Tree images by the service's image indexes: 0 root, 1 analog, 2 digital, 3 phasor,
            // 4 calculation with errors.
            foreach (Color color in new Color[] { Color.Goldenrod, Color.SteelBlue, Color.SeaGreen, Color.DarkOrange, Color.Red })
            {
                // Each image is a 10-pixel filled circle with a 3-pixel margin on an otherwise
                // empty 16×16 bitmap.
                Bitmap image = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.FillEllipse(new SolidBrush(color), 3, 3, 10, 10);
                }
                // Images are added in the order of the colour array, so each image's list index is
                // its position there; reordering the array changes the icon behind each index.
                imageListCalculations.Images.Add(image);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [CreateNew]
        public CalculationViewPresenter Presenter
        {
            set
            {
                m_Presenter = value;
                // Lets the presenter reach this control through ICalculationView.
                m_Presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises the Load event.
            m_Presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region ICalculationView Members

        public void ShowCalculations(TreeNode rootNode, uint selectedCalcID)
        {
            // The flag stays raised through the whole rebuild, so no selection change during Clear
            // and Add reaches the presenter.
            m_bFilling = true;
            treeViewCalculations.BeginUpdate();
            // Clear drops the old root, so nodes found earlier no longer belong to the tree.
            treeViewCalculations.Nodes.Clear();
            treeViewCalculations.Nodes.Add(rootNode);
            rootNode.Expand();
            treeViewCalculations.EndUpdate();
            m_bFilling = false;
            SelectCalculation(selectedCalcID);
        }

        public void ActualizeCalculation(Calculation calculation, int imageIndex)
        {
            // An id with no node leaves the tree unchanged.
            TreeNode node = FindNode(calculation.ID);
            if (node != null)
            {
                // An empty name shows the id in brackets; for example id 7 with name "" shows "[ 7
                // ]".
                node.Text = calculation.Name.Length == 0 ? "[ " + calculation.ID + " ]" : calculation.Name;
                node.ImageIndex = imageIndex;
                // The same index is used when selected, so the icon does not change on selection.
                node.SelectedImageIndex = imageIndex;
            }
        }

        /// <summary>
        /// An id that no item has (0) selects the root.
        /// </summary>
        public void SelectCalculation(uint calcID)
        {
            // Returning early keeps Nodes[0] below from indexing an empty tree.
            if (treeViewCalculations.Nodes.Count == 0)
                return;
            m_bFilling = true;
            // FindNode returns null for an unknown id, and ?? then falls back to the root.
            treeViewCalculations.SelectedNode = FindNode(calcID) ?? treeViewCalculations.Nodes[0];
            m_bFilling = false;
        }

        #endregion

        private TreeNode FindNode(uint calcID)
        {
            if (treeViewCalculations.Nodes.Count != 0)
            {
                // Searches only the root's direct children, one by one. Each child's Tag must hold
                // a boxed uint, because the cast unboxes it.
                foreach (TreeNode node in treeViewCalculations.Nodes[0].Nodes)
                {
                    if ((uint)node.Tag == calcID)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// The id of the selected calculation, 0 for the root.
        /// </summary>
        public uint SelectedCalcID()
        {
            TreeNode node = treeViewCalculations.SelectedNode;
            // An empty selection, or a node without a Tag, gives 0.
            return node == null || node.Tag == null ? 0 : (uint)node.Tag;
        }

        private void treeViewCalculations_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Passes the raw Tag object, and only for selections the user made.
            if (!m_bFilling)
                m_Presenter.OnNodeSelected(e.Node.Tag);
        }

        private void toolStripButton_New_Click(object sender, EventArgs e)
        {
            m_Presenter.NewCalculation();
        }

        private void toolStripButton_Duplicate_Click(object sender, EventArgs e)
        {
            // Id 0, meaning the root or no selection, has no calculation, so the click does
            // nothing.
            if (SelectedCalcID() != 0)
                m_Presenter.DuplicateCalculation(SelectedCalcID());
        }

        private void toolStripButton_Delete_Click(object sender, EventArgs e)
        {
            if (SelectedCalcID() != 0)
                m_Presenter.DeleteCalculation(SelectedCalcID());
        }

        #region ISmartPartInfoProvider Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The requested type needs a public parameterless constructor and must implement
            // ISmartPartInfo; otherwise the creation or the cast throws.
            ISmartPartInfo smartPartInfo = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            smartPartInfo.Title = "Calculation";
            return smartPartInfo;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Presenter != null)
                {
                    // The presenter is disposed together with this control.
                    m_Presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
