/*
 * Scales a form's direct child controls in proportion to the form. controllInitializeSize records
 * the form's outer bounds at index 0 of oldCtrl and each child's bounds at index 1 onward.
 * controlAutoSize then rescales every child from those records by the form's current size over its
 * recorded size. Call the first before the second, and keep mForm.Controls in the same order and
 * count between the calls.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace pos
{
    class AutoSizeFormClass
    {
        public struct controlRect
        {
            public int Left;
            public int Top;
            public int Width;
            public int Height;
        }

        public List<controlRect> oldCtrl;

        public void controllInitializeSize(Form mForm)  //将窗体内空间大小位置存入结构体，将结构体加入到List;
        {
            oldCtrl = new List<controlRect>();

            controlRect cR;

            cR.Left = mForm.Left;
            cR.Top = mForm.Top;
            cR.Width = mForm.Width;
            cR.Height = mForm.Height;
            oldCtrl.Add(cR);

            foreach (Control c in mForm.Controls)
            {
                cR.Left = c.Left;
                cR.Top = c.Top;
                cR.Width = c.Width;
                cR.Height = c.Height;
                oldCtrl.Add(cR);
            }
        }



        public void controlAutoSize(Form mForm)
        {
            // Scaling starts from the recorded values, so repeated calls don't compound. Example:
            // recorded width 800 and current width 1000 give wScale 1.25, so Left 100 becomes 125
            // and Width 30 becomes 37, with 37.5 truncated by the int cast.
            float wScale = (float)mForm.Width / (float)oldCtrl[0].Width;  //计算宽度比例

            float hScale = (float)mForm.Height / (float)oldCtrl[0].Height;         //计算高度比例

            int ctrLeft0, ctrTop0, ctrWidth0, ctrHeigth0;

            int ctrlNo = 1;

            foreach (Control c in mForm.Controls)
            {
                ctrLeft0 = oldCtrl[ctrlNo].Left;    //在List中取到对应的值（就控件在List的位置而言，此时的for循环结构体是从结构体数组下标为1开始的，而窗体大小则是结构体数组下标为0）
                ctrTop0 = oldCtrl[ctrlNo].Top;
                ctrWidth0 = oldCtrl[ctrlNo].Width;
                ctrHeigth0 = oldCtrl[ctrlNo].Height;

                c.Left = (int)(ctrLeft0 * wScale);  //按比例缩放大小位置
                c.Top = (int)(ctrTop0 * hScale);
                c.Width = (int)(ctrWidth0 * wScale);
                c.Height = (int)(ctrHeigth0 * hScale);

                ctrlNo++;
            }

        }

    }
}
