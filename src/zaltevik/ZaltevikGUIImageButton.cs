using UnityEngine;

namespace zaltevik
{
	/// <summary>
	/// Image button that reads finger touches itself through processTouch instead of IMGUI clicks,
	/// using a smaller optional touch area.
	/// </summary>
	public class ZaltevikGUIImageButton : ZaltevikGUIWidget
	{	
		// ===================
		// === MUST BE PUBLIC IN EXTERNAL CLASS (if we want to simulate events in another class)
		private Texture2D texture; // ATTENTION when we draw an image with GUI.DrawTexture(...), we overwrite this texture!
		private Texture2D textureOver;
		private object command;  //command send by the parameter callback
		
		// ===================
		// === SCALE OPTION ==
		// ===================
		private Rect initialTouchRect; // The zero initial posistion is the top left screen position
		/// <summary>
		/// This can be smaller than rect. It moves with changePosition but not with setPosition or
		/// setSize.
		/// </summary>
		private Rect touchRect;
		/// <summary>
		/// Fixed at construction, so it does not follow later moves.
		/// </summary>
		private Rect pressedRect;
		
		// ===================
		// ===== ATTRIBUTS ===
		// ===================
		private bool isPressed;
		/// <summary>
		/// isPressed means the touch began inside touchRect. isTouched means it is currently
		/// inside, and it controls the pressed look.
		/// </summary>
		private bool isTouched;
		private int fingerId; // the finger whose touch last set isPressed: only it moves or releases the button
		//////// CALLBACK /////
		public delegate void buttonPressedCB(object _command);
		protected buttonPressedCB OnButtonPressedCB;	
		
		/// <summary>
		/// Static, so it is shared by every image button. A release within 0.1 s of any other
		/// button's accepted release is ignored.
		/// </summary>
		private static float lastTimeTouched = 0; // un seul clique a la fois!!!
		
		// ===================
		// === CONSTRUCTOR ===
		// ===================
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _texture, string _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _pos, _dim, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _texture, string _textureOver, buttonPressedCB _bp, object _command) 
								 : this(_panel, _pos, _dim, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, _command) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _pos, _dim, _texture, _textureOver, _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp, object _command)
		{
			initGUI(_panel, _pos, _dim);
			initImageButton(_texture, _textureOver, _bp, _command);
		}


		// ================
		// CONSTRUCTOR
		// ================
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _texture, string _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _rectP, _dim, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _texture, string _textureOver, buttonPressedCB _bp, object _command) 
								 : this(_panel, _rectP, _dim, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, _command) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp)
								 : this(_panel, _rectP, _dim, _texture, _textureOver, _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp, object _command)	
		{ 
			initGUI(_panel, _rectP, _dim);
			initImageButton(_texture, _textureOver, _bp, _command);			
		}
		
		 
		// ================
		// CONSTRUCTOR
		// ================			   
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _texture, string _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _rectT, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _texture, string _textureOver, buttonPressedCB _bp, object _command) 
								 : this(_panel, _rectT, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, _command) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _rectT, _texture, _textureOver, _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp, object _command)
		{
			initGUI(_panel, _rectT);
			initImageButton(_texture, _textureOver, _bp, _command);
		}
		


		// ================
		// CONSTRUCTOR
		// ================			  
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _texture, string _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _rectAbsolute, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _texture, string _textureOver, buttonPressedCB _bp, object _command) 
								 : this(_panel, _rectAbsolute, ZaltevikGUIUtil.loadTexture(_texture), ZaltevikGUIUtil.loadTexture(_textureOver), _bp, _command) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp) 
								 : this(_panel, _rectAbsolute, _texture, _textureOver, _bp, null) {}
		public ZaltevikGUIImageButton(ZaltevikGUIPanel _panel, Rect _rectAbsolute, Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp, object _command) 
		{ 
			initGUI(_panel, _rectAbsolute);
			initImageButton(_texture, _textureOver, _bp, _command);
		}
		
		
		// ==================
		// === METHODS ======
		// ==================
		private void initImageButton(Texture2D _texture, Texture2D _textureOver, buttonPressedCB _bp, object _command)
		{
			// Textures are set before the rects. rect must already be filled by initGUI.
			setTextures(_texture, _textureOver);
			OnButtonPressedCB = _bp;
			command = _command;
		
			touchRect = rect; // total touchable panel
			initialTouchRect = rect; // init value 		
		
			// 5% larger on each side. For example, a rect of (200,100,100,50) gives
			// (195,97.5,110,55).
			pressedRect = new Rect(rect.x - rect.width * 0.05f, rect.y - rect.height * 0.05f, rect.width * 1.1f, rect.height * 1.1f);
		}
		
		
		// you can define a smaller touchable screen ! like a button
		public void setTouchableRect(float _x, float _y, float _w, float _h) // between 0 and 1
		{
			float tempWidth = rect.width * _w;
			float tempHeight = rect.height * _h;	
			
			// Fractions of the button's own rect, not of the screen. For example, rect
			// (200,100,100,50) with (0.25,0.2,0.5,0.6) gives (225,110,50,30).
			float tempX = _x * rect.width + rect.x;
			float tempY = _y * rect.height + rect.y;
			
			touchRect = new Rect(tempX, tempY, tempWidth, tempHeight);
			
			// This becomes the new base for changePosition offsets.
			initialTouchRect = touchRect;			
		}	
		
		
		public Texture2D getTexture()
		{
			return texture;
		}
		
		
		public void setOnButtonPressed(buttonPressedCB _bp)
		{
			OnButtonPressedCB = _bp;
		}
		// only for (for the code zaltevik extension animateDestroy by example), because the command (touchID) switch set after the object creation
		public void setCommand(int _command) // specific to image button
		{
			// The int is boxed into the object command passed to the callback.
			command = _command;
		}
		
		// this method separate the defintion of textures from the constructor
		public void setTextures(string _texture, string _textureOver)
		{
			texture = ZaltevikGUIUtil.loadTexture(_texture); 
			textureOver = ZaltevikGUIUtil.loadTexture(_textureOver);
		}
		
		
		public void setTextures(Texture2D _texture, Texture2D _textureOver)
		{
			texture = _texture;
			textureOver = _textureOver;
		}
		
		// for the simulation, the draw method modify many parameters from my GUIImageButton
		public override void draw()
		{
			if(visible) { // for anim move etc 
				GUI.color = getOpacity(GUI.color); // animation pop etc..

				if(!isTouched) {
					GUI.DrawTexture(rect, texture,ScaleMode.ScaleToFit);
				}
				else {	
					// With no over texture, the pressed state is shown by drawing the normal
					// texture in the enlarged pressedRect.
					if(textureOver == null) { // if we don't have a textureover, we have a displacement animation, after we have normal texture
						GUI.DrawTexture(pressedRect, texture,ScaleMode.ScaleToFit);	
					}
					else {
						GUI.DrawTexture(rect, textureOver, ScaleMode.ScaleToFit);
					}
				}
				
				// for debug: (You must call the method Zaltevik.setDebug(true); in all scene, and not only in this script)
				if(ZaltevikGUIUtil.debug) {
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color);
					GUI.DrawTexture(rect, ZaltevikGUIUtil.debugTexture1, ScaleMode.StretchToFill);
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color, 0.7f);
					GUI.DrawTexture(touchRect, ZaltevikGUIUtil.debugTexture2, ScaleMode.StretchToFill);
				}
			}
		}
		
		
		/// <summary>
		/// Handles every active finger each frame. Stationary and Canceled phases are ignored.
		/// </summary>
		public override void processTouch()
		{
			if(visible) {
				for(int i = 0 ; i < Input.touchCount ; i++)
				{
					if(Input.touches[i].phase == TouchPhase.Began) {
						simulateButtonClick(Input.GetTouch(i).position, Input.GetTouch(i).fingerId);
					}	
					
					else if(Input.touches[i].phase == TouchPhase.Ended && Input.touches[i].fingerId == fingerId) {
						simulateButtonRelease(Input.GetTouch(i).position);
					}
					
					else if(Input.touches[i].phase == TouchPhase.Moved && Input.touches[i].fingerId == fingerId) {
						simulateButtonMove(Input.GetTouch(i).position);
					}
				}
			}
		}
			
		
		private void simulateButtonClick(Vector2 position, int _fingerId)
		{
			// Only a touch that begins inside can later fire the button. Sliding in from outside
			// never does. Another finger beginning outside leaves the pressing finger's touch alone.
			if(isPressed && _fingerId != fingerId && !isTouchInRect(position))
				return;
			fingerId = _fingerId;
			isPressed = isTouchInRect(position) ? true : false;
			simulateButtonMove(position);
		}
		
		private void simulateButtonMove(Vector2 position)
		{
			if(isPressed) {
				// Moving off the area turns off the pressed look. Moving back on restores it.
				isTouched = isTouchInRect(position) ? true : false;
			}	
		}
		
		
		private void simulateButtonRelease(Vector2 position)
		{
			// beaucoup de bug à cause de ça!
			if(isPressed && isTouchInRect(position) && OnButtonPressedCB != null && Time.realtimeSinceStartup - lastTimeTouched > 0.1f) {
				lastTimeTouched = Time.realtimeSinceStartup;
				OnButtonPressedCB(command);
			}
			
			// Cleared on every release, inside or outside. isPressed stays as it was until the
			// next Began.
			isTouched = false;
		}
		
		
		private bool isTouchInRect(Vector2 position)
		{
			// For example, on a 600-high screen a touch at y=100 becomes GUI y=500.
			position = new Vector2(position.x, Screen.height - position.y); // because with mouse position, (0,0) is down left and the gui position (0,0) is the top left
			return touchRect.Contains(position);
		}
		
		public override	void changePosition(float nextValueX, float nextValueY)
		{
			rect.x = initialRect.x + nextValueX;
			rect.y = initialRect.y + nextValueY;
			
			// The touch area follows the drawn rect, so animations keep touches aligned with the
			// image.
			touchRect.x = initialTouchRect.x + nextValueX;
			touchRect.y = initialTouchRect.y + nextValueY;
		}
	} // end class
} // end namespace
