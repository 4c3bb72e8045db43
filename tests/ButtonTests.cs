/*
 * Tests GradientButton by calling its protected On… handlers through reflection with hand-built
 * event arguments. Painting goes into an off-screen bitmap rather than a shown window.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using solteNex;

namespace Pazl
{
	/// <summary>
	/// The gradient button's rules, driven through its own handlers.
	/// </summary>
	[TestFixture]
	public class ButtonTests
	{
		private static void Call(GradientButton button, string name, EventArgs e)
		{
			// Looks up a non-public instance method by name; a wrong name makes GetMethod return
			// null, so the call throws.
			typeof(GradientButton).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { e });
		}

		private static void Paint(GradientButton button)
		{
			using(Bitmap b = new Bitmap(button.Width, button.Height))
			using(Graphics g = Graphics.FromImage(b))
			{
				Call(button, "OnPaint", new PaintEventArgs(g, button.ClientRectangle));
			}
		}

		[Test]
		public void FlatButtonTurnsOncePerRelease()
		{
			GradientButton button = new GradientButton();
			button.FlatStyle = FlatStyle.Flat;
			button.Text = "Легкий";
			// Paints with no image list, then an empty list, then one image, and finally two
			// images after a left release, so each image state goes through OnPaint.
			Paint(button);
			button.ImageList = new ImageList();
			Paint(button);
			button.ImageList.Images.Add(new Bitmap(16, 16));
			Paint(button);
			button.ImageList.Images.Add(new Bitmap(16, 16));
			Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Paint(button);
			Paint(button);
			Assert.IsFalse(button.Checked);
		}

		[Test]
		public void HoverRaisesMouseEvents()
		{
			GradientButton button = new GradientButton();
			int raised = 0;
			button.MouseEnter += delegate { raised++; };
			button.MouseLeave += delegate { raised++; };
			// Each handler must raise its public event exactly once, giving a total of two.
			Call(button, "OnMouseEnter", EventArgs.Empty);
			Call(button, "OnMouseLeave", EventArgs.Empty);
			Assert.AreEqual(2, raised);
		}
	}
}
