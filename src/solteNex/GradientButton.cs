namespace solteNex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// User control: GradientButton.
    /// </summary>
    public class GradientButton : Button
    {
        /// <summary>
        /// Состояния кнопки.
        /// </summary>
        private int ButState = 0;

        /// <summary>
        /// Кнопка в отжатом состоянии.
        /// </summary>
        public bool Checked = true;

        /// <summary>
        /// Определяет градиентную заливку. true - по вертикали.
        /// </summary>
        public bool vertical = true;

        /// <summary>
        /// Image object.
        /// </summary>
        private Image im = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Initializes a new instance of the GradientButton class.
        /// </summary>
        public GradientButton()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion // Component Designer generated code.

        /// <summary>
        /// OnPaint method.
        /// </summary>
        /// <param name="e">OnPaint event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            int width = 0;
            int height = 0;
            int x = 0;
            int y = 0;

            // An image list is required for drawing any picture; without one width, height, x and
            // y stay zero and no picture is set from it.
            if (this.ImageList != null)
            {
                width = this.ImageList.ImageSize.Width;
                height = this.ImageList.ImageSize.Height;
                // A negative ImageIndex keeps whatever picture was set on an earlier paint, since
                // im is a field and is never cleared here.
                if (this.ImageIndex > -1)
                {
                    im = this.ImageList.Images[this.ImageIndex];
                }

                // Centring uses the list's image size for every picture: a 30-pixel button with
                // 16-pixel images gives y = 15 - 8 = 7.
                y = this.Height / 2 - height / 2;
                // The left margin equals the top margin, keeping the picture the same distance
                // from the left and top edges.
                x = y;
            }

            // The press shrinks the picture by this amount at top and bottom: a 30-pixel button
            // gives 6, so a 16-pixel image is drawn 4 pixels high and 6 lower.
            int common = this.Height / 5;
            Graphics g = e.Graphics;
            Rectangle r = this.ClientRectangle;
            if (this.FlatStyle == FlatStyle.Popup)
            {
                // In Popup style hover and press swap the gradient direction; normal and released
                // keep the configured direction.
                switch (ButState)
                {
                    // normalstate:
                    case 0:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }

                    // mouseOver:
                    case 1:
                        {
                            DrawGrad(g, this.ForeColor, !vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }

                    // buttonDown:
                    case 2:
                        {
                            DrawGrad(g, this.ForeColor, !vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y + common, width, height - common * 2);
                            }

                            break;
                        }

                    // buttonUp:
                    case 3:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }
                }
            }

            if (this.FlatStyle == FlatStyle.Flat)
            {
                // In Flat style every state paints the same way; only the release changes
                // anything, by flipping Checked in OnMouseUp.
                switch (ButState)
                {
                    // normalstate:
                    case 0:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }

                    // MouseOver:
                    case 1:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }

                    // buttonDown:
                    case 2:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }

                    // buttonUp:
                    case 3:
                        {
                            DrawGrad(g, this.ForeColor, vertical);
                            if (im != null)
                            {
                                g.DrawImage(im, x, y, width, height);
                            }

                            break;
                        }
                }

                // With at least two images in the list, image 0 is drawn when Checked is true,
                // image 1 when false, on top of any picture drawn above.
                if (this.ImageList != null && this.ImageList.Images.Count > 1)
                {
                    if (Checked)
                    {
                        g.DrawImage(this.ImageList.Images[0], x, y, width, height);
                    }
                    else
                    {
                        g.DrawImage(this.ImageList.Images[1], x, y, width, height);
                    }
                }
            }

            ////**************Text**********************
            if (this.Text.Length > 0)
            {
                StringFormat sf = new StringFormat();
                switch (this.TextAlign)
                {
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.TopCenter:
                        {
                            sf.Alignment = StringAlignment.Center;
                            break;
                        }

                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.TopLeft:
                        {
                            sf.Alignment = StringAlignment.Near;
                            break;
                        }

                    case ContentAlignment.BottomRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.TopRight:
                        {
                            sf.Alignment = StringAlignment.Far;
                            break;
                        }
                }

                // Определяем положение:
                Rectangle rr = r;
                // Only the vertical position is centred; horizontal placement comes from the
                // StringFormat alignment. Text is drawn in BackColor so it contrasts with the
                // ForeColor at the middle of the gradient.
                rr.Y = this.Height / 2 - this.Font.Height / 2;
                // Any TextAlign value not listed above leaves the default near alignment.
                SolidBrush brush = new SolidBrush(this.BackColor);
                g.DrawString(this.Text, this.Font, brush, rr, sf);
                brush.Dispose();
                sf.Dispose();
            }
        }

        /// <summary>
        /// Установить значение атрибута Checked.
        /// </summary>
        /// <param name="check">true - кнопка будет отображена в нажатом виде.</param>
        public void SetChecked(bool check)
        {
            // Sets the picture choice for Flat style; the repaint is needed because assigning the
            // field alone draws nothing.
            Checked = check;
            this.Invalidate();
        }

        /// <summary>
        /// Градиентная заливка кнопки.
        /// </summary>
        /// <param name="g">Графический объект.</param>
        /// <param name="color">Цвет.</param>
        /// <param name="vertical">Тип заливки.</param>
        private void DrawGrad(Graphics g, Color color, bool vertical)
        {
            // rectangle to fill:
            Rectangle r = this.ClientRectangle;
            LinearGradientBrush grad;
            Pen pen = new Pen(this.ForeColor, 2);

            if (vertical)
            {
                // The client area is split in two halves that blend from BackColor to the given
                // colour and back, so the given colour meets itself at the seam.
                r.Height = r.Height / 2;
                grad = new LinearGradientBrush(r, this.BackColor, color, LinearGradientMode.Vertical);
                g.FillRectangle(grad, r);
                grad.Dispose();
                grad = new LinearGradientBrush(r, color, this.BackColor, LinearGradientMode.Vertical);
                // For an odd height the second half starts one pixel short of the bottom, e.g.
                // height 31 gives halves 0..14 and 15..29.
                r.Y = r.Height;
                g.FillRectangle(grad, r);
                grad.Dispose();

                // The line ends at (width, half height), so it runs along the seam only because
                // both y values equal the half height.
                g.DrawLine(pen, 0, r.Y, r.Width, r.Height);
            }
            else
            {
                // Same split as the vertical case, across the width instead.
                r.Width = r.Width / 2;
                grad = new LinearGradientBrush(r, this.BackColor, color, LinearGradientMode.Horizontal);
                g.FillRectangle(grad, r);
                grad.Dispose();
                grad = new LinearGradientBrush(r, color, this.BackColor, LinearGradientMode.Horizontal);
                r.X = r.Width;
                g.FillRectangle(grad, r);
                grad.Dispose();

                // The end point is (half width, full height) because r.X and r.Width are both the
                // half width, giving a vertical line down the seam.
                g.DrawLine(pen, r.X, 0, r.Width, r.Height);
            }

            pen.Dispose();
        }

        /// <summary>
        /// OnMouseDown.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Each mouse handler only records the state and requests a repaint; OnPaint chooses
            // the look from it.
            ButState = 2;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// OnMouseUp.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            ButState = 3;
            if (this.FlatStyle == FlatStyle.Flat)
            {
                Checked = !Checked;
            }

            this.Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// OnMouseLeave.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving returns to the normal look even while a button is held.
            ButState = 0;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// OnMouseEnter.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            ButState = 1;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// OnClick.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    } // End of class.
} // End of namespace.
