/*
 * Combines a track bar and a numeric box inside a captioned group box so both show one integer
 * value, and reports changes through its own ValueChanged event. Min, Max and Value write through
 * to both child controls. Each control's change handler routes back through Value so the other
 * control follows. The two handlers are arranged so that one user change raises ValueChanged once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    public class NumericSlider : UserControl
    {
        private GroupBox groupBox_Name;
        private TrackBar trackBar;
        private NumericUpDown numericUpDown;

        private int minValue;
        private int maxValue;
        private int m_Value;

        private Container components = null;

        public event EventHandler<EventArgs<int>> ValueChanged;

        public NumericSlider()
        {
            InitializeComponent();

            // Sets the range both controls share; Value stays at its default of 0, which lies
            // inside this range.
            this.Min = 0;
            this.Max = 100;
        }

        #region Public members
        /// <summary>
        /// Gets or sets the minimum range value.
        /// </summary>
        public int Min
        {
            get { return this.minValue; }
            set
            {
                this.minValue = value;
                this.numericUpDown.Minimum = value;
                this.trackBar.Minimum = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum range value.
        /// </summary>
        public int Max
        {
            get { return this.maxValue; }
            set
            {
                this.maxValue = value;
                this.numericUpDown.Maximum = value;
                this.trackBar.Maximum = value;
            }
        }

        /// <summary>
        /// Gets or sets the value = TrackBar value = numericUpDown value
        /// </summary>
        public int Value
        {
            get { return this.m_Value; }
            // The value must lie between Min and Max, because both controls throw when given a
            // value outside their range.
            set
            {
                this.m_Value = value;
                this.numericUpDown.Value = value;
                this.trackBar.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the text strings displayed in GroupBox (VMNumericSlider.Text)
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Copies the text into the group box caption so the control's Text appears as its
                // visible title.
                this.groupBox_Name.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets "TickFrequency" values of TrackBar.
        /// </summary>
        public int TickFrequency
        {
            get { return this.trackBar.TickFrequency; }
            set { this.trackBar.TickFrequency = value; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.groupBox_Name = new System.Windows.Forms.GroupBox();
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox_Name.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_Name
            // 
            this.groupBox_Name.Controls.Add(this.trackBar);
            this.groupBox_Name.Controls.Add(this.numericUpDown);
            this.groupBox_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Name.Location = new System.Drawing.Point(0, 0);
            this.groupBox_Name.Name = "groupBox_Name";
            this.groupBox_Name.Size = new System.Drawing.Size(280, 40);
            this.groupBox_Name.TabIndex = 0;
            this.groupBox_Name.TabStop = false;
            this.groupBox_Name.Text = "Name";
            // 
            // trackBar
            // 
            this.trackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBar.Location = new System.Drawing.Point(3, 16);
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(218, 45);
            this.trackBar.TabIndex = 0;
            this.trackBar.TickFrequency = 10;
            this.trackBar.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // numericUpDown
            // 
            this.numericUpDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.numericUpDown.Location = new System.Drawing.Point(221, 16);
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(56, 20);
            this.numericUpDown.TabIndex = 1;
            this.numericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // VMNumericSlider
            // 
            this.Controls.Add(this.groupBox_Name);
            this.Name = "VMNumericSlider";
            this.Size = new System.Drawing.Size(280, 40);
            this.groupBox_Name.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void trackBar_Scroll(object sender, EventArgs e)
        {
            // Setting the property moves the number box to the slider's position; a box that
            // moves raises ValueChanged itself.
            int boxValue = decimal.ToInt32(this.numericUpDown.Value);
            this.Value = this.trackBar.Value;

            // Example: the box is at 40 and the slider is dragged to 45, so boxValue 40 differs
            // and the box's own handler has already raised the event. If the scroll leaves the
            // value at 40, the box does not move, so the event is raised here instead.
            if (this.ValueChanged != null && boxValue == this.Value)
                this.ValueChanged(this, new EventArgs<int>(this.Value));
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors a typed or spun value into the slider through Value, then reports it.
            this.Value = decimal.ToInt32(this.numericUpDown.Value);

            if (this.ValueChanged != null)
                this.ValueChanged(this, new EventArgs<int>(this.Value));
        }
    }
}
