using UnityEngine;

namespace zaltevik
{
	/// <summary>
	/// Overshoots the end and swings back around it: a damped oscillation, where the damping
	/// sets how fast the swings die and the frequency how many there are.
	/// </summary>
	public class ElasticInterpolator : Interpolator
	{
		private float damping;
		private float frequency;
		
		public ElasticInterpolator(float _duration, Vector2 _start, Vector2 _end, float _damping, float _frequency, OnFinished _cbOnFinished) 
				: base(_duration, _start, _end, _cbOnFinished)
		{
			damping = _damping;
			frequency = _frequency;
		}
		
		protected override float getProgress(float _step)
		{
			if(_step >= 1)
				return 1;
			return 1 - (float)(System.Math.Exp(-damping * _step) * System.Math.Cos(frequency * _step));
		}
	}
}
