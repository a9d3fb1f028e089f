using UnityEngine;

namespace zaltevik
{
	/// <summary>
	/// Starts slowly and speeds up: the progress is the step raised to the exponent.
	/// </summary>
	public class PowInterpolator : Interpolator
	{
		private float pow;
		
		public PowInterpolator(float _duration, Vector2 _start, Vector2 _end, float _pow, OnFinished _cbOnFinished) 
				: base(_duration, _start, _end, _cbOnFinished)
		{
			pow = _pow;
		}
		
		protected override float getProgress(float _step)
		{
			return (float)System.Math.Pow(_step, pow);
		}
	}
}
