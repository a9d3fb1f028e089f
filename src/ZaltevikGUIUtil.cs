using UnityEngine;

/// <summary>
/// Texture loading, rect placement and grids for the zaltevik widgets, and their debug overlay.
/// Sizes are in pixels of the panel or screen given as width and height.
/// </summary>
public class ZaltevikGUIUtil
{
	public enum RECT_POSITION { TOP_LEFT, TOP, TOP_RIGHT, LEFT, CENTER, RIGHT, BOTTOM_LEFT, BOTTOM, BOTTOM_RIGHT }
	
	public enum RECT_TYPE { CENTER, LEFT, RIGHT, TOP, BOTTOM }
	
	// when true, every widget draws its debug overlay over its rect
	public static bool debug = false;
	public static Texture2D debugTexture1 = createDebugTexture(Color.red); 		// image button rect
	public static Texture2D debugTexture2 = createDebugTexture(Color.green); 	// image button touch rect
	public static Texture2D debugTexture3 = createDebugTexture(Color.blue); 	// label
	public static Texture2D debugTexture4 = createDebugTexture(Color.yellow); 	// panel
	public static Texture2D debugTexture5 = createDebugTexture(Color.magenta); 	// sprite and sprite sequence
	
	private static Texture2D createDebugTexture(Color _color)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixels(new Color[] { _color });
		texture.Apply();
		return texture;
	}
	
	// a texture from the Resources folder, null for a null path
	public static Texture2D loadTexture(string _path)
	{
		if(_path == null)
			return null;
		return Resources.Load(_path) as Texture2D;
	}
	
	/// <summary>
	/// Splits _rect into _rows x _columns cells, returned row by row. _gap is the space between
	/// two cells, as a fraction of the rect's width between columns and of its height between
	/// rows. For example, 1 row of 3 in a rect 100 wide with no gap gives cells 33.3 wide.
	/// </summary>
	public static Rect[] RectQuadrillageInRect(Rect _rect, int _rows, int _columns, float _gap)
	{
		float gapX = _gap * _rect.width;
		float gapY = _gap * _rect.height;
		float cellWidth = (_rect.width - gapX * (_columns - 1)) / _columns;
		float cellHeight = (_rect.height - gapY * (_rows - 1)) / _rows;
		
		Rect[] cells = new Rect[_rows * _columns];
		for(int row = 0; row < _rows; row++)
		{
			for(int column = 0; column < _columns; column++)
			{
				cells[row * _columns + column] = new Rect(_rect.x + column * (cellWidth + gapX), _rect.y + row * (cellHeight + gapY), cellWidth, cellHeight);
			}
		}
		return cells;
	}
	
	#region RECT_POSITION : the position of a rect of _dim (fractions of _width and _height) anchored there
	// _anchorX and _anchorY are 0 for left / top, 0.5 for the middle and 1 for right / bottom
	private static Vector2 PositionRect(float _width, float _height, Vector2 _dim, float _anchorX, float _anchorY)
	{
		return new Vector2((_width - _dim.x * _width) * _anchorX, (_height - _dim.y * _height) * _anchorY);
	}
	
	public static Vector2 PositionRectTopLeft(float _width, float _height, Vector2 _dim) 	 { return PositionRect(_width, _height, _dim, 0f, 0f); }
	public static Vector2 PositionRectTop(float _width, float _height, Vector2 _dim) 		 { return PositionRect(_width, _height, _dim, 0.5f, 0f); }
	public static Vector2 PositionRectTopRight(float _width, float _height, Vector2 _dim) 	 { return PositionRect(_width, _height, _dim, 1f, 0f); }
	public static Vector2 PositionRectLeft(float _width, float _height, Vector2 _dim) 		 { return PositionRect(_width, _height, _dim, 0f, 0.5f); }
	public static Vector2 PositionRectCenter(float _width, float _height, Vector2 _dim) 	 { return PositionRect(_width, _height, _dim, 0.5f, 0.5f); }
	public static Vector2 PositionRectRight(float _width, float _height, Vector2 _dim) 		 { return PositionRect(_width, _height, _dim, 1f, 0.5f); }
	public static Vector2 PositionRectBottomLeft(float _width, float _height, Vector2 _dim) 	 { return PositionRect(_width, _height, _dim, 0f, 1f); }
	public static Vector2 PositionRectBottom(float _width, float _height, Vector2 _dim) 	 { return PositionRect(_width, _height, _dim, 0.5f, 1f); }
	public static Vector2 PositionRectBottomRight(float _width, float _height, Vector2 _dim) { return PositionRect(_width, _height, _dim, 1f, 1f); }
	#endregion
	
	#region RECT_TYPE : a rect in that part of _width x _height
	public static Rect RectCenter(float _width, float _height) { return new Rect(_width * 0.25f, _height * 0.25f, _width * 0.5f, _height * 0.5f); }
	public static Rect RectLeft(float _width, float _height) 	 { return new Rect(0, 0, _width * 0.5f, _height); }
	public static Rect RectRight(float _width, float _height) 	 { return new Rect(_width * 0.5f, 0, _width * 0.5f, _height); }
	public static Rect RectTop(float _width, float _height) 	 { return new Rect(0, 0, _width, _height * 0.5f); }
	public static Rect RectBottom(float _width, float _height) { return new Rect(0, _height * 0.5f, _width, _height * 0.5f); }
	#endregion
	
	// the colour with the overlay's opacity
	public static Color getDebugOpacity(Color _color)
	{
		return getDebugOpacity(_color, 0.5f);
	}
	
	public static Color getDebugOpacity(Color _color, float _alpha)
	{
		_color.a = _alpha;
		return _color;
	}
}
