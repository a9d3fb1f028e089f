using UnityEngine;
using System.Collections;

namespace zaltevik
{
	/// <summary>
	/// Base for all widgets. rect is the drawn area in screen pixels, and initialRect is the
	/// resting position that changePosition offsets from.
	/// </summary>
	public abstract class ZaltevikGUIWidget
	{		
		// ===================
		// === SCALE OPTION ==
		// ===================		
		public Rect rect; // where the other elements will be drawn
		/// <summary>
		/// Snapshot taken when the widget is built. MoveTo replaces it with the destination, so
		/// later offsets are measured from there.
		/// </summary>
		public Rect initialRect; // rect initial (if we need to restaure moved rect) 
		
		// The dimensions of the panel/screen	
		protected float width;
		protected float height; 		
		/// <summary>
		/// Origin of the owning panel, or 0 for the screen. It is added once to every relative
		/// position.
		/// </summary>
		private float panelX;
		private float panelY; 
		
		/// <summary>
		/// While false, draw and processTouch in subclasses do nothing, so a hidden button cannot
		/// be pressed.
		/// </summary>
		protected bool visible = true; // set the widget as invisible or not
		protected float opacity = 1;
		   
	    // =============================
		// === CONSTRUCTOR / DRAW ======
		// =============================
		public ZaltevikGUIWidget() {}
		public virtual void draw() {}
		public virtual void processTouch() {}

		
		// =============================
		// === METHODS =================
		// =============================	
		// This method is only used in the ZaltevikGUIWidget
		protected void defineDimensions(ZaltevikGUIPanel _panel)
		{
			// A null panel makes the widget relative to the whole screen. A non-null panel also
			// registers this widget as one of its children.
			if(_panel != null) { // if the widget need to be attached to a panel (if the user don't want this option he need to give null
				width = _panel.rect.width;
				height = _panel.rect.height;
						
				panelX = _panel.rect.x;
				panelY = _panel.rect.y;
				_panel.addChildren(this);	
			}	
			else {
				width = Screen.width;
				height = Screen.height;
						
				panelX = 0;
				panelY = 0;
			}
		}
		
		/// <summary>
		/// Call this only after rect holds panel-relative pixels. It shifts them by the panel
		/// origin and saves the result as the resting position. For example, a panel at x=100 and
		/// 400 wide with pos.x 0.1 gives rect.x = 40 + 100 = 140.
		/// </summary>
		protected void definePositionAndInitial()
		{
			rect.x += panelX;
			rect.y += panelY;	
			initialRect = rect;
		}

		//////////////////// CONSTRUCTEUR PRIVATE /////////////////////
		// it is used to define all rects	
		protected void initGUI(ZaltevikGUIPanel _panel, Vector2 pos, Vector2 dim)
		{
			// you must give a position inferior to 1 : the pos is between 0 and 1
			if(pos.x > 1) 
				ZaltevikUtil.showLog("x (" + pos.x  + ") must be inferior to 1 !", ZaltevikUtil.LOG_LEVEL.ERROR);
				
			// Out-of-range values are only logged and construction still goes on. Negative values
			// are not checked.
			if(pos.y > 1) 
				ZaltevikUtil.showLog("y (" + pos.y + ") must be inferior to 1 !", ZaltevikUtil.LOG_LEVEL.ERROR);
			////////////////////////////////////////////////////////
				
			defineDimensions(_panel);
			// Position and size are fractions of the panel or screen. For example, dim (0.5, 0.1)
			// on an 800x600 screen gives a 400x60 rect.
			rect = new Rect(pos.x * width, pos.y * height, dim.x * width, dim.y * height);
			definePositionAndInitial();
		}
		
		//////////////////// CONSTRUCTEUR PRIVATE /////////////////////
		// it is used to define all rects
		protected void initGUI(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION rectP, Vector2 dim)
		{
			// Dimensions must be known before the anchor helpers run, because they take width and
			// height.
			defineDimensions(_panel);
			Vector2 pos = new Vector2();
			
			switch(rectP) {
			case ZaltevikGUIUtil.RECT_POSITION.BOTTOM_RIGHT : 
				pos = ZaltevikGUIUtil.PositionRectBottomRight(width, height, dim);
				break;
			case ZaltevikGUIUtil.RECT_POSITION.BOTTOM_LEFT : 
				pos = ZaltevikGUIUtil.PositionRectBottomLeft(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.TOP_RIGHT : 
				pos = ZaltevikGUIUtil.PositionRectTopRight(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.TOP_LEFT : 
				pos = ZaltevikGUIUtil.PositionRectTopLeft(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.TOP : 
				pos = ZaltevikGUIUtil.PositionRectTop(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.RIGHT : 
				pos = ZaltevikGUIUtil.PositionRectRight(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.BOTTOM : 
				pos = ZaltevikGUIUtil.PositionRectBottom(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.LEFT :  
				pos = ZaltevikGUIUtil.PositionRectLeft(width, height, dim); 
				break;
			case ZaltevikGUIUtil.RECT_POSITION.CENTER :
				pos = ZaltevikGUIUtil.PositionRectCenter(width, height, dim); 
				break;
			}

			// The anchor helpers return only the position. The size is still scaled here from dim.
			rect = new Rect(pos.x, pos.y, dim.x * width, dim.y * height);
			definePositionAndInitial();
		}
		
		//////////////////// CONSTRUCTEUR PRIVATE /////////////////////
		// it is used to define all rects
		protected void initGUI(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE rectT)
		{
			defineDimensions(_panel);
			
			// Each rect type supplies both position and size. The panel offset is then added
			// below.
			switch(rectT) {
			case ZaltevikGUIUtil.RECT_TYPE.CENTER :
				rect = ZaltevikGUIUtil.RectCenter(width, height);
				break;
			case ZaltevikGUIUtil.RECT_TYPE.LEFT : 
				rect = ZaltevikGUIUtil.RectLeft(width, height);
				break;
			case ZaltevikGUIUtil.RECT_TYPE.RIGHT : 
				rect = ZaltevikGUIUtil.RectRight(width, height);  
				break;
			case ZaltevikGUIUtil.RECT_TYPE.TOP : 
				rect = ZaltevikGUIUtil.RectTop(width, height);
				break;
			case ZaltevikGUIUtil.RECT_TYPE.BOTTOM : 
				rect = ZaltevikGUIUtil.RectBottom(width, height); 
				break;
			}
			definePositionAndInitial();
		}
		
		//////////////////// CONSTRUCTEUR PRIVATE /////////////////////
		// it is used to define all rects	
		protected void initGUI(ZaltevikGUIPanel _panel, Rect _rect) // absolute class
		{
			// Absolute rects are used as given. No panel offset is added, although the widget is
			// still attached to the panel.
			defineDimensions(_panel);
		
			rect = _rect;	
			initialRect = _rect;
		}
		
		// The zero initial position is the top left screen position
		// call this method on each frame to create the animation effect
		public virtual void changePosition(float nextValueX, float nextValueY)
		{
			// The offset is always applied to initialRect, not to the current rect, so calling
			// this every frame does not accumulate.
			rect.x = initialRect.x + nextValueX;
			rect.y = initialRect.y + nextValueY;
		}
		
		public void setPositionAbsolute(Vector2 _pos)
		{
			// This does not touch initialRect, so the next changePosition or animation returns the
			// widget relative to its old resting place.
			rect.x = _pos.x; // in this case _pos is a specific rect : example: 424px (instead of 0.242f for the same position)
			rect.y = _pos.y;
		}
		
		public void setPositionRelative(Vector2 _pos)
		{
			// The panel offset is re-added and initialRect is reset, so this becomes the new
			// resting position.
			rect.x = _pos.x * width;
			rect.y = _pos.y * height;
			definePositionAndInitial();
		}
		
		public void setSizeAbsolute(Vector2 _dim)
		{
			// Only the drawn rect changes. The image button's touch area and pressed rect keep
			// their old size.
			rect.width = _dim.x;
			rect.height = _dim.y;	
		}
		
		public void setSizeRelative(Vector2 _dim)
		{
			rect.width = _dim.x * width;
			rect.height = _dim.y * height;	
		}
		
		//////////////////// PUBLIC METHODS /////////////////////
		////// SET OPACITY /////
		public void setVisible(bool _visible)
		{
			visible = _visible;
		}

		public bool isVisible()
		{
			return visible;
		}
		
		public void setOpacity(float _opacity) // between 0 and 1
		{
			// Out-of-range values are logged but still stored.
			if(_opacity < 0 || _opacity > 1) 
				ZaltevikUtil.showLog("Opacity must be between 0 and 1 : " + _opacity, ZaltevikUtil.LOG_LEVEL.ERROR);
			opacity = _opacity;
		}

		// if this method is used, the initial widget opacity is not used!!!
		public Color getOpacity(Color _color)
		{
			// While a menu transition runs, the incoming color (the panel's fade) wins over this
			// widget's own opacity.
			if(ZaltevikGUIMenu.inAction) return _color; // during the all menu (panel,widget,menu) move, the widget have the opacity of the panel
			else {
				_color.a = opacity;
				return _color;
			}
		}

		// return opacity for a button
		public float getOpacity()
		{
			return opacity;
		}
		
		public enum DIRECTION{
			LEFT, TOP, RIGHT, BOTTOM, 
			BOTTOM_LEFT, TOP_LEFT, TOP_RIGHT, BOTTOM_RIGHT
		};

		
		/// <summary>
		/// Places the widget just past the chosen screen edge and hides it. Screen size is used
		/// even for widgets in a panel.
		/// </summary>
		public void setOutside(DIRECTION direction) // move the widget outside the screen
		{
			Vector2 end = new Vector2(0, 0);
			
			switch(direction)
			{
				case DIRECTION.LEFT:		end = new Vector2(-rect.width, rect.y);	break;
				case DIRECTION.TOP:			end = new Vector2(rect.x, -rect.height);	break;
				case DIRECTION.RIGHT:		end = new Vector2(Screen.width, rect.y);	break;
				case DIRECTION.BOTTOM:		end = new Vector2(rect.x, Screen.height);	break;
				case DIRECTION.BOTTOM_LEFT:	end = new Vector2(-rect.width, Screen.height);  break;
				case DIRECTION.TOP_LEFT:	end = new Vector2(-rect.width, -rect.height);   break;
				case DIRECTION.TOP_RIGHT:	end = new Vector2(Screen.width, -rect.height);  break;
				case DIRECTION.BOTTOM_RIGHT:end = new Vector2(Screen.width, Screen.height);  break;
			}

			rect.x = end.x;
			rect.y = end.y;
			// This goes through changePosition so that overrides, such as the image button's touch
			// rect, move too. The resulting rect equals end.
			changePosition(end.x - initialRect.x, end.y - initialRect.y);
			setVisible(false);
		}

		
		public enum INTERPOLATOR {LINEAR, POW, ELASTIC};
		/// <summary>
		/// Coroutine that slides from the current position to just off-screen, then hides the
		/// widget. LINEAR is the default, POW uses exponent 3, and ELASTIC uses 5 and 10.
		/// </summary>
		public IEnumerator MoveOutside(DIRECTION direction, float duration, Interpolator.OnFinished cbOnFinished, INTERPOLATOR interpolator)
		{
			Vector2 start = new Vector2(0, 0);
			Vector2 end = new Vector2(0, 0);
			
			switch(direction)
			{
				case DIRECTION.LEFT:		start = new Vector2(rect.x, rect.y);	end = new Vector2(-rect.width, rect.y);	break;
				case DIRECTION.TOP:			start = new Vector2(rect.x, rect.y);	end = new Vector2(rect.x, -rect.height);	break;
				case DIRECTION.RIGHT:		start = new Vector2(rect.x, rect.y);	end = new Vector2(Screen.width, rect.y);	break;
				case DIRECTION.BOTTOM:		start = new Vector2(rect.x, rect.y);	end = new Vector2(rect.x, Screen.height);	break;
				case DIRECTION.BOTTOM_LEFT:	start = new Vector2(rect.x, rect.y);	end = new Vector2(-rect.width, Screen.height);  break;
				case DIRECTION.TOP_LEFT:	start = new Vector2(rect.x, rect.y);	end = new Vector2(-rect.width, -rect.height);   break;
				case DIRECTION.TOP_RIGHT:	start = new Vector2(rect.x, rect.y);	end = new Vector2(Screen.width, -rect.height);  break;
				case DIRECTION.BOTTOM_RIGHT:start = new Vector2(rect.x, rect.y);	end = new Vector2(Screen.width, Screen.height); break;
			}
	
			Interpolator interpo = new LinearInterpolator(duration, start, end, cbOnFinished);

			switch(interpolator)
			{
				case INTERPOLATOR.POW: 	 	interpo =  new PowInterpolator(duration, start, end, 3, cbOnFinished); 	 	break;
				case INTERPOLATOR.ELASTIC:	interpo =  new ElasticInterpolator(duration, start, end, 5, 10, cbOnFinished); break;
			}

			// Loop until the interpolator finish his job
			while(!(interpo.isFinished())) 
			{
				// update our position
				rect.x = interpo.getValueAsVector2().x;
				rect.y = interpo.getValueAsVector2().y;
				changePosition(interpo.getValueAsVector2().x - initialRect.x, interpo.getValueAsVector2().y - initialRect.y);

				// One step per frame. The coroutine must be started with StartCoroutine by a
				// MonoBehaviour.
				yield return 0; // wait for one frame, then continue
			}
			
			// cus the user don't want ZaltevikGui widgets be draw outside the screen (it is the same if we call setOutside at the end of the method)
			setVisible(false);
		}


		/// <summary>
		/// Shown before the delay, so the widget is visible at its off-screen spot during
		/// timeToWait. It then slides from where it is back to initialRect.
		/// </summary>
		public IEnumerator MoveBackInside(float duration, Interpolator.OnFinished cbOnFinished, float timeToWait, INTERPOLATOR interpolator)
		{
			setVisible(true);
			Vector2   start = new Vector2(initialRect.x, initialRect.y);
			Vector2   end   = new Vector2(rect.x,        rect.y);

			yield  return new WaitForSeconds(timeToWait);
			Interpolator interpo = new LinearInterpolator(duration, end, start, cbOnFinished);

			switch(interpolator)
			{ 
				case INTERPOLATOR.LINEAR: 													 break;
				case INTERPOLATOR.POW: 	 	interpo =  new PowInterpolator(duration, end, start, 3, cbOnFinished); 		  break;
				// The ELASTIC arguments here are 10, 5, in the reverse order from MoveOutside and
				// MoveTo.
				case INTERPOLATOR.ELASTIC: 	interpo =  new ElasticInterpolator(duration, end, start, 10, 5, cbOnFinished); break;
			}
			
			// Loop until the interpolator finish his job
			while(!(interpo.isFinished())) 
			{
				// update our position
				rect.x = interpo.getValueAsVector2().x;
				rect.y = interpo.getValueAsVector2().y;
				changePosition(interpo.getValueAsVector2().x - initialRect.x, interpo.getValueAsVector2().y - initialRect.y);
				
				yield return 0; // wait for one frame, then continue
			}
			// Snap to the exact resting position in case the last interpolated frame stopped
			// short.
			rect.x = initialRect.x;
			rect.y = initialRect.y;
		}

		/// <summary>
		/// Slides to an absolute pixel destination and then makes it the new resting position.
		/// </summary>
		public IEnumerator MoveTo(Vector2 destination, float duration, Interpolator.OnFinished cbOnFinished, INTERPOLATOR interpolator)
		{
			Vector2   start = new Vector2(rect.x, rect.y);
			Vector2   end   = new Vector2(destination.x, destination.y);
	
			Interpolator interpo = new LinearInterpolator(duration, start, end, cbOnFinished);

			switch(interpolator)
			{
				case INTERPOLATOR.LINEAR: 												     break;
				case INTERPOLATOR.POW: 	 	interpo =  new PowInterpolator(duration, start, end, 3, cbOnFinished); 	 	 break;
				case INTERPOLATOR.ELASTIC:	interpo =  new ElasticInterpolator(duration, start, end, 5, 10, cbOnFinished); break;
			}

			// Loop until the interpolator finish his job
			while(!(interpo.isFinished())) 
			{
				// update our position
				rect.x = interpo.getValueAsVector2().x;
				rect.y = interpo.getValueAsVector2().y;
				changePosition(interpo.getValueAsVector2().x - initialRect.x, interpo.getValueAsVector2().y - initialRect.y);

				yield return 0; // wait for one frame, then continue
			}
			
			// Later changePosition offsets and MoveBackInside now refer to the destination.
			initialRect.x = rect.x;
			initialRect.y = rect.y;
		}


		/// <summary>
		/// Rises by 20% of the screen height while fading in and then out. For example, on a
		/// 600-pixel screen it rises by 120.
		/// </summary>
		public IEnumerator Vanish(float duration, Interpolator.OnFinished cbOnFinished)
		{
			setVisible(true);
			Interpolator interpo = new LinearInterpolator(duration, rect.y, rect.y - Screen.height * 0.2f, cbOnFinished);
			
			while(!(interpo.isFinished()))
			{
				float nextValue = interpo.getValueAsFloat();
				// Triangle fade: step 0.25 gives 0.5, step 0.5 gives 1, and step 0.75 gives 0.5.
				// The opacity is left at its last value afterwards.
				setOpacity(interpo.getStep() < 0.5f ? interpo.getStep() * 2 : (1 - interpo.getStep()) * 2);
				
				rect.y = nextValue;
				yield return 0; // wait for one frame, then continue
			}
			
			// Only y is restored, and the widget ends hidden.
			rect.y = initialRect.y; // restauration
			setVisible(false);
		}
	} // end class
} // end namespace
