/*
 * A picture-puzzle game: it cuts a JPEG (or, with a command-line argument, a screen capture) into
 * a grid of tiles, shuffles where each tile is shown and turns each one a random quarter turn. The
 * player drags tiles to swap them and right-clicks to rotate them. StartGame runs a fixed chain:
 * SetImageView, SetNumericXY, SetScale, PazlDisturb, LoadPazl, DrawPazl. The field game selects
 * the mode used by painting, mouse handling and the timer. All drawing goes straight to the window
 * through CreateGraphics, and OnPaint simply repeats DrawPazl.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Pazl
{

	public class Form1 : System.Windows.Forms.Form
	{
		private System.Drawing.Image iPazl;
		/// <summary>
		/// Tiles in x-major order, so a tile's index is x*numericY+y. Each Unit keeps its source
		/// cell (x, y), its board cell (xv, yv), the number nn of that board cell, and its
		/// rotation.
		/// </summary>
		private ArrayList aPazl = new ArrayList();
		private Random rand = new Random();
		private int numericX, numericY;
		/// <summary>
		/// Tile size in source-image pixels, used for each tile's iRect.
		/// </summary>
		private int stepXi, stepYi;
		/// <summary>
		/// Tile size on screen, used for each tile's vRect.
		/// </summary>
		private int stepXv, stepYv;
		private int mouseX, mouseY;
		/// <summary>
		/// Index in aPazl of the tile grabbed with the left button, or -1 when none is held.
		/// </summary>
		private int unitMove = -1;
		/// <summary>
		/// rectView is the thumbnail of the whole image at the bottom of the left column, and
		/// rectPazl is the board.
		/// </summary>
		private Rectangle rectView;
		private Rectangle rectPazl;
		/// <summary>
		/// Tile count for the shorter image side. The level buttons use indices 0–3, and FullScreen
		/// uses index 4.
		/// </summary>
		private int[] level = { 3, 6, 9, 12, 8 };
		private int numericIndex = 0;
		private solteNex.GradientButton butExit;
		private System.Windows.Forms.Timer timer1;
		private solteNex.GradientButton butNext;
		private solteNex.GradientButton butNew;
		private solteNex.GradientButton butLevel1;
		private System.Windows.Forms.Label labelLevel;
		private solteNex.GradientButton butLevel2;
		private solteNex.GradientButton butLevel3;
		private solteNex.GradientButton butHelp;
		private solteNex.GradientButton butReg;
		private System.Windows.Forms.ImageList image16;
		private System.Windows.Forms.ImageList image24;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Fraction of tiles counted as in place, from 0 to 1, drawn as the progress bar.
		/// </summary>
		private double Info = 0;
		private string PathImages = "";
		private string fileImage = "";
		/// <summary>
		/// shiftW is the width of the left button column. The other shift values are the margins
		/// that SetImageView keeps around the board and the thumbnail.
		/// </summary>
		private int shiftW = 170;
		private int shiftH = 10;
		private int shiftWw= 20;
		private int shiftHh = 40;
		private int shiftViewH = 100;
		private solteNex.GradientButton butAbout;
		private solteNex.GradientButton butLevel4;
		private System.ComponentModel.IContainer components;

		// 0 - start window	1 - game	2 - finish game	11 - fullscreen
		private int game = 0;
		/// <summary>
		/// Set only in screenshot mode. With it, SetNumericXY and SetScale round differently so the
		/// grid covers the whole screen.
		/// </summary>
		private bool surpriz = false;

		//***
		public Form1(string cmd)
		{
			InitializeComponent();
			SetStyle(System.Windows.Forms.ControlStyles.Opaque, true);
			// No image is loaded yet, so StartGame returns early: GetPanelRect and SetScale catch
			// the null image. The call still selects the first level and checks its button.
			butLevel1_Click(null,null);

			butNext.vertical = false;
			butNew.vertical = false;

			butLevel1.vertical = false;
			butLevel2.vertical = false;
			butLevel3.vertical = false;
			butLevel4.vertical = false;
			butExit.vertical = false;
			butHelp.vertical = false;
			butReg.vertical = false;
			butAbout.vertical = false;

			// Any command-line argument leads here. The loop presses Shift+PrintScreen until the
			// clipboard gives a bitmap, and nothing else ends it.
			if(cmd=="+")	// Print screen
			{
				while(true)
				{
					IDataObject iData = Clipboard.GetDataObject();
					SendKeys.SendWait("+{PRTSC}");

					if (iData.GetDataPresent(DataFormats.Bitmap))
					{
						iPazl = (Bitmap)iData.GetData(DataFormats.Bitmap);
					}
					if (iPazl != null)
					{
						break;
					}
				}
				// The timer tick sees mode 11 and calls FullScreen instead of StartGame.
				game = 11;
				surpriz = true;
				timer1.Start();
				return;
			}

			// Looks for images in an Images folder next to the executable. After a random file
			// loads, the timer starts the game after its 500 ms interval.
			PathImages = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Images");
			Text = "Pazl - " + PathImages;
			if(LoadFile(false))
			{
				timer1.Start();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
        this.butNew = new solteNex.GradientButton();
        this.image24 = new System.Windows.Forms.ImageList(this.components);
        this.butNext = new solteNex.GradientButton();
        this.butExit = new solteNex.GradientButton();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.butLevel1 = new solteNex.GradientButton();
        this.image16 = new System.Windows.Forms.ImageList(this.components);
        this.labelLevel = new System.Windows.Forms.Label();
        this.butLevel2 = new solteNex.GradientButton();
        this.butLevel3 = new solteNex.GradientButton();
        this.butHelp = new solteNex.GradientButton();
        this.butReg = new solteNex.GradientButton();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.butAbout = new solteNex.GradientButton();
        this.butLevel4 = new solteNex.GradientButton();
        this.SuspendLayout();
        // 
        // butNew
        // 
        this.butNew.BackColor = System.Drawing.Color.White;
        this.butNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.butNew.ForeColor = System.Drawing.Color.Navy;
        this.butNew.ImageIndex = 0;
        this.butNew.ImageList = this.image24;
        this.butNew.Location = new System.Drawing.Point(0, 0);
        this.butNew.Name = "butNew";
        this.butNew.Size = new System.Drawing.Size(152, 32);
        this.butNew.TabIndex = 0;
        this.butNew.Text = "Новый файл";
        this.toolTip1.SetToolTip(this.butNew, "Новый файл (каталог)");
        this.butNew.Click += new System.EventHandler(this.butNew_Click);
        // 
        // image24
        // 
        this.image24.ImageSize = new System.Drawing.Size(24, 24);
        this.image24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image24.ImageStream")));
        this.image24.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // butNext
        // 
        this.butNext.BackColor = System.Drawing.Color.White;
        this.butNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.butNext.ForeColor = System.Drawing.Color.Navy;
        this.butNext.ImageIndex = 1;
        this.butNext.ImageList = this.image24;
        this.butNext.Location = new System.Drawing.Point(0, 32);
        this.butNext.Name = "butNext";
        this.butNext.Size = new System.Drawing.Size(152, 32);
        this.butNext.TabIndex = 8;
        this.butNext.Text = "Следующий";
        this.toolTip1.SetToolTip(this.butNext, "Следующий (случайный)");
        this.butNext.Click += new System.EventHandler(this.butNext_Click);
        // 
        // butExit
        // 
        this.butExit.BackColor = System.Drawing.Color.White;
        this.butExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butExit.ForeColor = System.Drawing.Color.Navy;
        this.butExit.ImageIndex = 3;
        this.butExit.ImageList = this.image24;
        this.butExit.Location = new System.Drawing.Point(0, 160);
        this.butExit.Name = "butExit";
        this.butExit.Size = new System.Drawing.Size(152, 32);
        this.butExit.TabIndex = 14;
        this.butExit.Text = "Выход";
        this.butExit.Click += new System.EventHandler(this.butExit_Click);
        // 
        // timer1
        // 
        this.timer1.Interval = 500;
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // butLevel1
        // 
        this.butLevel1.BackColor = System.Drawing.Color.White;
        this.butLevel1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butLevel1.ForeColor = System.Drawing.Color.Navy;
        this.butLevel1.ImageList = this.image16;
        this.butLevel1.Location = new System.Drawing.Point(0, 208);
        this.butLevel1.Name = "butLevel1";
        this.butLevel1.Size = new System.Drawing.Size(152, 32);
        this.butLevel1.TabIndex = 15;
        this.butLevel1.Text = "Легкий";
        this.butLevel1.Click += new System.EventHandler(this.butLevel1_Click);
        // 
        // image16
        // 
        this.image16.ImageSize = new System.Drawing.Size(16, 16);
        this.image16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16.ImageStream")));
        this.image16.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // labelLevel
        // 
        this.labelLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.labelLevel.ForeColor = System.Drawing.Color.Navy;
        this.labelLevel.Location = new System.Drawing.Point(0, 192);
        this.labelLevel.Name = "labelLevel";
        this.labelLevel.Size = new System.Drawing.Size(144, 16);
        this.labelLevel.TabIndex = 17;
        this.labelLevel.Text = "Уровень";
        this.labelLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.labelLevel.Click += new System.EventHandler(this.labelLevel_Click);
        // 
        // butLevel2
        // 
        this.butLevel2.BackColor = System.Drawing.Color.White;
        this.butLevel2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butLevel2.ForeColor = System.Drawing.Color.Navy;
        this.butLevel2.ImageList = this.image16;
        this.butLevel2.Location = new System.Drawing.Point(0, 240);
        this.butLevel2.Name = "butLevel2";
        this.butLevel2.Size = new System.Drawing.Size(152, 32);
        this.butLevel2.TabIndex = 18;
        this.butLevel2.Text = "Средний";
        this.butLevel2.Click += new System.EventHandler(this.butLevel2_Click);
        // 
        // butLevel3
        // 
        this.butLevel3.BackColor = System.Drawing.Color.White;
        this.butLevel3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butLevel3.ForeColor = System.Drawing.Color.Navy;
        this.butLevel3.ImageList = this.image16;
        this.butLevel3.Location = new System.Drawing.Point(0, 272);
        this.butLevel3.Name = "butLevel3";
        this.butLevel3.Size = new System.Drawing.Size(152, 32);
        this.butLevel3.TabIndex = 19;
        this.butLevel3.Text = "Сложный";
        this.butLevel3.Click += new System.EventHandler(this.butLevel3_Click);
        // 
        // butHelp
        // 
        this.butHelp.BackColor = System.Drawing.Color.White;
        this.butHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butHelp.ForeColor = System.Drawing.Color.Navy;
        this.butHelp.ImageIndex = 2;
        this.butHelp.ImageList = this.image24;
        this.butHelp.Location = new System.Drawing.Point(0, 96);
        this.butHelp.Name = "butHelp";
        this.butHelp.Size = new System.Drawing.Size(152, 32);
        this.butHelp.TabIndex = 20;
        this.butHelp.Text = "Помощь";
        this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
        // 
        // butReg
        // 
        this.butReg.BackColor = System.Drawing.Color.White;
        this.butReg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butReg.ForeColor = System.Drawing.Color.Navy;
        this.butReg.ImageIndex = 4;
        this.butReg.ImageList = this.image24;
        this.butReg.Location = new System.Drawing.Point(0, 64);
        this.butReg.Name = "butReg";
        this.butReg.Size = new System.Drawing.Size(152, 32);
        this.butReg.TabIndex = 21;
        this.butReg.Text = "Регистрация";
        this.butReg.Click += new System.EventHandler(this.butReg_Click);
        // 
        // butAbout
        // 
        this.butAbout.BackColor = System.Drawing.Color.White;
        this.butAbout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butAbout.ForeColor = System.Drawing.Color.Navy;
        this.butAbout.ImageIndex = 5;
        this.butAbout.ImageList = this.image24;
        this.butAbout.Location = new System.Drawing.Point(0, 128);
        this.butAbout.Name = "butAbout";
        this.butAbout.Size = new System.Drawing.Size(152, 32);
        this.butAbout.TabIndex = 22;
        this.butAbout.Text = "О программе";
        this.butAbout.Click += new System.EventHandler(this.butAbout_Click);
        // 
        // butLevel4
        // 
        this.butLevel4.BackColor = System.Drawing.Color.White;
        this.butLevel4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.butLevel4.ForeColor = System.Drawing.Color.Navy;
        this.butLevel4.ImageList = this.image16;
        this.butLevel4.Location = new System.Drawing.Point(0, 304);
        this.butLevel4.Name = "butLevel4";
        this.butLevel4.Size = new System.Drawing.Size(152, 32);
        this.butLevel4.TabIndex = 23;
        this.butLevel4.Text = "Мастер";
        this.butLevel4.Click += new System.EventHandler(this.butLevel4_Click);
        // 
        // Form1
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(712, 429);
        this.Controls.Add(this.butLevel4);
        this.Controls.Add(this.butAbout);
        this.Controls.Add(this.butReg);
        this.Controls.Add(this.butHelp);
        this.Controls.Add(this.butLevel3);
        this.Controls.Add(this.butLevel2);
        this.Controls.Add(this.labelLevel);
        this.Controls.Add(this.butLevel1);
        this.Controls.Add(this.butExit);
        this.Controls.Add(this.butNext);
        this.Controls.Add(this.butNew);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Form1";
        this.Text = "Form1";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
        this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
        this.DoubleClick += new System.EventHandler(this.Form1_DoubleClick);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
        this.Activated += new System.EventHandler(this.Form1_Activated);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
        this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// FormReg.GetKey decides the start. A value other than 502 and below 20 shows a notice of
		/// the remaining runs. A positive value runs the game, in screenshot mode if any argument
		/// was given. Otherwise it reports that the demo time is over and opens the registration
		/// dialog.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			FormReg fr = new FormReg();
			int iReg = fr.GetKey();
			if(iReg!=502 && iReg<20)
			{
				MessageBox.Show("Осталось " + iReg.ToString() + " запусков!", "Регистрация", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			if(iReg>0)
			{
				if(args.Length>0)
				{
					Application.Run(new Form1("+"));
				}
				else
				{
					Application.Run(new Form1(""));
				}
			}
			else
			{
				MessageBox.Show("Демонстрационное время закончилось!", "Пазлы", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fr.ShowDialog();
			}
		}

		private void butNew_Click(object sender, System.EventArgs e)
		{
			if(LoadFile(true))
			{		
				StartGame();
			}
		}

		//***
		private void SetImageView()
		{
			// Both rectangles are fitted to the image's aspect ratio. The thumbnail sits in the
			// bottom shiftViewH pixels of the left column, and the board fills the space to its
			// right. In mode 11 the board is the whole client area instead.
			rectView = GetPanelRect(iPazl, new Rectangle(0, Height-shiftViewH-shiftHh, shiftW, shiftViewH));
			rectPazl = GetPanelRect(iPazl, new Rectangle(shiftW, shiftH, Width-shiftW-shiftWw, Height-shiftH-shiftHh));
			if(game==11)
			{
				rectPazl = DisplayRectangle;
			}
		}
		//***
		private Rectangle GetPanelRect(Image image, Rectangle rect)
		{
			try
			{
				double wi = image.Width, hi = image.Height;
				double view = (wi/hi), panel = (double)rect.Width/(double)rect.Height;
				if(view>panel)
				{
					int h = Convert.ToInt32(rect.Width/view);
					return new Rectangle(rect.X, rect.Y+(rect.Height-h)/2, rect.Width, h);
				}else
				{
					int w = Convert.ToInt32(rect.Height*view);
					return new Rectangle(rect.X+(rect.Width-w)/2, rect.Y, w, rect.Height);
				}
			}
			catch
			{
			}
			return Rectangle.Empty;
		}

		//***
		private bool LoadFile(bool dialog)
		{
			try
			{
				if(dialog)
				{
					OpenFileDialog of = new OpenFileDialog();
					of.InitialDirectory = PathImages;
					of.Filter = "Image files (*.jpg)|*.jpg";
					// A cancelled dialog leaves the current puzzle as it is.
					if(of.ShowDialog()==DialogResult.OK)
					{
						fileImage = of.FileNames[0];
						// Later dialogs and random picks start from the chosen file's folder.
						PathImages = Path.GetDirectoryName(fileImage);
					}
					else
					{
						return false;
					}
				}
				else
				{
					if(Directory.Exists(PathImages))
					{
						System.IO.DirectoryInfo di = new DirectoryInfo(PathImages);
						System.IO.FileInfo[] fi = di.GetFiles();
						ArrayList alFiles = new ArrayList(0);
						for(int i=fi.Length-1; i>=0; i--)
						{
							if(fi[i].Extension.ToLower()==".jpg")
							{
								alFiles.Add(fi[i].FullName);
							}
						}
						int next = rand.Next(alFiles.Count);
						fileImage = (string)alFiles[next];
					}
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			if(File.Exists(fileImage))
			{
				Text = "Pazl - " + fileImage;
				Image old = iPazl;
				iPazl = Image.FromFile(fileImage);
				if(old!=null)
					old.Dispose();
				return true;
			}
			return false;
		}

		//***
		private bool SetNumericXY()
		{
			try
			{
				// The shorter side gets the level count, and the longer side gets the whole tiles
				// that fit. Example: 600×900 with numericX = 3 gives stepXi = 200 and numericY = 4;
				// 600×600 gives 3. Screenshot mode rounds to the nearest count, halves to even.
				if(iPazl.Width < iPazl.Height)
				{
					stepXi = Convert.ToInt32((double)iPazl.Width/(double)numericX);
					numericY = (int)Math.Floor((double)iPazl.Height/(double)stepXi);
					if(game==11 && surpriz)	// FullScreen
					{
						numericY = Convert.ToInt32((double)iPazl.Height/(double)stepXi);
					}
				}
				else
				{
					stepYi = Convert.ToInt32((double)iPazl.Height/(double)numericY);
					numericX = (int)Math.Floor((double)iPazl.Width/(double)stepYi);
					if(game==11 && surpriz)	// FullScreen
					{
						numericX = Convert.ToInt32((double)iPazl.Width/(double)stepYi);
					}

				}
				
				// A zero tile count on the longer side reports "Err" and returns false. StartGame
				// still goes on to SetScale.
				if(numericY!=0)
				{
				aPazl.Clear();
				int nn=0;
				for(int x=0; x<numericX; x++)
				{
					for(int y=0; y<numericY; y++)
					{
						Unit u = new Unit(nn,x,y,x,y,Rectangle.Empty,Rectangle.Empty,rand.Next(4));
						aPazl.Add(u);
						nn++;
					}
				}
				}
				else
				{
					MessageBox.Show("Err");
					return false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		//***
		private bool LoadPazl()
		{
			for(int i=0; i<aPazl.Count; i++)
			{
				Unit u = (Unit)aPazl[i];
				u.iRect.X = u.x*stepXi;
				u.iRect.Y = u.y*stepYi;
				u.iRect.Width = stepXi;
				u.iRect.Height = stepYi;
				u.vRect.X = u.xv*stepXv+rectPazl.Left;
				u.vRect.Y = u.yv*stepYv+rectPazl.Top;
				u.vRect.Width = stepXv;
				u.vRect.Height = stepYv;
				aPazl[i] = u;
			}
			return true;
		}

		//***
		private bool SetScale()
		{
			try
			{
				double u;
				if(iPazl.Width < iPazl.Height)
				{
					u = (double)iPazl.Height%stepXi;
					stepYi = Convert.ToInt32(stepXi+u/(double)numericY);
				}
				else
				{
					u = (double)iPazl.Width%stepYi;
					stepXi = Convert.ToInt32(stepYi+u/(double)numericX);
				}
				stepXv = Convert.ToInt32((double)rectPazl.Width/(double)numericX);
				if(game==11 && surpriz)
				{
					u = (double)rectPazl.Height%stepXv;
				}
				else
				{
					u = 0;
				}
				stepYv = Convert.ToInt32(stepXv+u/(double)numericY);
				if(game!=11)
				{
					rectPazl.Width = stepXv * numericX;
					rectPazl.Height = stepYv * numericY;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		//***
		private bool StartGame()
		{
			numericX = level[numericIndex];
			numericY = level[numericIndex];
			
			SetImageView();
			SetNumericXY();
			if(!SetScale())
			{
				return false;
			}
			if(game!=11)
				game = 1;
			PazlDisturb();
			LoadPazl();
			DrawPazl();
			return true;
		}

		//***
		private void PazlDisturb()
		{
			int n1, n2;
			int nn, xv, yv;
			for(int i=0;i<numericX*numericY;i++)
			{
				n1 = rand.Next(aPazl.Count);
				n2 = rand.Next(aPazl.Count);
				Unit u = (Unit)aPazl[n1];
				nn = u.nn;
				xv = u.xv;
				yv = u.yv;
				Unit u2 = (Unit)aPazl[n2];
				u.nn = u2.nn;
				u.xv = u2.xv;
				u.yv = u2.yv;
				aPazl[n1] = u;

				u2.nn = nn;
				u2.xv = xv;
				u2.yv = yv;
				aPazl[n2] = u2;
			}
		}

		//***
		private bool DrawPazl()
		{
			Graphics g = null;
			switch(game)
			{
				case 0:
					g = CreateGraphics();
					g.Clear(Color.White);
					Font f = new Font("", 12);
					g.DrawString("Выберите новый файл (каталог)", f, Brushes.Black, shiftW, 25);
					f.Dispose();
					break;
				case 1:
				case 11:
					g = CreateGraphics();
					if(game==1)
					{
						Brush sb = Brushes.White;
						g.FillRectangle(sb, shiftW, 0, rectPazl.X-shiftW, Height);
						g.FillRectangle(sb, rectPazl.Right, 0, rectPazl.Right+shiftWw, Height);
						g.FillRectangle(sb, 0, 0, Width, rectPazl.Y);
						g.FillRectangle(sb, 0, rectPazl.Height+rectPazl.Y, Width, Height-rectPazl.Height-rectPazl.Y);
						g.FillRectangle(sb, 0, 0, shiftW, Height);
					}
					else
					{
						Pen pen = new Pen(Color.Red, 2);
						g.DrawRectangle(pen, rectPazl);
						pen.Dispose();
					}
					for(int i=0; i<aPazl.Count; i++)
					{
						Unit u = (Unit)aPazl[i];
						DrawUnit(u);
					}
					if(game==1)
					{
						g.DrawImage(iPazl, rectView);
					}
					break;
				case 2:
					g = CreateGraphics();
					g.Clear(Color.White);
					g.DrawImage(iPazl, rectPazl);
					break;
				default:
					break;
			}
			if(g!=null)
				g.Dispose();
			return true;
		}

		//***
		protected override void OnPaint(PaintEventArgs pea)
		{
			DrawPazl();
		}

	
		//***
		private void DrawUnit(Unit u)
		{
			Graphics g = CreateGraphics();
			Point[] p = null;
			// rotation must be 0–3, or p stays null. The three points are the destination's
			// upper-left, upper-right and lower-left corners. Cases 1, 2 and 3 turn the tile 90°,
			// 180° and 270° clockwise.
			switch(u.rotation)
			{
				case 0:
					p = new Point[3]{
						new Point(u.vRect.X, u.vRect.Y),
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y),
						new Point(u.vRect.X, u.vRect.Y+u.vRect.Height)};
					break;
				case 1:
					p = new Point[3]{
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y),
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y+u.vRect.Height),
						new Point(u.vRect.X, u.vRect.Y)
					};
					break;
				case 2:
					p = new Point[3]{
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y+u.vRect.Height),
						new Point(u.vRect.X, u.vRect.Y+u.vRect.Height),
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y)
					};
					break;
				case 3:
					p = new Point[3]{
						new Point(u.vRect.X, u.vRect.Y+u.vRect.Height),
						new Point(u.vRect.X, u.vRect.Y),
						new Point(u.vRect.X+u.vRect.Width, u.vRect.Y+u.vRect.Height)
					};
					break;
			}
			// DrawImage maps the source cell iRect onto the three destination points, so the tile
			// is drawn rotated.
			g.DrawImage(iPazl, p, u.iRect, GraphicsUnit.Pixel);
			g.Dispose();
		}
	
		//***
		private void butExit_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Закрыть?", "Пазлы", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
			{
				Close();
			}
		}

		//***
		private void butNext_Click(object sender, System.EventArgs e)
		{
			if(LoadFile(false))
				StartGame();
		}

		//***
		private void Form1_SizeChanged(object sender, System.EventArgs e)
		{
			if(game==1)
			{
				SetImageView();
				if(!SetScale())return;
				LoadPazl();
				DrawPazl();
			}
		}

		//***
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The timer is used only once, so it is stopped before the game starts.
			timer1.Stop();
			if(game==11)
			{
				FullScreen();
			}
			else
			{
				StartGame();
			}
		}

		//***
		private void Form1_Activated(object sender, System.EventArgs e)
		{
			DrawPazl();
		}

		//***
		private void Form1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(game==1 || game==11)
			{
				mouseX = e.X;
				mouseY = e.Y;
				GameMove(0);
			}
		}

		//***
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(game==1 || game==11)
			{
				unitMove = -1;
				Rectangle rClick = new Rectangle(e.X, e.Y, 0, 0);
				for(int i=0; i<aPazl.Count; i++)
				{
					Unit u = (Unit)aPazl[i];
					if(u.vRect.IntersectsWith(rClick))
					{
						if(e.Button==System.Windows.Forms.MouseButtons.Left)
						{
							unitMove = i;
							continue;
						}
						if(e.Button==System.Windows.Forms.MouseButtons.Right)
						{
							GameMove(1);
							continue;
						}
					}
				}
			}
		}

		//***
		private void Form1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(unitMove>-1)
			{
			Rectangle rClick = new Rectangle(e.X, e.Y, 0, 0);
			for(int i=0; i<aPazl.Count; i++)
			{
				Unit u = (Unit)aPazl[i];
				if(u.vRect.IntersectsWith(rClick))
				{
					if(e.Button==System.Windows.Forms.MouseButtons.Left)
					{
						Unit um = (Unit)aPazl[unitMove];
						Rectangle r = um.vRect;
						int n = um.nn, xv = um.xv, yv = um.yv;
						// Only the cell (vRect, nn, xv, yv) is swapped. The source area and rotation
						// stay with each tile. Releasing on the same tile changes nothing.
						um.vRect = u.vRect;
						um.nn = u.nn;
						um.xv = u.xv;
						um.yv = u.yv;
						aPazl[unitMove] = um;
						u.vRect = r;
						u.nn = n;
						u.xv = xv;
						u.yv = yv;
						aPazl[i] = u;
						DrawUnit(um);
						DrawUnit(u);
						continue;
					}
				}
			}
			}
			unitMove = -1;
		}

		//* run 0 - go, 1 - turn
		private void GameMove(int run)
		{
			int prilezh = 0, n = -1, nn = -1;
			Graphics g = CreateGraphics();
			Rectangle rMove = new Rectangle(mouseX, mouseY, 0, 0);
			for(int i=0; i<aPazl.Count; i++)
			{
				Unit u = (Unit)aPazl[i];
				if(u.vRect.IntersectsWith(rMove))
				{
					g.DrawRectangle(Pens.Red, u.vRect);
					nn = i;
				}
				else
				{
					g.DrawRectangle(Pens.Black, u.vRect);
				}
				if(u.nn==n+1 && u.rotation==0)
				{
					prilezh++;
				}
				n = u.nn;
				
			}
			Info = (double)prilezh/(double)aPazl.Count;
			g.DrawRectangle(Pens.Green, rectView.X, rectView.Y-10, rectView.Width, 8);
			g.FillRectangle(Brushes.Green, new Rectangle(rectView.X, rectView.Y-10,(int)(rectView.Width*Info), 8));

			if(Info==1)
			{
				game = 2;
				if(game==11)
				{
					butExit.Visible = true;
				}
				g.DrawImage(iPazl, rectPazl);
			}
			switch(run)
			{
				// Go
				case 0:
					break;
				// Turn
				case 1:
					if(nn>-1)
					{
						Unit u = (Unit)aPazl[nn];
						u.Turn();
						aPazl[nn] = u;
						DrawUnit(u);
					}
					break;
				default:
					break;
			}
			g.Dispose();
		}

		private void Form1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Each level button sets the index into level, updates the buttons and restarts with the
		/// current image.
		/// </summary>
		private void butLevel1_Click(object sender, System.EventArgs e)
		{
			numericIndex = 0;
		    SetLevelVisible();
			StartGame();
		}
		
		private void butLevel2_Click(object sender, System.EventArgs e)
		{
			numericIndex = 1;
		    SetLevelVisible();
			StartGame();
		}

		private void butLevel3_Click(object sender, System.EventArgs e)
		{
			numericIndex = 2;
		    SetLevelVisible();
			StartGame();
		}

		private void butLevel4_Click(object sender, System.EventArgs e)
		{
			numericIndex = 3;
		    SetLevelVisible();
			StartGame();
		}
		//*
		private void SetLevelVisible()
		{
			butLevel1.Enabled = true;
			butLevel1.SetChecked(false);
			butLevel2.Enabled = true;
			butLevel2.SetChecked(false);
			butLevel3.Enabled = true;
			butLevel3.SetChecked(false);
			butLevel4.Enabled = true;
			butLevel4.SetChecked(false);
			switch(numericIndex)
			{
				case 0:
					butLevel1.Enabled = false;
					butLevel1.SetChecked(true);
					break;
				case 1:
					butLevel2.Enabled = false;
					butLevel2.SetChecked(true);
					break;
				case 2:
					butLevel3.Enabled = false;
					butLevel3.SetChecked(true);
					break;
				case 3:
					butLevel4.Enabled = false;
					butLevel4.SetChecked(true);
					break;
				default:
					break;
			}
		}

		private void butMin_Click(object sender, System.EventArgs e)
		{
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}

		private void labelInfo_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Hides the controls except Exit and Help, and makes the window borderless and maximized.
		/// It then starts a level-4 game. Because game is 11, SetScale leaves the board its full
		/// size instead of shrinking it.
		/// </summary>
		private void FullScreen()
		{
			Hide();
			game = 11;
			butNew.Visible = false;
			butNext.Visible = false;
			labelLevel.Visible = false;
			butLevel1.Visible = false;
			butLevel2.Visible = false;
			butLevel3.Visible = false;
			butLevel4.Visible = false;
			butReg.Visible = false;
			butAbout.Visible = false;
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			CreateGraphics().Clear(Color.White);
			Show();
			numericIndex = 4;
			StartGame();
			rectPazl = DisplayRectangle;
		}

		/// <summary>
		/// Explains the controls: drag with the left button to move tiles, and use the right button
		/// to rotate them.
		/// </summary>
		private void butHelp_Click(object sender, System.EventArgs e)
		{
			string helpText = "";
			helpText += "Ваша задача - собрать изображение.\r\n";
			helpText += "Удерживая левую кнопку мыши, перетаскивайте фрагменты изображения в нужное место.\r\n";
			helpText += "Правая кнопка мыши вращает фрагмент изображения.\r\n";
			MessageBox.Show(helpText, "Помощь", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Opens the same registration dialog that Main shows when the demo time is over.
		/// </summary>
		private void butReg_Click(object sender, System.EventArgs e)
		{
			FormReg fr = new FormReg();
			fr.ShowDialog();
		}

		private void labelLevel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void butAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout fb = new FormAbout();
			fb.ShowDialog();
		}
	}
}
