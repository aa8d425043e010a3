/*
 * A test form that animates a dot moving across a bitmap held by the dbAnim1 control. The
 * constructor creates one bitmap sized to the control, hands it to the control and keeps a
 * Graphics and brushes in the control's colours to draw into it. The button toggles a timer, and
 * each tick redraws the frame and calls dbAnim1.ShowFrame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelveVan;

namespace DBAnimTester
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private bool Animating;
        private int Position;
        private Bitmap Frame;
        private Graphics G;
        private SolidBrush B;
        private SolidBrush F;

        public Form1()
        {
            InitializeComponent();
            Animating = false;
            Position = 0;
			Frame = new Bitmap (dbAnim1.Width, dbAnim1.Height);
			dbAnim1.Frame = Frame;
            AnimTimer.Tick += new EventHandler(StepFrame);
            // G draws straight into the bitmap the control holds, so each tick's drawing changes
            // that shared frame.
            G = Graphics.FromImage(Frame);
            B = new SolidBrush(dbAnim1.BackColor);
            F = new SolidBrush(dbAnim1.ForeColor);
        }

        #region " Windows Form Designer generated code "
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                G.Dispose();
                B.Dispose();
				F.Dispose();
				
            }
            base.Dispose( disposing );
        }

        static void Main() 
		{
            Application.Run(new Form1());
        }


        #endregion

        private void GoStopButton_Click(object sender, EventArgs e)
        {
            // Animating mirrors AnimTimer.Enabled, so one button both starts and stops.
            if (!Animating)
            {
                GoStopButton.Text = "Stop";
                AnimTimer.Enabled = true;
                Animating = true;
            }
            else
            {
                GoStopButton.Text = "Go";
                AnimTimer.Enabled = false;
                Animating = false;
            }
        }

        private void StepFrame(Object sender, EventArgs e)
        {
            // Integer division: a 300-pixel frame moves 3 pixels per tick, while any frame under
            // 100 pixels wide gives 0 and the dot never moves.
            Position += Frame.Width / 100;
            Position %= Frame.Width;
            // Clearing first erases the previous dot before the new one is drawn.
            G.FillRectangle(B, 0, 0, Frame.Width, Frame.Height);
            G.FillEllipse(F,Position,Frame.Height/2, 10, 10);						
            dbAnim1.ShowFrame();
        }
    }
}
