/*
 * Draws a nine-slice frame from one material whose texture is treated as a 3x3 grid of equal
 * cells. Each cell is a third of the image size, and the image size falls back to the widget size
 * when it is zero. OnFill puts corner cells at the widget corners and tiles edge and center cells
 * between them, trimming the last tile of each run. FillCell maps each piece to UVs and
 * pivot-relative vertices, and SimpleFill appends one quad per piece.
 */
using UnityEngine;

public class UIFrameSprite : UIWidget
{
	[HideInInspector][SerializeField] private Material mMaterial;
	[SerializeField][HideInInspector] private float mImageWidth;
	[HideInInspector][SerializeField] private float mImageHeight;

	public override Material material
	{
		get { return mMaterial; }
        set
        {
            if (mMaterial != value)
            {
                mMaterial = value;
                MarkAsChanged();
            }
        }
	}

	/// <summary>
	/// Since you can't actually get the atlas dimensions without loading its texture, we need to have the user set these values in the editor.
	/// </summary>
	public float imageWidth { get { return (mImageWidth == 0) ? mWidth : mImageWidth; } set { if (mImageWidth != value) { mImageWidth = value; MarkAsChanged(); } } }
	public float imageHeight { get { return mImageHeight == 0 ? mHeight : mImageHeight; } set { if (mImageHeight != value) { mImageHeight = value; MarkAsChanged(); } } }
	
	/// <summary>
	/// For example, a 90x60 image gives 30x20 cells, and corners are always drawn at that size
	/// whatever the widget size.
	/// </summary>
	public float cellWidth { get { return imageWidth / 3; } }
	public float cellHeight { get { return imageHeight / 3; } }

	public bool isValid { get { return mMaterial != null; } }
	
	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Texture tex = mainTexture;
		if (tex == null) return;

		// Cells are filled horizontally, then vertically

		float iX = cellWidth;
		// eX is the left edge of the right column. With mWidth 100 and cellWidth 30, eX is 70, so
		// the top row gets the corner at 0, a full tile at 30, a 10-wide tile at 60 and the right
		// corner at 70.
		float eX = mWidth - cellWidth;

		// Fill the first row
		FillCell(verts, uvs, cols, 0, 0, 0,           0, cellWidth,                           cellHeight);
		for (; iX + cellWidth < mWidth; iX += cellWidth) {
			if (iX + cellWidth < eX) FillCell(verts, uvs, cols, 1, 0, iX, 0, cellWidth, cellHeight);
			else FillCell(verts, uvs, cols, 1, 0, iX, 0, eX - iX,       cellHeight);
		}
		FillCell(verts, uvs, cols, 2, 0, eX,          0, cellWidth,                           cellHeight);
		
		// Fill the middle
		float iY = cellHeight;
		float eY = mHeight - cellHeight;
		// Middle rows repeat the row pattern using grid row 1, and the last middle row's height is
		// trimmed to eY - iY.
		for (; iY + cellHeight < mHeight; iY += cellHeight) {
			iX = cellWidth;
			
			// Left side cell
			if (iY + cellHeight < eY)FillCell(verts, uvs, cols, 0, 1, 0,  iY, cellWidth, cellHeight);
			else FillCell(verts, uvs, cols, 0, 1, 0,  iY, cellWidth, eY - iY);
			// Middle cells
			for (; iX + cellWidth < mWidth; iX += cellWidth) {
				if (iX + cellWidth < eX) {
					if (iY + cellHeight < eY) FillCell(verts, uvs, cols, 1, 1, iX, iY, cellWidth, cellHeight);
					else FillCell(verts, uvs, cols, 1, 1, iX, iY, cellWidth, eY - iY);
				} else {
					if (iY + cellHeight < eY) FillCell(verts, uvs, cols, 1, 1, iX, iY, eX - iX, cellHeight);
					else   FillCell(verts, uvs, cols, 1, 1, iX, iY, eX - iX,       eY - iY);
				}
			}
			// Right side cell
			if (iY + cellHeight < eY) FillCell(verts, uvs, cols, 2, 1, eX, iY,           cellWidth, cellHeight);
			else FillCell(verts, uvs, cols, 2, 1, eX, iY, cellWidth, eY - iY);

		}

		// Fill the last row
		iX = cellWidth;
		FillCell(verts, uvs, cols, 0, 2, 0,           eY, cellWidth, cellHeight);
		for (; iX + cellWidth < mWidth; iX += cellWidth) {
			if (iX + cellWidth < eX) FillCell(verts, uvs, cols, 1, 2, iX, eY, cellWidth, cellHeight);
			else FillCell(verts, uvs, cols, 1, 2, iX, eY, eX - iX,       cellHeight);
		}
		FillCell(verts, uvs, cols, 2, 2, eX,          eY, cellWidth, cellHeight);
	}

	
	
	
	/// <summary>
	/// The widget color with its alpha replaced by finalAlpha, so panel and parent fading reach
	/// every vertex.
	/// </summary>
	Color32 drawingColor { get { Color c = color; c.a = finalAlpha; return c; } }

	void FillCell (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, int cellX, int cellY,
	               float x, float y, float width, float height)
	{
		float u = 1f/3f;

		// UVs are measured in thirds of the texture, and a trimmed piece shortens its span in
		// proportion. A 15-wide piece with cellWidth 30 covers half a third, from cellX/3 to
		// (cellX + 0.5)/3.
		Vector4 uv = new Vector4(cellX * u, cellY * u, (cellX + width/cellWidth) * u, (cellY + height/cellHeight) * u);

		Vector2 po = pivotOffset;
		
		// Subtracting pivotOffset times the size makes x and y count from the widget's bottom-left
		// corner, whatever its pivot.
		float fx0 = - po.x * mWidth + x;
		float fy0 = - po.y * mHeight + y;
		float fx1 = fx0 + width;
		float fy1 = fy0 + height;
		
		Vector4 v = new Vector4(fx0, fy0, fx1, fy1);
		
		SimpleFill(verts, uvs, cols, uv, v);
	}

	/// <summary>
	/// Simple version of the fill function assumes the outer and inner rectangle have the same texture coordinates.
	/// </summary>
	
	void SimpleFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, Vector4 u, Vector4 v)
	{
		Color32 c = drawingColor;
		
		// Corners are added bottom-left, top-left, top-right, bottom-right, and the UVs and colors
		// follow the same order, so each index in the three lists describes the same corner.
		verts.Add(new Vector3(v.x, v.y));
		verts.Add(new Vector3(v.x, v.w));
		verts.Add(new Vector3(v.z, v.w));
		verts.Add(new Vector3(v.z, v.y));

		uvs.Add(new Vector2(u.x, u.y));
		uvs.Add(new Vector2(u.x, u.w));
		uvs.Add(new Vector2(u.z, u.w));
		uvs.Add(new Vector2(u.z, u.y));

		cols.Add(c);
		cols.Add(c);		
		cols.Add(c);		
		cols.Add(c);
	}
}
