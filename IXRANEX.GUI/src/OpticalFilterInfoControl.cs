/*
 * Shows and edits one OpticalFilter as a column of labelled text boxes plus a type combo box whose
 * items are every OpticalFilterType value. Initialize sets the filter through the Filter property,
 * then chooses a read-only look or an editable one, and can drop NoFilter from the choices. In the
 * read-only look a label shows the type and the combo box is hidden. The Filter setter copies the
 * object's fields into the controls, and the getter writes the controls' current text back into
 * that same object and returns it. Changing the selected type enables only the pass-band boxes
 * that type uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXRANEX.Illumination;

namespace IXRANEX.GUI
{
    public partial class OpticalFilterInfoControl : UserControl
    {
        /// <summary>
        /// Holds the object last given to the Filter setter, or one the getter created. The getter
        /// changes this instance, so a caller's filter is updated in place each time Filter is
        /// read.
        /// </summary>
        private OpticalFilter filter = null;
        private bool readOnly;
        
        public OpticalFilterInfoControl()
        {
            InitializeComponent();
            Array enumValues = Enum.GetValues(typeof(OpticalFilterType));
            foreach (OpticalFilterType item in enumValues)
            {
                comboBoxInfoFilterType.Items.Add(item);
            }
            // Setting this selection runs the SelectedIndexChanged handler, which disables both
            // pass-band boxes before any filter is shown.
            comboBoxInfoFilterType.SelectedItem = OpticalFilterType.NoFilter;
        }

        public void Initialize(OpticalFilter filter = null, bool readOnly = true, bool showFilterTypeNoFilter = true)
        {
            // Filter is assigned before the mode and NoFilter steps, so the controls already hold
            // the filter's values and type when those steps run.
            this.Filter = filter;
            this.readOnly = readOnly;
            // Adjust controls according to read-only mode
            if (readOnly)
            {
                this.textBoxInfoFilterProductName.ReadOnly = readOnly;
                this.textBoxInfoFilterProductName.BorderStyle = BorderStyle.None;
                this.textBoxInfoFilterID.ReadOnly = readOnly;
                this.textBoxInfoFilterID.BorderStyle = BorderStyle.None;
                this.buttonNewGuid.Visible = !readOnly;
                this.labelInfoFilterTypeValue.Visible = readOnly;
                this.comboBoxInfoFilterType.Visible = !readOnly;
                // The combo box is hidden here, so the value label fills the row instead of
                // keeping its designer width of 100.
                this.labelInfoFilterTypeValue.Dock = DockStyle.Fill;
                this.comboBoxInfoFilterType.Dock = DockStyle.None;
                this.textBoxInfoFilterPassBandMin.ReadOnly = readOnly;
                this.textBoxInfoFilterPassBandMin.BorderStyle = BorderStyle.None;
                this.textBoxInfoFilterPassBandMax.ReadOnly = readOnly;
                this.textBoxInfoFilterPassBandMax.BorderStyle = BorderStyle.None;
                this.textBoxInfoFilterSupplier.ReadOnly = readOnly;
                this.textBoxInfoFilterSupplier.BorderStyle = BorderStyle.None;
                this.textBoxInfoFilterPartNumber.ReadOnly = readOnly;
                this.textBoxInfoFilterPartNumber.BorderStyle = BorderStyle.None;
            }
            else
            {
                this.labelInfoFilterTypeValue.Dock = DockStyle.None;
                this.comboBoxInfoFilterType.Dock = DockStyle.Fill;
            }
            // When NoFilter was selected, LowPass is selected after the removal so SelectedItem never
            // stays null, because the Filter getter and the change handler unbox it to
            // OpticalFilterType. A shown filter of another type keeps its type.
            if (!showFilterTypeNoFilter)
            {
                foreach (Object obj in comboBoxInfoFilterType.Items)
                {
                    OpticalFilterType type = (OpticalFilterType)obj;
                    if (type == OpticalFilterType.NoFilter)
                    {
                        comboBoxInfoFilterType.Items.Remove(obj);
                        if (filter == null || filter.Type == OpticalFilterType.NoFilter)
                            comboBoxInfoFilterType.SelectedItem = OpticalFilterType.LowPass;
                        // Returning right after Remove ends the foreach at once, so the
                        // enumeration never moves on over the collection it just changed.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the optical filter shown in the control.
        /// </summary>
        public OpticalFilter Filter // property
        {
            get
            {
                // When no filter is shown, a new OpticalFilter with an empty Guid is created and
                // kept, so later reads return that same instance.
                if (filter == null)
                {
                    filter = new OpticalFilter();
                    filter.GuidID = Guid.Empty;
                }
                filter.ProductName = this.textBoxInfoFilterProductName.Text;
                // Parse string as Guid ID
                Guid id = Guid.Empty;
                // Text that is not a valid Guid leaves GuidID as it was, so a newly created filter
                // keeps Guid.Empty.
                if (Guid.TryParse(this.textBoxInfoFilterID.Text, out id))
                {
                    filter.GuidID = id;
                }
                filter.Type = (OpticalFilterType) this.comboBoxInfoFilterType.SelectedItem;
                int passBandMin = 0;
                // Pass-band text is read even when its box is disabled for the chosen type. Text
                // that is not a whole number, such as "12.5" or an empty box, keeps the filter's
                // earlier value.
                if (int.TryParse(this.textBoxInfoFilterPassBandMin.Text, out passBandMin))
                {
                    filter.PassBandMin = passBandMin;
                }
                int passBandMax = 0;
                if (int.TryParse(this.textBoxInfoFilterPassBandMax.Text, out passBandMax))
                {
                    filter.PassBandMax = passBandMax;
                }
                filter.Supplier = this.textBoxInfoFilterSupplier.Text;
                filter.PartNumber = this.textBoxInfoFilterPartNumber.Text;

                return filter;
            }
            set
            {
                filter = value;
                if (filter != null)
                {
                    this.textBoxInfoFilterProductName.Text = filter.ProductName;
                    this.textBoxInfoFilterID.Text = filter.GuidID.ToString();
                    // The type goes both to the value label used in read-only mode and to the
                    // combo box used for editing, so either mode displays it.
                    this.labelInfoFilterTypeValue.Text = filter.Type.ToString();
                    // When this changes the selection, the change handler runs and enables the
                    // pass-band boxes that this type uses.
                    this.comboBoxInfoFilterType.SelectedItem = filter.Type;
                    this.textBoxInfoFilterPassBandMin.Text = filter.PassBandMin.ToString();
                    this.textBoxInfoFilterPassBandMax.Text = filter.PassBandMax.ToString();
                    this.textBoxInfoFilterSupplier.Text = filter.Supplier;
                    this.textBoxInfoFilterPartNumber.Text = filter.PartNumber;
                }
                else
                {
                    // The internal filter stays null here, so the next read of Filter builds a
                    // fresh object from these empty boxes and an empty ID.
                    this.textBoxInfoFilterProductName.Text = "";
                    this.textBoxInfoFilterID.Text = "";
                    this.labelInfoFilterTypeValue.Text = "";
                    this.comboBoxInfoFilterType.SelectedItem = OpticalFilterType.NoFilter;
                    this.textBoxInfoFilterPassBandMin.Text = "";
                    this.textBoxInfoFilterPassBandMax.Text = "";
                    this.textBoxInfoFilterSupplier.Text = "";
                    this.textBoxInfoFilterPartNumber.Text = "";
                }
            }
        }

        private void buttonNewGuid_Click(object sender, EventArgs e)
        {
            // Only the text changes; the new ID reaches the filter object when Filter is next
            // read.
            textBoxInfoFilterID.Text = Guid.NewGuid().ToString();
        }

        private void comboBoxInfoFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono's combo box clears the selection, with this event, when the selected item is
            // removed or an item it lacks is selected; .NET keeps it and raises nothing.
            if (this.comboBoxInfoFilterType.SelectedItem == null)
                return;
            OpticalFilterType filterType = (OpticalFilterType) this.comboBoxInfoFilterType.SelectedItem;
            // Example: LowPass enables only PassBandMin, and HighPass enables only PassBandMax.
            // The boxes' text is left unchanged in every case.
            switch (filterType)
            {
                case OpticalFilterType.NoFilter:
                    {
                        this.textBoxInfoFilterPassBandMin.Enabled = false;
                        this.textBoxInfoFilterPassBandMax.Enabled = false;
                        break;
                    }
                case OpticalFilterType.BandPass:
                    {
                        this.textBoxInfoFilterPassBandMin.Enabled = true;
                        this.textBoxInfoFilterPassBandMax.Enabled = true;
                        break;
                    }
                case OpticalFilterType.LowPass:
                    {
                        this.textBoxInfoFilterPassBandMin.Enabled = true;
                        this.textBoxInfoFilterPassBandMax.Enabled = false;
                        break;
                    }
                case OpticalFilterType.HighPass:
                    {
                        this.textBoxInfoFilterPassBandMin.Enabled = false;
                        this.textBoxInfoFilterPassBandMax.Enabled = true;
                        break;
                    }
                default:
                    {
                        this.textBoxInfoFilterPassBandMin.Enabled = false;
                        this.textBoxInfoFilterPassBandMax.Enabled = false;
                        break;
                    }
            }
        }

        internal void Clear()
        {
            // Goes through the Filter setter, which blanks every box and selects NoFilter.
            this.Filter = null;
        }
    }
}
