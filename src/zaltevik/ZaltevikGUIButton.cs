/*
 * A text button widget. Each constructor first has the base widget's initGUI place its rect from
 * one of four inputs: relative position and size, a named screen position, a preset rect type, or
 * an absolute rect. It then stores the label, the callback and the command. When visible, draw
 * applies the widget opacity to GUI.color and passes the stored command to the callback on the
 * event where GUI.Button reports a click.
 */
using UnityEngine;

namespace zaltevik
{
	public class ZaltevikGUIButton : ZaltevikGUIWidget
	{
		// ===================
		// ===== ATTRIBUTS ===
		// ===================
		private string text; // only for the button 
		/// <summary>
		/// Value handed back to the callback unchanged; it is null when one of the shorter
		/// constructors is used.
		/// </summary>
		private object command;
		//////// CALLBACK /////	
		public delegate void buttonPressedCB(object _command);
		/// <summary>
		/// May be null; draw then still shows the button but ignores clicks.
		/// </summary>
		protected buttonPressedCB OnButtonPressedCB;
		
		// ===================
		// === CONSTRUCTOR ===
		// ===================
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _text, buttonPressedCB _bp) : this(_panel, _pos, _dim, _text, _bp, null) {}
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _text, buttonPressedCB _bp, object _command) 
		{ 
			// initGUI must run before initButton: it fixes rect, and with a non-null panel it
			// registers this button as a child of that panel.
			initGUI(_panel, _pos, _dim);
			initButton(_text, _bp, _command);
		}
		
		
		// ===================
		// === CONSTRUCTOR ===
		// ===================
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _text, buttonPressedCB _bp) 
								   : this(_panel, _rectP, _dim, _text, _bp, null) {}
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _text, buttonPressedCB _bp, object _command)	
		{ 
			initGUI(_panel, _rectP, _dim);
			initButton(_text, _bp, _command);
		}

		
		// ===================
		// === CONSTRUCTOR ===
		// ===================
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _text, buttonPressedCB _bp) : this(_panel, _rectT, _text, _bp, null) {}
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _text, buttonPressedCB _bp, object _command)
		{ 
			initGUI(_panel, _rectT);
			initButton(_text, _bp, _command);
		}
		
		
		// ===================
		// === CONSTRUCTOR ===
		// ===================
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _text, buttonPressedCB _bp) : this(_panel, _rectAbsolute, _text, _bp, null) {}
		/// <summary>
		/// The pixel rect is used as given, so unlike the other overloads the panel offset is not
		/// added to it.
		/// </summary>
		public ZaltevikGUIButton (ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _text, buttonPressedCB _bp, object _command) 
		{ 
			initGUI(_panel, _rectAbsolute); // for class ImageButton  
			initButton(_text, _bp, _command);
		}
		
		
		// ===================
		// ===== METHODS =====
		// ===================
		private void initButton(string _text, buttonPressedCB _bp, object _command)
		{
			text = _text;
			OnButtonPressedCB = _bp;
			command = _command;
		}
		
		public void setText(string _text)
		{
			// The label is read again on every draw, so the new text appears on the next frame.
			text = _text;
		}
		
		// call in the onGui method
		public override void draw()
		{
			if(visible) { // for anim move etc
				GUI.color = getOpacity(GUI.color); // animation pop etc..
	
				if(GUI.Button(rect, text)) {
					if(OnButtonPressedCB != null)
						OnButtonPressedCB(command);
				}
			}
		}
	} // end class	
} // end namespace
