using System;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace IXRANEX.GUI
{
    public partial class SplashScreenForm : Form
    {
        private static SplashScreenForm splashForm;
        private static Thread thread;
        private System.Timers.Timer timer;
        private Label label_Status;

        private static double opacityIncrement = .05f;
        private static double stepSize;

        const int timerInterval = 50;//1000/20;

        private delegate void UpdateOpacity_Handler();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private string status = "";

        public SplashScreenForm()
        {
            InitializeComponent();

            //set the size to the size of the image
            ClientSize = BackgroundImage.Size;

            //make sure it is on top
            TopMost = true;

            if (timer == null)
            {//Set up timer to control opacity
                timer = new System.Timers.Timer();

                timer.Interval = timerInterval;//0.05 sec
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            }

            Opacity = 0;

            // Picks up the fade-in step that ShowSplash stored in stepSize before starting the
            // thread; a positive value selects the fade-in branch. A CloseSplash that came first
            // cleared thread, and its fade-out step stays.
            if (thread != null)
                opacityIncrement = stepSize;

            timer.Enabled = true;
        }

        protected static void ShowForm()
        {
            splashForm = new SplashScreenForm();
            Application.Run(splashForm);
        }

        public static void SetStatus(string newStatus)
        {
            // Status sent before the form exists is dropped.
            if (splashForm != null)
            {//Set the status
                splashForm.status = newStatus;
            }
        }

        private void timer_Elapsed(object source, ElapsedEventArgs e)
        {
            UpdateOpacity_ThreadSafe();
        }

        private void UpdateOpacity_ThreadSafe()
        {
            try
            {
                if ((splashForm != null) && (!splashForm.IsDisposed))
                {
                    // Timers.Timer raises Elapsed on a pool thread, so the update is marshalled to
                    // the splash form's own thread.
                    if (splashForm.InvokeRequired || splashForm.label_Status.InvokeRequired)
                    {//Make sure the call is Thread-Safe.
                        splashForm.Invoke(new UpdateOpacity_Handler(UpdateOpacity));
                    }
                    else
                    {
                        UpdateOpacity();
                    }
                }
            }
            catch (Exception)
            { }
        }

        private void UpdateOpacity()
        {
            if (opacityIncrement > 0)
            {//Fade In
                if (splashForm.Opacity < 1)
                {
                    splashForm.Opacity = splashForm.Opacity + opacityIncrement;
                }
            }
            else
            {//Fade Out
                if (splashForm.Opacity > 0)
                {
                    splashForm.Opacity = splashForm.Opacity + opacityIncrement;
                }
                else
                {//Close
                    // Stopped first so no further tick touches the closing form.
                    timer.Enabled = false;
                    splashForm.Close();
                }
            }
            // SetStatus only stores the text; it shows on the next tick, up to 50 ms later.
            splashForm.label_Status.Text = status;//Set the Status
        }

        /// <summary>
        /// If the splash screen is running, fade it out, and close it.
        /// </summary>
        public static void CloseSplash(double fadeTime)
        {
            // Each tick adds this much; fadeTime 1.0 gives 0.02, so fading from full opacity takes
            // 50 ticks, or 2.5 s at 50 ms.
            stepSize = 1 / (fadeTime * timerInterval);

            CloseSplash();
        }

        /// <summary>
        /// If the splash screen is running, fade it out, and close it.
        /// </summary>
        public static void CloseSplash()
        {
            // A negative increment switches UpdateOpacity to fade-out. Without an argument, the
            // last stored stepSize is reused.
            opacityIncrement = -1 * stepSize;
            thread = null;
        }

        /// <summary>
        /// Show the splash screen.
        /// </summary>
        public static void ShowSplash()
        {
            ShowSplash(1.0);//1 second fade-in
        }

        /// <summary>
        /// Show the splash screen.
        /// </summary>
        public static void ShowSplash(double fadeTime)
        {
            ShowSplash(fadeTime, false);
        }

        /// <summary>
        /// Show the splash screen.
        /// </summary>
        public static void ShowSplash(double fadeTime, bool showUserRespondsButton)
        {
            if (splashForm != null)
            {
                return;
            }

            // 0.05 per second of fade; fadeTime 1.0 gives 0.05, so 20 ticks of 50 ms reach full
            // opacity in 1 s.
            stepSize = .05 / fadeTime;

            thread = new Thread(new ThreadStart(SplashScreenForm.ShowForm));
            // Background, so it never keeps the process alive; Windows Forms needs an STA thread.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
