/*
 * Tests Form1's game through reflection. Each test builds and shows a fresh form, sets private
 * fields such as the picture or the game state, calls private handlers by name, and then checks
 * the resulting fields. Tiles are the entries of the aPazl list, read through their vRect, nn and
 * rotation fields. The trial test writes the real per-user registry value and restores it
 * afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace Pazl
{
	/// <summary>
	/// Each job of the game, driven through Form1's own handlers.
	/// </summary>
	[TestFixture]
	public class Form1Tests
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private Form1 form;

		[SetUp]
		public void Open()
		{
			// Showing the form gives it a window and a client area before any handler runs;
			// TearDown disposes it, so each test starts fresh.
			form = new Form1("");
			form.Show();
		}

		[TearDown]
		public void Close()
		{
			form.Dispose();
		}

		private object Get(string name)
		{
			return typeof(Form1).GetField(name, Private).GetValue(form);
		}

		private void Set(string name, object value)
		{
			typeof(Form1).GetField(name, Private).SetValue(form, value);
		}

		private object Call(string name, params object[] args)
		{
			return typeof(Form1).GetMethod(name, Private).Invoke(form, args);
		}

		private static object Field(object unit, string name)
		{
			return unit.GetType().GetField(name).GetValue(unit);
		}

		private ArrayList Tiles
		{
			get { return (ArrayList)Get("aPazl"); }
		}

		private static Bitmap Picture(int width, int height)
		{
			Bitmap b = new Bitmap(width, height);
			using(Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				g.FillEllipse(Brushes.Red, 0, 0, width, height);
			}
			return b;
		}

		private void StartWith(int width, int height)
		{
			Set("iPazl", Picture(width, height));
			Call("butLevel1_Click", null, EventArgs.Empty);
			Assert.AreEqual(1, Get("game"));
		}

		private void Mouse(string handler, MouseButtons button, Rectangle cell)
		{
			Point p = new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
			Call(handler, null, new MouseEventArgs(button, 1, p.X, p.Y, 0));
		}

		private void Drag(int from, int to)
		{
			Mouse("Form1_MouseDown", MouseButtons.Left, (Rectangle)Field(Tiles[from], "vRect"));
			Mouse("Form1_MouseUp", MouseButtons.Left, (Rectangle)Field(Tiles[to], "vRect"));
		}

		[Test]
		public void TrialCountsRunsDownToZero()
		{
			string key = @"HKEY_CURRENT_USER\Software\Pazl";
			// The current count is saved first, then restored or deleted in finally, so the user's
			// own value is left as it was.
			object runs = Registry.GetValue(key, "Runs", null);
			try
			{
				Registry.SetValue(key, "Runs", 2);
				FormReg fr = new FormReg();
				Assert.AreEqual(1, fr.GetKey());
				Assert.AreEqual(0, fr.GetKey());
				Assert.AreEqual(0, fr.GetKey());
			}
			finally
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\Pazl");
				if(runs == null)
					rk.DeleteValue("Runs", false);
				else
					rk.SetValue("Runs", runs);
				rk.Close();
			}
		}

		[Test]
		public void StartScreenWithoutPicture()
		{
			Assert.AreEqual(0, Get("game"));
			Call("DrawPazl");
		}

		[Test]
		public void LevelsSetTilesAlongShorterSide()
		{
			Set("iPazl", Picture(400, 600));
			string[] buttons = { "butLevel1_Click", "butLevel2_Click", "butLevel3_Click", "butLevel4_Click" };
			// The 400-wide picture's shorter side is its width, so numericX takes each level's
			// count and the tile total is numericX times numericY.
			int[] counts = { 3, 6, 9, 12 };
			for(int i=0; i<buttons.Length; i++)
			{
				Call(buttons[i], null, EventArgs.Empty);
				Assert.AreEqual(counts[i], Get("numericX"), buttons[i]);
				Assert.AreEqual(Tiles.Count, counts[i] * (int)Get("numericY"));
			}
			Set("iPazl", Picture(600, 600));
			Call("butLevel1_Click", null, EventArgs.Empty);
			Assert.AreEqual(9, Tiles.Count);
		}

		[Test]
		public void DragSwapsCells()
		{
			StartWith(600, 400);
			object a = Tiles[0], b = Tiles[5];
			Drag(0, 5);
			// A drag leaves slot 0 holding the vRect and nn that slot 5 had, and slot 5 holding
			// those of slot 0.
			Assert.AreEqual(Field(b, "vRect"), Field(Tiles[0], "vRect"));
			Assert.AreEqual(Field(a, "vRect"), Field(Tiles[5], "vRect"));
			Assert.AreEqual(Field(b, "nn"), Field(Tiles[0], "nn"));
			Assert.AreEqual(Field(a, "nn"), Field(Tiles[5], "nn"));
		}

		[Test]
		public void DragSurvivesResize()
		{
			StartWith(600, 400);
			Drag(0, 5);
			form.Size = new Size(form.Width + 120, form.Height + 80);
			Rectangle area = (Rectangle)Get("rectPazl");
			int numericY = (int)Get("numericY");
			foreach(int i in new int[] { 0, 5 })
			{
				Rectangle r = (Rectangle)Field(Tiles[i], "vRect");
				// The cell index is column times numericY plus row, measured from rectPazl in
				// whole tile sizes. With numericY at 3, column 1, row 2 gives 5. After the resize,
				// nn must still match this index.
				int cell = (r.X - area.X) / r.Width * numericY + (r.Y - area.Y) / r.Height;
				Assert.AreEqual(Field(Tiles[i], "nn"), cell);
			}
		}

		[Test]
		public void RightClickTurnsTileUnderMouse()
		{
			StartWith(600, 400);
			Rectangle cell = (Rectangle)Field(Tiles[3], "vRect");
			int rotation = (int)Field(Tiles[3], "rotation");
			for(int i=1; i<=4; i++)
			{
				// Each round moves the pointer onto the cell and then right-clicks; four clicks
				// bring rotation back to its starting value.
				Mouse("Form1_MouseMove", MouseButtons.None, cell);
				Mouse("Form1_MouseDown", MouseButtons.Right, cell);
				Assert.AreEqual((rotation + i) % 4, Field(Tiles[3], "rotation"));
			}
		}

		[Test]
		public void SolvedPuzzleEndsGame()
		{
			StartWith(600, 400);
			ArrayList tiles = Tiles;
			for(int i=0; i<tiles.Count; i++)
			{
				object u = tiles[i];
				// Setting each nn to its list index with rotation 0 puts every tile in place;
				// writing u back keeps the change in the list.
				u.GetType().GetField("nn").SetValue(u, i);
				u.GetType().GetField("rotation").SetValue(u, 0);
				tiles[i] = u;
			}
			// A mouse move on the solved board must switch game to 2.
			Mouse("Form1_MouseMove", MouseButtons.None, Rectangle.Empty);
			Assert.AreEqual(2, Get("game"));
		}

		[Test]
		public void NextTakesJpgFromFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pazl-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			try
			{
				Set("PathImages", dir);
				File.WriteAllText(Path.Combine(dir, "note.txt"), "");
				// A folder holding only a text file yields false; once JPEG files exist, loading
				// succeeds and records a .jpg path.
				Assert.IsFalse((bool)Call("LoadFile", false));
				Picture(60, 40).Save(Path.Combine(dir, "a.jpg"), ImageFormat.Jpeg);
				Picture(40, 60).Save(Path.Combine(dir, "b.jpg"), ImageFormat.Jpeg);
				Assert.IsTrue((bool)Call("LoadFile", false));
				StringAssert.EndsWith(".jpg", (string)Get("fileImage"));
				Assert.IsNotNull(Get("iPazl"));
			}
			finally
			{
				Set("iPazl", null);
				Directory.Delete(dir, true);
			}
		}

		[Test]
		public void ScreenshotModeFillsClientArea()
		{
			Set("iPazl", Picture(800, 600));
			Set("game", 11);
			Set("surpriz", true);
			// With game 11 and surpriz set, FullScreen must use the whole DisplayRectangle and,
			// for an 800 by 600 picture, set numericY to 8.
			Call("FullScreen");
			Assert.AreEqual(8, Get("numericY"));
			Assert.AreEqual(form.DisplayRectangle, Get("rectPazl"));
		}
	}
}
