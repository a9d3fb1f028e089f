/*
 * Draws a single texture in a widget rect with a chosen ScaleMode, optionally rotated around the
 * rect's centre. The constructors come in families, one for each way of giving the rect: position
 * and size, a RECT_POSITION, a RECT_TYPE, an absolute Rect, or a position and a width alone. Each
 * family accepts either a Texture2D or a resource name loaded through ZaltevikGUIUtil.loadTexture,
 * defaults to ScaleAndCrop, and ends in a constructor that sets up the rect and stores the
 * texture. The width-only family derives the height from the texture's aspect ratio.
 */
using UnityEngine;

namespace zaltevik{
	public class ZaltevikGUISprite : ZaltevikGUIWidget {
		
		private Texture2D texture;
		private ScaleMode scaleMode;
		private float rotation;
		
		#region CONSTRUCTORS ==============================================
		/// <summary>
		/// Resource names are resolved to a Texture2D before the chain reaches the full
		/// constructor.
		/// </summary>
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _texture)
				: this(_panel, _pos, _dim, ZaltevikGUIUtil.loadTexture(_texture), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _texture, ScaleMode _scaleMode) 
				: this(_panel, _pos, _dim, ZaltevikGUIUtil.loadTexture(_texture), _scaleMode){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D _texture) 
				: this(_panel, _pos, _dim, _texture, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D _texture, ScaleMode _scaleMode) {
			initGUI(_panel, _pos, _dim);
			initSprite(_texture, _scaleMode);
		}
		
		
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _texture)
				: this(_panel, _rectP, _dim, ZaltevikGUIUtil.loadTexture(_texture), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _texture, ScaleMode _scaleMode)
				: this(_panel, _rectP, _dim, ZaltevikGUIUtil.loadTexture(_texture), _scaleMode){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D _texture)
				: this(_panel, _rectP, _dim, _texture, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D _texture, ScaleMode _scaleMode) {
			initGUI(_panel, _rectP, _dim);
			initSprite(_texture, _scaleMode);
		}
		
		
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _texture)
				: this(_panel, _rectT, ZaltevikGUIUtil.loadTexture(_texture), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _texture, ScaleMode _scaleMode)
				: this(_panel, _rectT, ZaltevikGUIUtil.loadTexture(_texture), _scaleMode){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D _texture)
				: this(_panel, _rectT, _texture, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D _texture, ScaleMode _scaleMode) {
			initGUI(_panel, _rectT);
			initSprite(_texture, _scaleMode);
		}
		
		
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _texture)
				: this(_panel, _rectAbsolute, ZaltevikGUIUtil.loadTexture(_texture), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _texture, ScaleMode _scaleMode)
				: this(_panel, _rectAbsolute, ZaltevikGUIUtil.loadTexture(_texture), _scaleMode){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D _texture)
				: this(_panel, _rectAbsolute, _texture, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D _texture, ScaleMode _scaleMode) {
			initGUI(_panel, _rectAbsolute);
			initSprite(_texture, _scaleMode);
		}
				
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, string _texture)
				: this(_panel, _pos, _width, ZaltevikGUIUtil.loadTexture(_texture), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, string _texture, ScaleMode _scaleMode)
				: this(_panel, _pos, _width, ZaltevikGUIUtil.loadTexture(_texture), _scaleMode){}
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, Texture2D _texture)
				: this(_panel, _pos, _width, _texture, ScaleMode.ScaleAndCrop){}
		/// <summary>
		/// initSprite runs first because the aspect ratio below reads texture, so texture must not
		/// be null here. _pos and _width are fractions, scaled by the inherited width and height
		/// read after defineDimensions(_panel).
		/// </summary>
		public ZaltevikGUISprite(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, Texture2D _texture, ScaleMode _scaleMode) {
			initSprite(_texture, _scaleMode);
			
			defineDimensions(_panel);
			
			float ratio = (float)texture.width / (float)texture.height;
			
			// Example: width 800, height 600, _pos (0.5, 1), _width 0.25 and a 200x100 texture
			// give ratio 2, x 400, width 200, height 100, and y 600 before the bottom adjustment
			// below.
			float _posX = _pos.x * width;
			float _posY = _pos.y * height;
			
			float _tmpWidth = _width * width;
			float _tmpHeight =  _width * width / ratio;
			
			// Only a y of exactly 1 is pulled up by the height, so the sprite sits on the bottom
			// edge (y 500 in the example); any other y sets the top edge.
			if(_pos.y == 1)
				_posY = _posY - _tmpHeight;
			
			rect = new Rect(_posX, _posY, _tmpWidth, _tmpHeight);
			
			definePositionAndInitial();
		}
		
	
		private void initSprite(Texture2D _texture, ScaleMode _scaleMode) {
			texture = _texture;
			scaleMode = _scaleMode;
		}
		#endregion
		
		/// <summary>
		/// Loads the texture by resource name, then replaces the current texture the same way the
		/// overload below does.
		/// </summary>
		public void setTexture(string _texture) {
			setTexture(ZaltevikGUIUtil.loadTexture(_texture));
		}
		
		public void setTexture(Texture2D _texture) {
			texture = _texture;
		}
		
		public Texture2D getTexture(){
			return texture;
		}
		
		/// <summary>
		/// The angle is in degrees and is applied at the next draw, around the rect's centre.
		/// </summary>
		public void setRotation(float _rotation) {
			rotation = _rotation;
		}
		
		public override void draw(){
			if(visible){
				GUI.color = getOpacity(GUI.color);				
				// The matching negative rotation after drawing restores the GUI matrix for widgets
				// drawn later.
				GUIUtility.RotateAroundPivot(rotation, new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f));
				GUI.DrawTexture(rect, texture, scaleMode);
				GUIUtility.RotateAroundPivot(-rotation, new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f));
				
				if(ZaltevikGUIUtil.debug){
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color);
					GUI.DrawTexture(rect, ZaltevikGUIUtil.debugTexture5);
				}
			}
		}
	}
}
