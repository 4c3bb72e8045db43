using System.Drawing;

////************класс звена************

/// <summary>
/// A link. 
/// </summary>
internal struct Unit
{
    /// <summary>
    /// Order number.
    /// </summary>
    public int nn;

    /// <summary>
    /// Initial x.
    /// </summary>
    public int x;

    /// <summary>
    /// Initial y.
    /// </summary>
    public int y;

    /// <summary>
    /// Offset x.
    /// </summary>
    public int xv;

    /// <summary>
    /// Offset y.
    /// </summary>
    public int yv;

    /// <summary>
    /// Initial rectangle.
    /// </summary>
    public Rectangle iRect;

    /// <summary>
    /// Offset rectangle.
    /// </summary>
    public Rectangle vRect;

    /// <summary>
    /// Offset status.
    /// </summary>
    public int con;

    /// <summary>
    /// Initializes a new instance of the Unit structure.
    /// </summary>
    /// <param name="nn">Order number.</param>
    /// <param name="x">Initial x.</param>
    /// <param name="y">Initial y.</param>
    /// <param name="xv">Offset x.</param>
    /// <param name="yv">Offset y.</param>
    /// <param name="iRect">Initial rectangle.</param>
    /// <param name="vRect">Offset rectangle.</param>
    /// <param name="con">Offset status.</param>
    public Unit(int nn, int x, int y, int xv, int yv, Rectangle iRect, Rectangle vRect, int con)
    {
        // A struct constructor must assign every field before returning.
        this.nn = nn;
        this.x = x;
        this.y = y;
        this.xv = xv;
        this.yv = yv;
        this.iRect = iRect;
        this.vRect = vRect;
        this.con = con;
    }

    /// <summary>
    /// Set con (counter).
    /// </summary>
    public void Turn()
    {
        // con cycles 0, 1, 2, 3, 0, matching the four turns a tile can show; a value set above 3
        // through the constructor keeps growing and never wraps.
        this.con++;
        // Only exactly 4 wraps to 0, so con must start between 0 and 3 for the cycle to hold.
        if (this.con == 4)
        {
            this.con = 0;
        }
    }
} // End of struct
