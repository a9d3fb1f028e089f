/*
 * Plays a flipbook inside a widget rect: draw shows textures[cpt], and processTouch advances cpt
 * once lapsTime seconds of real time have passed, wrapping to the first frame. Frames change only
 * when processTouch is called, for instance by a parent panel's processTouch, which forwards only
 * while the panel is visible. The constructor families mirror those of the single sprite but take
 * either an array or a Resources folder name. The width-only family takes its aspect ratio from
 * the first frame.
 */
using UnityEngine;

namespace zaltevik{
	public class ZaltevikGUISpriteSequence : ZaltevikGUIWidget {
		
		private Texture2D[] textures;
		private ScaleMode scaleMode;
		/// <summary>
		/// Index of the frame being drawn. setTextureArray and processTouch reset it to 0 whenever
		/// it would fall outside the array.
		/// </summary>
		private int cpt;
		/// <summary>
		/// Seconds per frame; 0.08 gives 12.5 frames per second.
		/// </summary>
		private float lapsTime = 0.08f;
		/// <summary>
		/// The timer starts at construction time, so the first frame change comes no earlier than
		/// lapsTime after the widget is created.
		/// </summary>
		private float time = Time.realtimeSinceStartup;
		
		#region CONSTRUCTORS ==============================================
		/// <summary>
		/// Folder names are loaded into an array before the chain reaches the full constructor.
		/// </summary>
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _textureFolder)
				: this(_panel, _pos, _dim, loadTextureArrayFromFolder(_textureFolder), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _textureFolder, ScaleMode _scaleMode)
				: this(_panel, _pos, _dim, loadTextureArrayFromFolder(_textureFolder), _scaleMode){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D[] _textures)
				: this(_panel, _pos, _dim, _textures, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D[] _textures, ScaleMode _scaleMode) {
			initGUI(_panel, _pos, _dim);
			initSpriteSequence(_textures, _scaleMode);
		}
		
		
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _textureFolder)
				: this(_panel, _rectP, _dim, loadTextureArrayFromFolder(_textureFolder), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _textureFolder, ScaleMode _scaleMode)
				: this(_panel, _rectP, _dim, loadTextureArrayFromFolder(_textureFolder), _scaleMode){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D[] _textures)
				: this(_panel, _rectP, _dim, _textures, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D[] _textures, ScaleMode _scaleMode) {
			initGUI(_panel, _rectP, _dim);
			initSpriteSequence(_textures, _scaleMode);
		}
		
		
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _textureFolder)
				: this(_panel, _rectT, loadTextureArrayFromFolder(_textureFolder), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _textureFolder, ScaleMode _scaleMode)
				: this(_panel, _rectT, loadTextureArrayFromFolder(_textureFolder), _scaleMode){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D[] _textures)
				: this(_panel, _rectT, _textures, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D[] _textures, ScaleMode _scaleMode) {
			initGUI(_panel, _rectT);
			initSpriteSequence(_textures, _scaleMode);
		}
		
		
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _textureFolder)
				: this(_panel, _rectAbsolute, loadTextureArrayFromFolder(_textureFolder), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _textureFolder, ScaleMode _scaleMode)
				: this(_panel, _rectAbsolute, loadTextureArrayFromFolder(_textureFolder), _scaleMode){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D[] _textures)
				: this(_panel, _rectAbsolute, _textures, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D[] _textures, ScaleMode _scaleMode) {
			initGUI(_panel, _rectAbsolute);
			initSpriteSequence(_textures, _scaleMode);
		}
				
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, string _textureFolder)
				: this(_panel, _pos, _width, loadTextureArrayFromFolder(_textureFolder), ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, string _textureFolder, ScaleMode _scaleMode)
				: this(_panel, _pos, _width, loadTextureArrayFromFolder(_textureFolder), _scaleMode){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, Texture2D[] _textures)
				: this(_panel, _pos, _width, _textures, ScaleMode.ScaleAndCrop){}
		public ZaltevikGUISpriteSequence(ZaltevikGUIPanel _panel, Vector2 _pos, float _width, Texture2D[] _textures, ScaleMode _scaleMode) {
			// Uses the same layout as the single sprite's width-only constructor: fractions of the
			// inherited width and height, with a y of exactly 1 placing the rect's bottom edge at
			// the bottom.
			initSpriteSequence(_textures, _scaleMode);
			
			defineDimensions(_panel);
			
			// With no frames the ratio stays 1, so a _width of 0.2 against a width of 1000 gives a
			// 200 by 200 rect.
			float ratio = 1;
			if(textures != null && textures.Length > 0)
				ratio = (float)textures[0].width / (float)textures[0].height;
			
			float _posX = _pos.x * width;
			float _posY = _pos.y * height;
			
			float _tmpWidth = _width * width;
			float _tmpHeight =  _width * width / ratio;
			
			if(_pos.y == 1)
				_posY = _posY - _tmpHeight;
			
			rect = new Rect(_posX, _posY, _tmpWidth, _tmpHeight);
			
			definePositionAndInitial();
		}
		
	
		private void initSpriteSequence(Texture2D[] _textures, ScaleMode _scaleMode) {
			textures = _textures;
			scaleMode = _scaleMode;
		}
		#endregion
		
		private static Texture2D[] loadTextureArrayFromFolder(string _folderName){
			// Type-filtered loading returns only Texture2D objects, so each cast below holds. An
			// empty result is logged as an error and an empty array is returned, which draw then
			// skips.
			Object[] _tmpTextures = Resources.LoadAll(_folderName, typeof(Texture2D));
			
			if((_tmpTextures == null) || (_tmpTextures.Length == 0)){
				Debug.LogError("The directory " + _folderName + " doest not exist or there is no files inside");
			}
			
			Texture2D[] _tmpTextures2 = new Texture2D[_tmpTextures.Length];
			
			for (int i = 0; i < _tmpTextures2.Length; i++) {
				_tmpTextures2[i] = (Texture2D)_tmpTextures[i];
			}
			
			return _tmpTextures2;
		}
		
		public Texture2D[] getTextureArray(){
			return textures;
		}
		
		public void setTextureArray(Texture2D[] _textures) {
			textures = _textures;
			// a shorter array starts again at its first frame
			if(textures == null || cpt >= textures.Length)
				cpt = 0;
		}
		
		public void setLapsTime(float _lapsTime) {
			lapsTime = _lapsTime;
		}
		
		public override void draw(){
			if(visible){
				GUI.color = getOpacity(GUI.color);
				// The guard covers a null or empty array; cpt stays in range because both methods
				// that change it reset it.
				if(textures != null && textures.Length > 0)
					GUI.DrawTexture(rect, textures[cpt], scaleMode);
				if(ZaltevikGUIUtil.debug){
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color);
					GUI.DrawTexture(rect, ZaltevikGUIUtil.debugTexture5);
				}
			}
		}
		
		public override void processTouch(){
			// Real time ignores Time.timeScale, so the sequence keeps moving while the game is
			// paused. At most one frame advances per call: with lapsTime 0.08 and calls every 0.2
			// seconds, the sequence moves one frame per call, slower than lapsTime alone would
			// give, rather than skipping frames.
			if(Time.realtimeSinceStartup - time > lapsTime){
				time = Time.realtimeSinceStartup;
				cpt++;
				// Wraps back to the first frame; with no frames it stays there.
				if(textures == null || cpt >= textures.Length)
					cpt = 0;
			}
		}
	}
}
