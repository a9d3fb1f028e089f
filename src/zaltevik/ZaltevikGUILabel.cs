/*
 * Draws a line of text as a widget in Unity's immediate-mode GUI. Every constructor places the
 * widget through an inherited initGUI overload, then initLabel picks the style for the size,
 * stores the text and sets white text. draw looks up that style in the skin from
 * ZaltevikUIManager, applies this label's anchor and colour, and draws the text rotated around the
 * rect's centre.
 */
using UnityEngine;

namespace zaltevik{
	public class ZaltevikGUILabel : ZaltevikGUIWidget {
		
		public enum LabelSize{
			SMALL,
			MEDIUM,
			BIG
		}
		
		private string text;
		private string styleName;
		private Color textColor;
		private TextAnchor textAnchor = TextAnchor.MiddleCenter;
		private float rotation;
		
		#region CONSTRUCTORS ==============================================
		/// <summary>
		/// Constructors without a size use MEDIUM.
		/// </summary>
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _text) : this(_panel, _pos, _dim, _text, LabelSize.MEDIUM) {}
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, Vector2 _pos, Vector2 _dim, string _text, LabelSize _labelSize) {
			initGUI(_panel, _pos, _dim);
			initLabel(_text, _labelSize);
		}
		
		
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _text) : this(_panel, _rectP, _dim, _text, LabelSize.MEDIUM) {}
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_POSITION _rectP, Vector2 _dim, string _text, LabelSize _labelSize) {
			initGUI(_panel, _rectP, _dim);
			initLabel(_text, _labelSize);
		}
		
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _text) : this(_panel, _rectT, _text, LabelSize.MEDIUM) {}
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, ZaltevikGUIUtil.RECT_TYPE _rectT, string _text, LabelSize _labelSize) {
			initGUI(_panel, _rectT);
			initLabel(_text, _labelSize);
		}
		
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _text) : this(_panel, _rectAbsolute, _text, LabelSize.MEDIUM) {}
		public ZaltevikGUILabel(ZaltevikGUIPanel _panel, Rect _rectAbsolute, string _text, LabelSize _labelSize) {
			initGUI(_panel, _rectAbsolute);
			initLabel(_text, _labelSize);
		}
		
		private void initLabel(string _text, LabelSize _labelSize) {
			setText(_text);
			setLabelSize(_labelSize);
			setTextColor(Color.white);
		}
		#endregion
		
		#region LABEL CONFIG
		public void setText(string _text) {
			text = _text;
		}
		
		public void setTextAnchor(TextAnchor _textAnchor) {
			textAnchor = _textAnchor;
		}
		
		public void setTextColor(Color _textColor) {
			textColor = _textColor;
		}
		
		/// <summary>
		/// A value outside the three cases leaves the previous styleName in place.
		/// </summary>
		public void setLabelSize(LabelSize _labelSize) {
			switch (_labelSize)
			{
				case LabelSize.SMALL:
					styleName = "SmallLabel";
				break;
				case LabelSize.MEDIUM:
					styleName = "MediumLabel";
				break;
				case LabelSize.BIG:
					styleName = "BigLabel";
				break;
			}
		}
		
		public void setRotation(float _rotation) {
			rotation = _rotation;
		}
		#endregion
		
		public override void draw() {
			if(visible){
				GUIStyle labelStyle = ZaltevikUIManager.instance.getGUISkin().GetStyle(styleName);
				// The style object comes from the shared skin, so alignment and colour are written
				// on every draw before use; otherwise a label would inherit whatever another label
				// last set on the same style.
				labelStyle.alignment = textAnchor;
								
				GUI.color = getOpacity(GUI.color);
				labelStyle.normal.textColor = textColor;
				// The angle is in degrees, pivoting on the rect's centre.
				GUIUtility.RotateAroundPivot(rotation, new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f));
				
				GUI.Label(rect, text, labelStyle);
				
				// Rotating back by the same angle undoes the GUI matrix change, so widgets drawn
				// later stay unrotated.
				GUIUtility.RotateAroundPivot(-rotation, new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f));
				
				if(ZaltevikGUIUtil.debug){
					GUI.color = ZaltevikGUIUtil.getDebugOpacity(GUI.color);
					GUI.DrawTexture(rect, ZaltevikGUIUtil.debugTexture3);
				}
			}
		}
	}

}
