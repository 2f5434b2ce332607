using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXRANEX.Illumination;

namespace IXRANEX.GUI
{
    /// <summary>
    /// A form to configure optical filter settings
    /// </summary>
    public partial class OpticalFilterConfigurationForm : Form
    {
        #region Private fields

        /// <summary>optical filter library</summary>
        private List<OpticalFilter> filterLibrary;
        /// <summary>list of optical filter</summary>
        private List<OpticalFilter> filterList;
        /// <summary>optical filter index to configure</summary>
        private int filterConfigFilterIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="OpticalFilterConfigurationForm"/> class
        /// </summary>
        public OpticalFilterConfigurationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="OpticalFilterConfigurationForm"/> class, specifying
        /// the filter library and filter list of interest
        /// </summary>
        /// <param name="filterLibrary"> filter library </param>
        /// <param name="filterList"> filter list </param>
        public OpticalFilterConfigurationForm(List<OpticalFilter> filterLibrary, List<OpticalFilter> filterList)
            : this()
        {
            // The lists are kept by reference, not copied, so every Set changes the caller's lists
            // at once, whatever the dialog result. GetFilterLibrary and GetFilterList hand back
            // these same instances.
            this.filterLibrary = filterLibrary;
            this.filterList = filterList;

            // update filter library
            OpticalFilter lastNoneTypeFilter = null;
            foreach (OpticalFilter filter in filterLibrary)
            {
                // Null entries are left out of the combo box but stay in filterLibrary.
                if (filter != null)
                {
                    comboBoxFilterLibrary.Items.Add(filter);
                    if (filter.Type == OpticalFilterType.None)
                    {
                        lastNoneTypeFilter = filter;
                    }
                }
            }
            // Setting SelectedItem raises comboBoxFilterLibrary_SelectedIndexChanged, which fills
            // the library info control. When several filters have type None, the last one in the
            // loop is selected.
            if (lastNoneTypeFilter != null)
            {
                comboBoxFilterLibrary.SelectedItem = lastNoneTypeFilter;
            }
            else if (filterLibrary.Count > 0)
            {
                comboBoxFilterLibrary.SelectedItem = filterLibrary[0];
            }

            // update filter index
            for (int i = 0; i < filterList.Count; i++)
            {
                comboBoxFilterPosition.Items.Add("Filter Position " + (i + 1));
            }
            // Requires at least one filter position: on an empty filterList this index does not
            // exist and the assignment throws. Setting it raises
            // comboBoxFilterPosition_SelectedIndexChanged, which sets filterConfigFilterIndex and
            // fills the right-hand info control.
            comboBoxFilterPosition.SelectedIndex = 0;

            // initialize new filter
            this.opticalFilterInfoControlNewFilter.Initialize(null, false, false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Event handler for when the selected filter in the filter library is changed
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void comboBoxFilterLibrary_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.opticalFilterInfoControlFilterLibrary.Initialize((OpticalFilter)comboBoxFilterLibrary.SelectedItem, true, true);
        }

        /// <summary>
        /// Event handler for when the checked state of <see cref="radioButtonFilterLibrary"/> changed
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void radioButtonFilterLibrary_CheckedChanged(object sender, EventArgs e)
        {
            panelFilterLibrary.Enabled = radioButtonFilterLibrary.Checked;
        }

        /// <summary>
        /// Event handler for when the checked state of <see cref="radioButtonNewFilter"/> changed
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void radioButtonNewFilter_CheckedChanged(object sender, EventArgs e)
        {
            panelNewFilter.Enabled = radioButtonNewFilter.Checked;
        }

        /// <summary>
        /// Event handler for when the selected index of the filter config filter index is changed
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void comboBoxFilterPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(comboBoxFilterPosition.Text))
            {
                // update filter config filter index
                this.filterConfigFilterIndex =
                    int.Parse(comboBoxFilterPosition.Text.Substring(comboBoxFilterPosition.Text.Length - 2, 2)) - 1;
                this.opticalFilterInfoControl.Initialize(this.filterList[this.filterConfigFilterIndex], true, true);
                // Position 1 (index 0) cannot be changed from this dialog. Set is only enabled
                // from position 2 upward.
                this.buttonFilterSet.Enabled = this.filterConfigFilterIndex > 0;
            }
        }

        /// <summary>
        /// Event handler for when the <see cref="buttonFilterSet"/> is clicked
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void buttonFilterSet_Click(object sender, EventArgs e)
        {
            if (radioButtonFilterLibrary.Checked)
            {
                OpticalFilter selectedFilter = this.opticalFilterInfoControlFilterLibrary.Filter;
                opticalFilterInfoControl.Initialize(selectedFilter, true, true);
                // The position takes whatever the library info control's Filter returns, as shown
                // on the right.
                this.filterList[this.filterConfigFilterIndex] = selectedFilter;
            }
            else if (radioButtonNewFilter.Checked)
            {
                OpticalFilter newFilter = (OpticalFilter)this.opticalFilterInfoControlNewFilter.Filter.Clone();

                // check for valid new filter format
                if (newFilter.GuidID.Equals(Guid.Empty))
                {
                    MessageBox.Show(
                        "Unable to set filter.\n" +
                        "New filter ID is not of correct format.\n" +
                        "ID format should 16 hex values, eg. '00000000-0000-0000-0000-000000000000' where '0' can be substituted with a hex value (0-9 or a-d)",
                        "Invalid filter",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                foreach (OpticalFilter oldFilter in this.filterLibrary)
                {
                    // Uniqueness is checked only against the library. The filter positions are not
                    // consulted.
                    if (oldFilter != null && newFilter.GuidID.Equals(oldFilter.GuidID))
                    {
                        MessageBox.Show(
                            "Unable to set filter.\n" +
                            "New filter ID is already used in another filter in the filter library.",
                            "Invalid filter",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                if (string.IsNullOrWhiteSpace(newFilter.ProductName))
                {
                    MessageBox.Show(
                        "Unable to set filter.\n" +
                        "New filter product name is not valid.",
                        "Invalid filter",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                foreach (OpticalFilter oldFilter in this.filterLibrary)
                {
                    // string.Equals is ordinal and case-sensitive, so names differing only in case
                    // are both accepted.
                    if (oldFilter != null && newFilter.ProductName.Equals(oldFilter.ProductName))
                    {
                        MessageBox.Show(
                            "Unable to set filter.\n" +
                            "New filter product name is already used in another filter in the filter library.",
                            "Invalid filter",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                // Pass band rules per type: None clears both limits. BandPass needs Min >= 100 and
                // Max <= 2000. LowPass checks only Min and clears Max. HighPass clears Min and
                // checks only Max. Any other type passes unchanged.
                switch (newFilter.Type)
                {
                    case OpticalFilterType.None:
                        newFilter.PassBandMin = 0;
                        newFilter.PassBandMax = 0;
                        break;
                    case OpticalFilterType.BandPass:
                        if (newFilter.PassBandMin < 100)
                        {
                            MessageBox.Show(
                                "Unable to set filter.\n" +
                                "New filter pass band minimum is not valid. Must be equal/above 100 nm.",
                                "Invalid filter",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                        if (newFilter.PassBandMax > 2000)
                        {
                            MessageBox.Show(
                                "Unable to set filter.\n" +
                                "New filter pass band maximum is not valid. Must be equal/below 2000 nm.",
                                "Invalid filter",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                        break;
                    case OpticalFilterType.LowPass:
                        if (newFilter.PassBandMin < 100)
                        {
                            MessageBox.Show(
                                "Unable to set filter.\n" +
                                "New filter pass band minimum is not valid. Must be equal/above 100 nm.",
                                "Invalid filter",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                        newFilter.PassBandMax = 0;
                        break;
                    case OpticalFilterType.HighPass:
                        newFilter.PassBandMin = 0;
                        if (newFilter.PassBandMax > 2000)
                        {
                            MessageBox.Show(
                                "Unable to set filter.\n" +
                                "New filter pass band maximum is not valid. Must be equal/below 2000 nm.",
                                "Invalid filter",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                        break;
                }

                // The new filter must be in comboBoxFilterLibrary.Items before it is selected
                // below, or the SelectedItem assignment has nothing to match.
                this.opticalFilterInfoControl.Initialize(newFilter, true, true);
                this.filterLibrary.Add(newFilter);
                this.comboBoxFilterLibrary.Items.Add(newFilter);
                this.filterList[this.filterConfigFilterIndex] = newFilter;
                // The new filter is already in the library, so pressing Set again with the same
                // values would fail the ID check. Clearing gives the next entry a blank start.
                this.opticalFilterInfoControlNewFilter.Clear();
                // Checking this radio button unchecks "New Filter", and their CheckedChanged
                // handlers swap which panel is enabled. The following selection then shows the new
                // filter in the library info control.
                this.radioButtonFilterLibrary.Checked = true;
                this.comboBoxFilterLibrary.SelectedItem = newFilter;
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Raises <see cref="Form.FormClosing"/> event prior to form closing
        /// </summary>
        /// <param name="e"> event args </param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // check whether any optical filter is duplicated
            for (int i = 0; i < this.filterList.Count; i++)
            {
                // Each pair i < j is checked once. Null positions and filters of the "no filter"
                // type may repeat without a prompt.
                for (int j = i + 1; j < this.filterList.Count; j++)
                {
                    if (this.filterList[i] != null && this.filterList[j] != null && 
                        !this.filterList[i].IsNoFilterType && this.filterList[i].Equals(this.filterList[j]))
                    {
                        DialogResult answer = MessageBox.Show(
                            "The two filters in position " + (i + 1) + " and " + (j + 1) + 
                            " [" + this.filterList[i].ToShortString() + "] is equal. Is this OK?",
                            "Equal filters",
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Information);
                        if (answer != DialogResult.OK)
                        {
                            // Any refused pair keeps the form open, whichever button or close
                            // action started the close, including Cancel.
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // Reached only when every duplicate was accepted, so FormClosing subscribers never see
            // a close cancelled here.
            base.OnFormClosing(e);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the updated optical filter library
        /// </summary>
        /// <returns> the updated optical filter library </returns>
        public List<OpticalFilter> GetFilterLibrary()
        {
            return this.filterLibrary;
        }

        /// <summary>
        /// Gets the updated list of optical filters
        /// </summary>
        /// <returns> the updated list of optical filters</returns>
        public List<OpticalFilter> GetFilterList()
        {
            return this.filterList;
        }

        #endregion
    }
}
