/*
 * Shows a real form with nested controls and owned and MDI children to check the control lookups
 * of ObjectUtil and the screen positioning of SystemUtil. Application.DoEvents runs pending window
 * messages so the form is shown and the cursor move has taken effect before positions are read.
 */
using Retail.Util;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class FormsTests
{
    [Fact]
    public void FormsAndControlsOnScreen()
    {
        using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 50), Size = new Size(300, 200) })
        using (var owned = new Form { Owner = form })
        using (var mdiParent = new Form { IsMdiContainer = true })
        using (var mdiChild = new Form { MdiParent = mdiParent })
        {
            var button = new Button { Name = "btnPay" };
            var panel = new Panel { BorderStyle = BorderStyle.FixedSingle, Location = new Point(20, 100) };
            var box = new TextBox { BorderStyle = BorderStyle.Fixed3D, Location = new Point(150, 20) };
            form.Controls.Add(box);
            panel.Controls.Add(button);
            form.Controls.Add(new Label { Name = "lblTotal" });
            form.Controls.Add(panel);
            form.Show();
            Application.DoEvents();

            // The name search reaches the button inside the panel and returns null for an unknown
            // name.
            Assert.Same(button, ObjectUtil.Instance.FindControlByName(form, "btnPay"));
            Assert.Null(ObjectUtil.Instance.FindControlByName(form, "btnVoid"));
            // The original owner is the Owner form or, for an MDI child, its MdiParent.
            Assert.Same(form, ObjectUtil.Instance.GetOrigialOwner(owned));
            Assert.Same(mdiParent, ObjectUtil.Instance.GetOrigialOwner(mdiChild));
            Assert.Same(form, ObjectUtil.Instance.GetActiveForm(form));

            Assert.Equal(new Point(100, 50), SystemUtil.Instance.GetControlScreenLocation(form));
            // A child position is the form location plus the control location: the text box at
            // 150, 20 on a form at 100, 50 gives 250, 70.
            Assert.Equal(new Point(250, 70), SystemUtil.Instance.GetControlScreenLocation(box));
            Assert.Equal(new Point(120, 150), SystemUtil.Instance.GetControlScreenLocation(panel));
            // For a control inside a bordered panel the result equals the panel's client origin on
            // screen.
            Assert.Equal(panel.PointToScreen(Point.Empty), SystemUtil.Instance.GetControlScreenLocation(button));

            Cursor.Position = new Point(30, 40);
            Application.DoEvents();
            Assert.Equal(new Point(30, 40), SystemUtil.Instance.GetMousePoint());
            Rectangle area = SystemUtil.Instance.GetMouseScreen().WorkingArea;
            Assert.Equal(Screen.FromPoint(new Point(30, 40)).WorkingArea, area);

            SystemUtil.Instance.SetFormLocation(form, SystemUtil.E_Location.MiddleCenter);
            // MiddleCenter centres the 300 by 200 form in the working area under the cursor;
            // TopRight aligns it to the right edge and stretches it to the area's full height.
            Assert.Equal(new Point(area.X + (area.Width - 300) / 2, area.Y + (area.Height - 200) / 2), form.Location);

            SystemUtil.Instance.SetFormLocation(form, SystemUtil.E_Location.TopRight);
            Assert.Equal(new Point(area.Right - 300, area.Y), form.Location);
            Assert.Equal(area.Height, form.Height);
        }
    }
}
