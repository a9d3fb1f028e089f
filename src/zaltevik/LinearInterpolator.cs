using UnityEngine;

namespace zaltevik
{
	public class LinearInterpolator : Interpolator
	{
		public LinearInterpolator(float _duration, float _start, float _end) : this(_duration, _start, _end, null) {}
		public LinearInterpolator(float _duration, float _start, float _end, OnFinished _cbOnFinished) 
				: base(_duration, new Vector2(_start, 0), new Vector2(_end, 0), _cbOnFinished) {}
		public LinearInterpolator(float _duration, Vector2 _start, Vector2 _end, OnFinished _cbOnFinished) 
				: base(_duration, _start, _end, _cbOnFinished) {}
		
		protected override float getProgress(float _step)
		{
			return _step;
		}
	}
}
