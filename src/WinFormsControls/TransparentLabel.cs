/*
 * Draws a label's text straight onto the window without filling the background, so whatever lies
 * behind the control shows through. The text is painted from OnPaint and again after each WM_PAINT
 * message the window handles. Each draw uses a fresh Graphics from CreateGraphics and places the
 * text from TextAlign, RightToLeft and the measured text size. The setters for Text, Font,
 * RightToLeft and TextAlign rebuild the window handle so the change is drawn afresh.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WinFormsControls
{
    /// <summary>
    /// Transparent backgroud label control.
    /// </summary>
    public class TransparentLabel : Control
    {
        #region Variables

        //定义文字在控件上的对齐方式（默认为左上角对齐）
        private ContentAlignment textAlign = ContentAlignment.TopLeft;

        #endregion

        //initialization
        public TransparentLabel()
        {
            // The label takes no keyboard focus when the user tabs through the form.
            TabStop = false;
        }

        #region Override Properties

        /// <summary>
        /// 重写CreateParams属性(The key to this control)
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // Adds an extended style flag to every handle this control creates, including
                // those the property setters force through RecreateHandle.
                p.ExStyle |= 0x20;
                return p;
            }
        }
        #endregion

        #region Overide OnEvent Methods

        /// <summary>
        /// Overridden. See <see cref="Control.OnPaintBackground"/>
        /// Will NOT call the base class, so the background is NOT painted!
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //nothing to do here!
        }

        /// <summary>
        /// Overridden. Draws the text of this instance.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawText();
        }

        /// <summary>
        /// Overridden. Just take care that we repaint after the parent has been repainted!
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Drawing after base.WndProc puts the text on top once the default handling of the
            // message is done.
            if (m.Msg == 0xf) //WM_PAINT
            {
                DrawText();
            }
        }

        #endregion

        /// <summary>
        /// 绘制显示文字
        /// </summary>
        private void DrawText()
        {
            // A new Graphics is created and disposed on every draw instead of using the
            // PaintEventArgs one, so WndProc can draw without a paint event.
            using (Graphics g = CreateGraphics())
            {
                using (SolidBrush br = new SolidBrush(ForeColor))
                {
                    //计算文本大小
                    SizeF tSize = g.MeasureString(this.Text, this.Font);

                    //定义文本起始坐标(垂直方向)
                    float tTop = 0;
                    // Top alignments keep tTop at 0. Example: Height 30 and a text 14 high give 8
                    // for Middle and 16 for Bottom.
                    switch (textAlign)
                    {
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            tTop = (this.Height - tSize.Height) / 2;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            // Bottom alignment puts the text's lower edge on the control's lower
                            // edge.
                            tTop = this.Height - tSize.Height;
                            break;
                    }
                    //定义文本起始坐标(水平方向，同时要考虑文字从右到左或从左到右排列)
                    float tLeft = -1;
                    // Left alignments start at -1, and RightToLeft Yes swaps the left and right
                    // cases. Example: Width 100 and a text 40 wide give 30 for Center and 60 for
                    // Right.
                    switch (textAlign)
                    {
                        //左
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            if (this.RightToLeft == RightToLeft.Yes)
                                tLeft = this.Width - tSize.Width;
                            else
                                tLeft = -1;
                            break;
                        //中
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.BottomCenter:
                            tLeft = (this.Width - tSize.Width) / 2;
                            break;
                        //右
                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            if (this.RightToLeft == RightToLeft.Yes)
                                tLeft = -1;
                            else
                                tLeft = this.Width - tSize.Width;
                            break;
                    }
                    //绘制文本
                    g.DrawString(this.Text, this.Font, br, tLeft, tTop);
                }
            }
        }

        #region Properties Contex Menu

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Storing the value and then recreating the handle makes the label redraw with the
                // new text.
                base.Text = value;
                //重建控件句柄
                this.RecreateHandle();
            }
        }

        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set
            {
                base.RightToLeft = value;
                this.RecreateHandle();
            }
        }

        /// <summary>
        /// 重写Font属性
        /// </summary>
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                this.RecreateHandle();
            }
        }

        /// <summary>
        /// 定义文字在控件上的对齐方式
        /// </summary>
        public System.Drawing.ContentAlignment TextAlign
        {
            get { return this.textAlign; }
            set
            {
                // The alignment is read only in DrawText, so rebuilding the handle is what makes a
                // new value show.
                this.textAlign = value;
                this.RecreateHandle();
            }
        }

        #endregion
    }
}
