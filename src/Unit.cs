using System.Drawing;

////************класс звена************

/// <summary>
/// A puzzle tile.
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
    /// Rotation in quarter turns clockwise, 0–3.
    /// </summary>
    public int rotation;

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
    /// <param name="rotation">Rotation in quarter turns clockwise, 0–3.</param>
    public Unit(int nn, int x, int y, int xv, int yv, Rectangle iRect, Rectangle vRect, int rotation)
    {
        // A struct constructor must assign every field before returning.
        this.nn = nn;
        this.x = x;
        this.y = y;
        this.xv = xv;
        this.yv = yv;
        this.iRect = iRect;
        this.vRect = vRect;
        this.rotation = rotation;
    }

    /// <summary>
    /// Turn the tile a quarter clockwise.
    /// </summary>
    public void Turn()
    {
        // rotation cycles 0, 1, 2, 3, 0, matching the four turns a tile can show; a value set
        // above 3 through the constructor keeps growing and never wraps.
        this.rotation++;
        // Only exactly 4 wraps to 0, so rotation must start between 0 and 3 for the cycle to hold.
        if (this.rotation == 4)
        {
            this.rotation = 0;
        }
    }
} // End of struct
