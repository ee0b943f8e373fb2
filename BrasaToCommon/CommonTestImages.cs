/*
 * Draws full-window grey test images for checking a display: flat fields, a centred square
 * covering a tenth of the area, a grey patch stepped with a slider, and a grid of faint letters
 * for judging viewing angle. DisplayPatch draws once onto a form and picture box that the caller
 * supplies. DisplayBlackWhitePatch builds its own window and hooks resize or control events to
 * small handlers, which call DrawPatch, DrawTG18Set or DrawViewAngle. Those drawing methods find
 * the picture box and controls again by their Name strings, so the names set while building the
 * window must match the names searched for. Each redraw disposes the picture box's old bitmap
 * before assigning the new one.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BrasaToCommon.Properties;

namespace BrasaToCommon
{
    // buit in images
    public class CommonTestImages
    {
        /// <summary>
        /// Makes the caller's form borderless and lays it over Monitor.ScreenBounds, then paints a
        /// square of level GreyValue centred on a background of level 51. The square covers a tenth
        /// of the screen area. On a 1920×1080 monitor its side is sqrt(0.1 × 1920 × 1080) =
        /// sqrt(207360) ≈ 455.4, truncated to 455, so the square starts at x = (1920 − 455) / 2 =
        /// 732 and y = (1080 − 455) / 2 = 312.
        /// </summary>
        public void DisplayPatch(Form ScreenPatchForm,PictureBox PicBox, DisplayInfoStruct Monitor, int GreyValue)
        {
            double fractionpatchsize = 0.1;

            // Manual placement makes the form keep the Bounds assigned below instead of taking a
            // default position.
            ScreenPatchForm.StartPosition = FormStartPosition.Manual;
            ScreenPatchForm.Name = "ScreenPatchForm";  // name form so it can be identified
            ScreenPatchForm.FormBorderStyle = FormBorderStyle.None;
            ScreenPatchForm.Bounds = Monitor.ScreenBounds;

            // With no border the client area matches the bounds, so the bitmap covers the whole
            // monitor.
            Bitmap MyBitmap = new Bitmap(ScreenPatchForm.ClientRectangle.Width, ScreenPatchForm.ClientRectangle.Height);

            int SquareWidth = (int)(Math.Sqrt(fractionpatchsize * Monitor.ScreenBounds.Width * Monitor.ScreenBounds.Height));

            using (Graphics g = Graphics.FromImage(MyBitmap))
            {
                g.Clear(Color.FromArgb(51, 51, 51));

                Rectangle rect = new Rectangle();
                rect.X = (Monitor.ScreenBounds.Width - SquareWidth) / 2;
                rect.Y = (Monitor.ScreenBounds.Height - SquareWidth) / 2;
                rect.Width = SquareWidth;
                rect.Height = SquareWidth;

                // GreyValue must lie in 0–255, or Color.FromArgb throws.
                using (SolidBrush DotBrush = new SolidBrush(Color.FromArgb(GreyValue, GreyValue, GreyValue)))
                    g.FillRectangle(DotBrush, rect);
            }

            PicBox.Bounds = ScreenPatchForm.ClientRectangle;
            // Disposing first means repeated calls leave no orphaned bitmaps, and the new bitmap
            // then belongs to the picture box.
            PicBox.Image?.Dispose();    // the previous patch's bitmap
            PicBox.Image = MyBitmap;
            ScreenPatchForm.Show();
            PicBox.Refresh();
        }

        /// <summary>
        /// Black, Grey and White give flat fields, BlackPatch and WhitePatch a centred square on
        /// level 51, TG18LN a slider-stepped patch, and ViewAngle the letter grid.
        /// </summary>
        public enum Colours {Black=0,Grey=1,White=2,BlackPatch=3,WhitePatch=4,TG18LN=5,ViewAngle=6}
        /// <summary>
        /// Builds a new top-most, maximised window holding a picture box named PicBoxBW. It hooks
        /// the form's SizeChanged to the handler for the chosen image, so the picture is redrawn to
        /// fit whenever the window size changes. TG18LN and ViewAngle also add a bottom-docked
        /// control panel whose events redraw the picture, and clicking the picture closes their
        /// window. A value outside the enum matches no case and leaves only the empty picture box.
        /// </summary>
        public void DisplayBlackWhitePatch(Colours colour)
        {
            PictureBox PicBoxBW = new PictureBox();
            PicBoxBW.Name = "PicBoxBW";
            Form screenPatchForm = new Form();
            screenPatchForm.Name = "BlackWhitePatch"; // name form so it can be identified
            screenPatchForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            screenPatchForm.TopMost = true;
            screenPatchForm.Icon = Resources.favicon;
            screenPatchForm.Text = "Test Image";
            screenPatchForm.WindowState = FormWindowState.Maximized;
            screenPatchForm.MinimumSize = new Size(400, 400);

            switch (colour)
            {
                case Colours.Black:
                    screenPatchForm.SizeChanged += new EventHandler(UniformBlack);
                    break;

                case Colours.Grey:
                    screenPatchForm.SizeChanged += new EventHandler(UniformGrey);
                    break;

                case Colours.White:
                    screenPatchForm.SizeChanged += new EventHandler(UniformWhite);
                    break;

                case Colours.BlackPatch:
                    screenPatchForm.SizeChanged += new EventHandler(SizedPatchBlack);
                    break;

                case Colours.WhitePatch:
                    screenPatchForm.SizeChanged += new EventHandler(SizedPatchWhite);
                    break;

                case Colours.TG18LN:
                    PicBoxBW.Click += new EventHandler(ViewAngleCLose);

                    FlowLayoutPanel TG18FlowPanel = new FlowLayoutPanel();
                    TG18FlowPanel.Name = "TG18FlowPanel";
                    TG18FlowPanel.BackColor = Color.Black;
                    TG18FlowPanel.ForeColor = Color.White;

                    TrackBar trackbarTG18 = new TrackBar();
                    trackbarTG18.Width = 255;
                    trackbarTG18.BackColor = Color.Black;
                    trackbarTG18.Name= "trackBar";
                    trackbarTG18.Height = 30;
                    // DrawTG18Set multiplies positions 0–17 by 15, giving grey levels 0, 15, …
                    // 255.
                    trackbarTG18.Minimum = 0;
                    trackbarTG18.Maximum = 17;
                    trackbarTG18.TickFrequency = 1;
                    trackbarTG18.SmallChange = 1;
                    trackbarTG18.Value = 0;
                    trackbarTG18.Dock = DockStyle.Bottom;
                    trackbarTG18.ValueChanged += new EventHandler(ViewAngleTG18LNDraw);

                    // The label named TG18DLL shows the current grey level. Its width is measured
                    // for the widest text, "255", plus 10 pixels.
                    var LabelTG18DLLStart = new Label() { Text = trackbarTG18.Value.ToString() };
                    LabelTG18DLLStart.Name = "TG18DLL";
                    LabelTG18DLLStart.Width = TextRenderer.MeasureText("255", LabelTG18DLLStart.Font).Width + 10;
                    LabelTG18DLLStart.Padding = new Padding(5);

                    TG18FlowPanel.Height = 30;
                    TG18FlowPanel.BorderStyle = BorderStyle.FixedSingle;
                    TG18FlowPanel.Dock = DockStyle.Bottom;
                    TG18FlowPanel.Controls.Add(trackbarTG18);
                    TG18FlowPanel.Controls.Add(LabelTG18DLLStart);
                    screenPatchForm.Controls.Add(TG18FlowPanel);

                    
                    // On resize the form itself is the sender, which DrawTG18Set handles alongside
                    // the slider.
                    screenPatchForm.SizeChanged += new EventHandler(ViewAngleTG18LNDraw);
                    break;

                case Colours.ViewAngle:
                    FlowLayoutPanel ViewAngFlowPanel = new FlowLayoutPanel();
                    ViewAngFlowPanel.BackColor = Color.Black;
                    ViewAngFlowPanel.ForeColor = Color.White;
                    ViewAngFlowPanel.Name = "ViewAngFlowPanel";
                    // Raised from 400×400 so the wider row of background options, slider and
                    // instructions has room.
                    screenPatchForm.MinimumSize = new Size(1000, 200);

                    PicBoxBW.Click += new EventHandler(ViewAngleCLose);

                    TrackBar trackbar = new TrackBar();
                    trackbar.BackColor = Color.Black;
                    trackbar.Name = "trackBar";
                    trackbar.Width = 450;
                    // Maximum 25 is the last index of the 26-letter alphabet in DrawViewAngle,
                    // which picks the letter by the slider value. Minimum stays at the TrackBar
                    // default of 0.
                    trackbar.Maximum = 25;
                    trackbar.TickFrequency = 1;
                    trackbar.SmallChange = 1;
                    // Starts at 20, which shows the letter U and a contrast offset of 21 levels.
                    trackbar.Value = 20;
                    trackbar.Location = new Point(250, 5);
                    trackbar.Dock = DockStyle.Right;
                    trackbar.ValueChanged += new EventHandler(ViewAngle);                 

                    ViewAngFlowPanel.Height = 30;
                    ViewAngFlowPanel.BorderStyle = BorderStyle.FixedSingle;
                    ViewAngFlowPanel.Dock = DockStyle.Bottom;

                    // All three buttons share the ViewAngle handler. A change of selection raises
                    // CheckedChanged on both the old and the new button, and DrawViewAngle returns
                    // early for the one being unchecked, so each change redraws once.
                    RadioButton radioButton1 = new RadioButton { Text = "Black" };
                    radioButton1.CheckedChanged += new EventHandler(ViewAngle);

                    RadioButton radioButton2 = new RadioButton { Text = "Grey", Checked = true };
                    radioButton2.CheckedChanged += new EventHandler(ViewAngle);

                    RadioButton radioButton3 = new RadioButton { Text = "White"};
                    radioButton3.CheckedChanged += new EventHandler(ViewAngle);

                    ViewAngFlowPanel.Controls.Add(new Label { Text = "Background Colour", Padding = new Padding(5) });
                    ViewAngFlowPanel.Controls.Add(radioButton1);
                    ViewAngFlowPanel.Controls.Add(radioButton2);
                    ViewAngFlowPanel.Controls.Add(radioButton3);
                    ViewAngFlowPanel.Controls.Add(trackbar);

                    var text = "Adjust slider until letters are just visible, then tilt display until the letters are uniformaly visible over the whole display";
                    Label labela = new Label() { Text = text };
                    labela.Width = TextRenderer.MeasureText(text, labela.Font).Width + 10;
                    labela.Padding = new Padding(5);

                    ViewAngFlowPanel.Controls.Add(labela);

                    screenPatchForm.Controls.Add(ViewAngFlowPanel);
                    screenPatchForm.SizeChanged += new EventHandler(ViewAngle);
                    break;
            }

            // The picture box goes straight into the form's Controls. The handlers find it with a
            // non-recursive search of the form and take the form as its Parent.
            screenPatchForm.Controls.Add(PicBoxBW);
            screenPatchForm.Show();
            PicBoxBW.Refresh();
        }

        /// <summary>
        /// The picture box is a direct child of the form, so its Parent is the window to close.
        /// </summary>
        void ViewAngleCLose(object sender, EventArgs e )
        {
             Form screenPatchForm = (Form)((PictureBox)sender).Parent;
             screenPatchForm.Close();
        }

        void ViewAngle(object sender, EventArgs e)
        {
                DrawViewAngle(sender, 0);
        }

        void ViewAngleTG18LNDraw(object sender, EventArgs e)
        {
            DrawTG18Set(sender, 0);
        }

        /// <summary>
        /// Square and background get the same level, so the field is flat.
        /// </summary>
        void UniformBlack(object sender, EventArgs e)
        {
        
            DrawPatch(sender, 0,0);
        }
        
        void UniformGrey(object sender, EventArgs e)
        {
            DrawPatch(sender, 128,128);
        }
        
        void UniformWhite(object sender, EventArgs e)
        {
            DrawPatch(sender,255,255);
        }
        
        
        /// <summary>
        /// Draws a black (0) or white (255) square on a background of level 51.
        /// </summary>
        void SizedPatchBlack(object sender, EventArgs e)
        {
            DrawPatch(sender, 0,51);
        }

        void SizedPatchWhite(object sender, EventArgs e)
        {
            DrawPatch(sender, 255,51);
        }



        /// <summary>
        /// Redraws the PicBoxBW picture box of the form passed as sender to fill its client area: a
        /// background of level bkColour with a centred square of level greyValue. The square's side
        /// comes from the form's outer Width and Height, while its position uses the client area.
        /// For a 1200×800 form the side is sqrt(0.1 × 1200 × 800) = sqrt(96000) ≈ 309.8, truncated
        /// to 309. The sender must be the form itself, and DrawTG18Set passes the form along.
        /// </summary>
        void DrawPatch(object sender, int greyValue, int bkColour)
        {
            Form f = (Form)sender;
            // Searches only the form's direct children. Without a PicBoxBW there, screenPictureBox
            // is null and the Bounds assignment below throws.
            PictureBox screenPictureBox = f.Controls.Find("PicBoxBW", false).FirstOrDefault() as PictureBox;
                                  
            double fractionpatchsize = 0.1; 

            Bitmap bitmap = new Bitmap(f.ClientRectangle.Width, f.ClientRectangle.Height);
            int squareWidth = (int)(Math.Sqrt(fractionpatchsize * f.Width * f.Height));

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(bkColour, bkColour, bkColour));
                Rectangle rect = new Rectangle();
                rect.X = (f.ClientRectangle.Width - squareWidth) / 2;
                rect.Y = (f.ClientRectangle.Height - squareWidth) / 2;
                rect.Width = squareWidth;
                rect.Height = squareWidth;

                using (SolidBrush dotBrush = new SolidBrush(Color.FromArgb(greyValue, greyValue, greyValue)))
                    g.FillRectangle(dotBrush, rect);
            }

            screenPictureBox.Bounds = f.ClientRectangle;
            screenPictureBox.Image?.Dispose();    // the previous redraw's bitmap
            screenPictureBox.Image = bitmap;
            f.Show();
            screenPictureBox.Refresh();
        }

        /// <summary>
        /// Resolves the form from either sender: the form on resize, or the slider, whose parent is
        /// TG18FlowPanel and whose grandparent is the form. It then shows slider × 15 in the label
        /// and draws that level as a patch on background 51, so slider 7 gives 105.
        /// </summary>
        void DrawTG18Set(object sender, int bkColour)
        {
            
            Form f=null;
            if (sender is Form)
            {
                f = (Form)sender;
            }

            else if (sender is TrackBar)
            {
                f = (Form)((TrackBar)sender).Parent.Parent;
            }

            PictureBox screenPictureBox = f.Controls.Find("PicBoxBW", false).FirstOrDefault() as PictureBox;
           
            FlowLayoutPanel p = f.Controls.Find("TG18FlowPanel", true).FirstOrDefault() as FlowLayoutPanel;
            TrackBar tb = p.Controls.Find("trackBar", true).FirstOrDefault() as TrackBar;
            Label LabelTG18DLL = p.Controls.Find("TG18DLL", true).FirstOrDefault() as Label;
            LabelTG18DLL.Text = (tb.Value*15).ToString();

            DrawPatch(f, tb.Value * 15, 51);
        }

        /// <summary>
        /// Fills the area above the control panel with a grid of one letter, chosen by the slider
        /// value as an index into A–Z. The letters are drawn a few levels brighter than the chosen
        /// background, or darker on white, so the slider sets both the letter and the contrast.
        /// </summary>
        void DrawViewAngle(object sender, int bkColour)
        {
            // Deselection events are dropped, so that only the newly checked button triggers a
            // redraw.
            if (sender is RadioButton && !((RadioButton)sender).Checked) return;

            // get Alphbet
            char[] alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            int minLetterSpacing = 40;

            // The slider and the radio buttons sit in ViewAngFlowPanel, so the form is their
            // grandparent.
            Form f = null;
            if (sender is Form)
            {
                f = (Form)sender;
            }

            else if (sender is TrackBar)
            {
                f = (Form)((TrackBar)sender).Parent.Parent;
            }

            else if (sender is RadioButton)
            {
                f = (Form)((RadioButton)sender).Parent.Parent;
            }

            PictureBox screenPictureBox = f.Controls.Find("PicBoxBW", false).FirstOrDefault() as PictureBox;
            FlowLayoutPanel p = f.Controls.Find("ViewAngFlowPanel", false).FirstOrDefault() as FlowLayoutPanel;
            TrackBar tb = f.Controls.Find("trackBar", true).FirstOrDefault() as TrackBar;

            // The Grey option gives 127 here, whereas UniformGrey uses 128. If no button is
            // checked, the background keeps the bkColour passed in, which is 0.
            RadioButton r = p.Controls.OfType<RadioButton>().FirstOrDefault(rb => rb.Checked);
            if (r != null)
            {
                if(r.Text=="Black") bkColour = 0;
                if(r.Text=="Grey") bkColour = 127;
                if(r.Text=="White") bkColour = 255;
            }
            
            // The picture is shortened by the slider's height, leaving a bottom strip for the
            // docked panel.
            Bitmap MyBitmap = new Bitmap(f.ClientRectangle.Width, f.ClientRectangle.Height - tb.Height);

            Font font = new Font("Arial", 12);
            // Only "A" is measured, and its size serves as the cell for whichever letter is drawn.
            SizeF letterSize = TextRenderer.MeasureText("A", font);       

            using (Graphics g = Graphics.FromImage(MyBitmap))
            {
                g.Clear(Color.FromArgb(bkColour, bkColour, bkColour));
                
                int greyValue = tb.Value;

                Color cl = new Color();
                // The offset is slider value + 1, so even value 0 differs from the background by
                // one level. At value 20, grey 127 gives 148 and white 255 gives 234. At value 25,
                // black gives 26. The offset is at most 26, so every result stays within 0–255.
                if (bkColour == 255)
                    cl = Color.FromArgb(255, bkColour - (greyValue + 1), bkColour - (greyValue + 1), bkColour - (greyValue + 1));
                else cl = Color.FromArgb(255, bkColour+greyValue+1, bkColour+ greyValue+1, bkColour + greyValue+1);

                SolidBrush fntBrush = new SolidBrush(cl);

                // Each cell is the letter size plus 40 pixels of spacing in each direction.
                int width = (int)letterSize.Width+minLetterSpacing;
                int noTextAcross = MyBitmap.Width / width;
                int height = (int)letterSize.Height + minLetterSpacing;
                int noTextDown = MyBitmap.Height / height;

                // The inclusive bounds add one extra column and row, partly clipped at the right
                // and bottom edges. With a 55-pixel cell on a 1920-wide bitmap, 1920 / 55 = 34, so
                // 35 columns are drawn and the last starts at x = 1870.
                for (int x = 0; x <= noTextAcross; x++)
                {
                    for (int y = 0; y <= noTextDown; y++)
                    {
                        g.DrawString(alphabet[greyValue].ToString(), font, fntBrush, x * width, y * height);
                    }

                    }
                fntBrush.Dispose();
                }
            font.Dispose();

            // Matches the bitmap's region, so the panel strip at the bottom stays uncovered.
            screenPictureBox.Bounds = new Rectangle(0,0,f.ClientRectangle.Width, f.ClientRectangle.Height - tb.Height);
            screenPictureBox.Image?.Dispose();    // the previous redraw's bitmap
            screenPictureBox.Image = MyBitmap;
            f.Show();
            screenPictureBox.Refresh();
        }
    }
}
