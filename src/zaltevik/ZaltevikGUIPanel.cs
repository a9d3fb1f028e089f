using UnityEngine;
using System.Collections;

namespace zaltevik{
	
	public class ZaltevikGUIPanel : ZaltevikGUIWidget {
		
		private ArrayList children;
		private bool showPanel;
		
		
		#region CONSTRUCTORS ==============================================
		// contructors to be called when a panel is the root of all the GUI ('parent' is null)
		public ZaltevikGUIPanel(Vector2 pos, Vector2 dim) : this(null, pos, dim, false){}
		public ZaltevikGUIPanel(Vector2 pos, Vector2 dim, bool _show) : this(null, pos, dim, _show){}
		
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, Vector2 pos, Vector2 dim) : this(_panel, pos, dim, false){}
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, Vector2 pos, Vector2 dim, bool _show){
			initGUI(_panel, pos, dim);
			initPanel(_show);
		}
		
		
		// contructors to be called when a panel is the root of all the GUI ('parent' is null)
		public ZaltevikGUIPanel(ZaltevikGUIUtil.RECT_POSITION rectP, Vector2 dim) : this(null, rectP, dim, false){}
		public ZaltevikGUIPanel(ZaltevikGUIUtil.RECT_POSITION rectP, Vector2 dim, bool _show) : this(null, rectP, dim, _show){}
		
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION rectP, Vector2 dim) : this(_panel, rectP, dim, false){}
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION rectP, Vector2 dim, bool _show){
			initGUI(_panel, rectP, dim);
			initPanel(_show);
		}
		
		
		// contructors to be called when a panel is the root of all the GUI ('parent' is null)
		public ZaltevikGUIPanel(ZaltevikGUIUtil.RECT_TYPE rectT) : this(null, rectT, false){}
		public ZaltevikGUIPanel(ZaltevikGUIUtil.RECT_TYPE rectT, bool _show) : this(null, rectT, _show){}
		
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE rectT) : this(_panel, rectT, false){}
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE rectT, bool _show){
			initGUI(_panel, rectT);
			initPanel(_show);
		}
		
		
		// contructors to be called when a panel is the root of all the GUI ('parent' is null)
		public ZaltevikGUIPanel(Rect _rectAbsolute) : this(null, _rectAbsolute, false){}
		public ZaltevikGUIPanel(Rect _rectAbsolute, bool _show) : this(null, _rectAbsolute, _show){}
		
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, Rect _rectAbsolute) : this(_panel, _rectAbsolute, false){}
		public ZaltevikGUIPanel(ZaltevikGUIPanel _panel, Rect _rectAbsolute, bool _show){
			initGUI(_panel, _rectAbsolute);
			initPanel(_show);
		}
		
		
		private void initPanel(bool _show){
			children = new ArrayList();
			showPanel = _show;
		}
		#endregion
		
		
		/// <summary>
		/// Nothing stops the same widget from being added twice, in which case it is drawn and
		/// updated twice per pass.
		/// </summary>
		public void addChildren(ZaltevikGUIWidget child){
			 children.Add(child);
		}
		
		public System.Collections.ArrayList getChildren(){
			return children;
		}
		
		public void removeAllChildren(){
			children.Clear();
		}
		
		public override void draw(){
			if(visible){
				// The panel's opacity is written into GUI.color before the children draw, and each
				// child then applies its own opacity on top of that value.
				GUI.color = getOpacity(GUI.color);
				if(showPanel){GUI.Box(rect,"Panel");}
				// Children draw in insertion order, so a child added later is painted over earlier
				// ones.
				foreach (ZaltevikGUIWidget child in children) {
					child.draw();
				}
				// The overlay is drawn after the children so it tints the whole panel area above
				// them, at a fixed opacity of 0.2.
				if(ZaltevikGUIUtil.debug){
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color, 0.2f);
					GUI.DrawTexture(rect, ZaltevikGUIUtil.debugTexture4);
				}
			}
		}
		
		public void Update(){
			processTouch();
		}
		
		/// <summary>
		/// A hidden panel stops touch processing for its whole subtree, which also freezes sequence
		/// animations inside it.
		/// </summary>
		public override void processTouch(){
			if(visible){
				foreach (ZaltevikGUIWidget child in children) {
					child.processTouch();
				}
			}
		}
		
		/// <summary>
		/// Only the children are moved; the panel's own rect is left where it is.
		/// </summary>
		public override void changePosition(float nextValueX, float nextValueY) {
			foreach (ZaltevikGUIWidget child in children) {
				child.changePosition(nextValueX, nextValueY);
			}
		}
	}

}
